using System.Collections.Generic;
using UnityEngine;

public class PressData : EventData {

	public List<GameObject> OutputWires { get; set; } // all bias outputs connected to this button

	//constructor
	public PressData () {
	}

	public PressData(bool start)
	{
		startEvent = start;
	}

	/// <summary>
	/// The list is created on first add, so OutputWires stays null until a wire is added.
	/// </summary>
	public void addOuputWire(GameObject output)
	{
		if(OutputWires==null)
		{
			OutputWires = new List<GameObject>();
		}
		OutputWires.Add(output);
	}
}
