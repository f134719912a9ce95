using UnityEngine;

/// <summary>
/// isOn and the output wire both follow the OR of the two inputs.
/// </summary>
public class ORGate : Gate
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
	/// Checks the state of the OR Gate.
	/// </summary>
	public override void checkState()
	{
		// Lazy lookup covers checkState being called before Start.
		if (stateOne == null || stateTwo == null)
		{
			initialize();
		}

		if (stateOne.getState() || stateTwo.getState())
		{
			isOn = true;
			output.SendMessage("setOn");
		}
		else
		{
			isOn = false;
			output.SendMessage("setOff");
		}
	}
}
