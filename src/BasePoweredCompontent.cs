using UnityEngine;

//represents a component that can interact within the boolean logic
public class BasePoweredCompontent : MonoBehaviour {
	//whether the component is currently active
	public bool isOn;

	//a get function to check the components current state
	public bool getState(){
		// This returns the flag as it stands, so other parts read the state their last checkState
		// or message left.
		return isOn;
	}
}
