using UnityEngine;

//used to handle various logic for the AND gate
public class ANDGate : Gate {
	//the base poweredComponent of the inputOne
	private BasePoweredCompontent stateOne;
	//the base poweredComponent of the inputTwo
	private BasePoweredCompontent stateTwo;

	//on start
	void Start(){
		// Both inputs have to be assigned before checkState runs, or initialize fails on a null
		// input.
		initialize();
	}

	//setup of the inputs
	private void initialize(){
		//get the baseComponent for inputOne
		stateOne = inputOne.GetComponent<BasePoweredCompontent>();
		//get the baseComponent for inputTwo
		stateTwo = inputTwo.GetComponent<BasePoweredCompontent>();
	}

	//overridden to setup this gate based on lower level outputs
	public override void checkState(){
		//check to see if all components are active
		if(stateOne == null || stateTwo == null)
		{
			// checkState can run before Start when GateManager builds its hash first, so the
			// inputs are resolved lazily here.
			initialize();
		}
		// Both inputs must carry a BasePoweredCompontent for their states to be read.
		if(stateOne.getState() && stateTwo.getState()){
			// isOn is set before the message so readers of this gate see the new state.
			isOn = true;
			//send a message to the childwire to start animating
			output.SendMessage("setOn");
		}
		//if not
		else{
			// Any input that is off leaves the output off.
			isOn = false;
			//send a message to childwire to stop animatingd
			output.SendMessage("setOff");
		}

	}
}
