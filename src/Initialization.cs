using UnityEngine;

/// <summary>
/// Clears the event registrations when the scene starts, so callbacks from earlier scenes are not
/// called.
/// </summary>
public class Initialization : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//need to reset events before restart
		EventManager.resetEvents();
	}
}
