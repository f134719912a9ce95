using UnityEngine;

/// <summary>
/// Base for every gate and switch: each subclass names its input and output objects and recomputes
/// its outputs in checkState.
/// </summary>
public abstract class GateBase : MonoBehaviour {

	public bool isOn;

    /// <summary>
    /// Gets the gameobjects that represent the inputs of the logic gate.
    /// </summary>
    /// <returns>The gameobject inputs.</returns>
    public abstract GameObject[] getInputs();

    /// <summary>
    /// Gets the gameobjects that represent the outputs of the logic gate.
    /// </summary>
    /// <returns>The output gameobjects.</returns>
    public abstract GameObject[] getOutputs();

    /// <summary>
    /// Checks the state of this gate and updates the state if required.
    /// </summary>
    public abstract void checkState();

	/// <summary>
	/// Gets the state of the gate.
	/// </summary>
	/// <returns>The state of the gate.</returns>
	public bool getState()
	{
		// Holds whatever the subclass last stored in isOn; subclasses that never assign it return
		// the serialized value.
		return isOn;
	}
}
