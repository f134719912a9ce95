using UnityEngine;

/// <summary>
/// isOn holds the XOR of the inputs, while the output wire gets its inverse.
/// </summary>
public class XNORGate : Gate {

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
	/// Checks the state of the XNOR Gate.
	/// </summary>
	public override void checkState()
	{
		if (this.stateOne == null || this.stateTwo == null)
		{
            this.initialize();
		}
		
		// True when exactly one input is on; isOn is set true in that case and the output off.
		if ((this.stateOne.getState() && !this.stateTwo.getState()) || (!this.stateOne.getState() && this.stateTwo.getState()))
		{
			this.isOn = true;
			this.output.SendMessage("setOff");
		}
		else
		{
			this.isOn = false;
			this.output.SendMessage("setOn");
		}
	}
}
