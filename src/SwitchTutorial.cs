/*
 * A tutorial variant that toggles a switch object and then has it recheck its state.
 */
using UnityEngine;

public class SwitchTutorial : Tutorial {

	public GameObject tutorialSwitch;


	public void toggleSwitch() {
		tutorialSwitch.SendMessage("toggleSwitch");
		checkState();
	}

	public void checkState() {
		tutorialSwitch.SendMessage("checkState");
	}
}
