using UnityEngine;

/// <summary>
/// isOn holds the OR of the inputs, while the output wire gets its inverse.
/// </summary>
public class NORGate : Gate
{
	/// <summary>
	/// The state of input one.
	/// </summary>
	private BasePoweredCompontent stateOne;
	
	/// <summary>
	/// The state of input two.
	/// </summary>
	private BasePoweredCompontent stateTwo;
	
	void Start()
	{
		initialize();
	}

	private void initialize()
	{
		stateOne = inputOne.GetComponent<BasePoweredCompontent>();
		stateTwo = inputTwo.GetComponent<BasePoweredCompontent>();
	}

	/// <summary>
	/// Checks the state of the NOR Gate.
	/// </summary>
	public override void checkState()
	{
		if (stateOne == null || stateTwo == null)
		{
			initialize();
		}
		
		// Any input on turns the output off; isOn is true in that case, so getState reports the
		// OR, not the output.
		if (stateOne.getState() || stateTwo.getState())
		{
			isOn = true;
			output.SendMessage("setOff");
		}
		else
		{
			isOn = false;
			output.SendMessage("setOn");
		}
	}
}
