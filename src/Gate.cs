using UnityEngine;

//a base class for logic gates
public class Gate : GateBase {
	//the first input into the gate
	public GameObject inputOne;
	//the second input into the gate
	public GameObject inputTwo;
	//the output of the gate
	public GameObject output;

	//overridden to return input from this gate
	public override GameObject[] getInputs(){
		// Either input may be unset, and GateManager reads GetHashCode on each of them.
		return new GameObject[]{inputOne, inputTwo};
	}

	//overridden to return outputs from this gate
	public override GameObject[] getOutputs(){
		// A Gate always has exactly one output, which GateManager follows next.
		return new GameObject[]{output};
	}

	//needs to be implemented by derived classes
	public override void checkState(){
	}
}
