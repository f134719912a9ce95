using UnityEngine;

/// <summary>
/// Single-input gate that drives its output to the opposite of its input; it never writes isOn, so
/// getState here stays at its serialized value.
/// </summary>
public class Inverter : GateBase
{
    /// <summary>
    /// The input object; this gate has one input.
    /// </summary>
    public GameObject input;

    /// <summary>
    /// The output state.
    /// </summary>
    public GameObject output;

    /// <summary>
    /// The input state component.
    /// </summary>
    private BasePoweredCompontent inputComponent;

    /// <summary>
    /// The output state component.
    /// </summary>
    private BasePoweredCompontent outputComponent;

    void Start()
    {
        inputComponent = input.GetComponent<BasePoweredCompontent>();
        outputComponent = output.GetComponent<BasePoweredCompontent>();
    }

    /// <see cref="GateBase.getInputs"/>
    public override GameObject[] getInputs()
    {
        return new GameObject[] { input };
    }

    /// <see cref="GateBase.getOutputs"/>
    public override GameObject[] getOutputs()
    {
        return new GameObject[] { output };
    }

    /// <see cref="GateBase.checkState"/>
    public override void checkState()
    {
        // checkState can run before Start when something calls it early, so the components are
        // looked up lazily here as well.
        if (inputComponent == null || outputComponent == null)
        {
            inputComponent = input.GetComponent<BasePoweredCompontent>();
            outputComponent = output.GetComponent<BasePoweredCompontent>();
        }
        // Reads the input component's state, not this gate's isOn.
        if (inputComponent.getState())
        {
            outputComponent.SendMessage("setOff");
        }
        else
        {
            outputComponent.SendMessage("setOn");
        }
    }
}
