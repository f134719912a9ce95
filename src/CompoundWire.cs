using UnityEngine;

/// <summary>
/// A wire made of several child Wire segments that turn on and off together.
/// </summary>
public class CompoundWire : BasePoweredCompontent {
	//the array of bogged together wire connections
	private Component[] childWires;

	//called when enabled
	void Start () {
		// The children are collected once at start, so segments added later are not updated.
		childWires = this.gameObject.GetComponentsInChildren(typeof(Wire));
	}
	
	//called each frame
	void Update () {
	}

	//sets the power on
	void setOn(){
		//set the boolean
		isOn = true;
		//activate all children wires
		changeChildStates();
	}

	//sets the power off
	void setOff(){
		//set the boolean
		isOn = false;
		//activate all children wires
		changeChildStates();
	}

	//performs the state change
	void changeChildStates(){
		//loop through children
		foreach(Wire wire in childWires){
			//if setting to on
			if(isOn){
				// Each child follows the compound wire's state at the moment of the call.
				wire.setOn();
			}
			//if setting to off
			else{
				// The same loop handles off, so children never differ from the parent.
				wire.setOff();
			}
		}
	}
}
