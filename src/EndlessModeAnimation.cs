using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every 0.3 s relabels one random gate, never the same gate twice running, with a new label.
/// </summary>
public class EndlessModeAnimation : MonoBehaviour {

	/// <summary>
	/// The gates.
	/// </summary>
	public GameObject[] gates;

	/// <summary>
	/// The gate labels.
	/// </summary>
	private List<TextMesh> gateLabels;

	/// <summary>
	/// The elapsed time.
	/// </summary>
	private float elapsedTime;

	/// <summary>
	/// The last number used.
	/// </summary>
	private int lastNum = -1;

	// Use this for initialization
	void Start () {
		this.gateLabels = new List<TextMesh>();
		foreach (GameObject gate in this.gates)
		{
			this.gateLabels.Add(gate.GetComponentInChildren<TextMesh>());
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.elapsedTime > 0.3f)
		{
			int num = this.lastNum;
			// Redraws until a different gate comes up; with only one gate this never ends.
			while (num == this.lastNum)
			{
				num = Random.Range(0, this.gates.Length);
			}
			this.lastNum = num;
			TextMesh currentMesh = this.gateLabels[num];
			string start = currentMesh.text;
			// Redraws until the text changes; a label whose text is outside the three choices
			// changes on the first pass.
			while (start.Equals(currentMesh.text))
			{
				int value = Random.Range(0, 3);
				if (value == 0)
				{
					currentMesh.text = "OR";
				}
				else if (value == 1)
				{
					currentMesh.text = "XOR";
				}
				else if (value == 2)
				{
					currentMesh.text = "AND";
				}
			}
			elapsedTime = 0;
		}
		elapsedTime += Time.deltaTime;
	}
}
