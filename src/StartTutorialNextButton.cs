using UnityEngine;

public class StartTutorialNextButton : MonoBehaviour {

	public GameObject tutorial;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Advances on release, matching the other buttons.
	/// </summary>
	void OnMouseUp() {
		tutorial.SendMessage("nextSection");
	}
}
