using UnityEngine;

/// <summary>
/// isOn and the output wire both follow the XOR of the two inputs.
/// </summary>
public class XORGate : Gate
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
        this.initialize();
    }

    /// <summary>
    /// Initializes the specified state of the inputs.
    /// </summary>
    private void initialize()
    {
        this.stateOne = this.inputOne.GetComponent<BasePoweredCompontent>();
        this.stateTwo = this.inputTwo.GetComponent<BasePoweredCompontent>();
    }
	
	/// <summary>
	/// Checks the state of the XOR Gate.
	/// </summary>
	public override void checkState()
	{
		if (this.stateOne == null || this.stateTwo == null)
		{
            this.initialize();
		}
		
		// True when exactly one input is on.
		if ((this.stateOne.getState() && !this.stateTwo.getState()) || (!this.stateOne.getState() && this.stateTwo.getState()))
		{
			this.isOn = true;
			this.output.SendMessage("setOn");
		}
		else
		{
			this.isOn = false;
			this.output.SendMessage("setOff");
		}
	}
}
