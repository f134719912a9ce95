using UnityEngine;

/// <summary>
/// Shows the splash for just over one second and then loads the main menu.
/// </summary>
public class SplashScreen : MonoBehaviour {

	//the elapsed time since the start of level
	private float elapsedTime = 0f;

	//Use this for initialization
	void Start () {
	
	}

	//check if the level has been open for 1 second and if so, exit the splash screen
	void Update () {
		// The test uses >, so the load fires on the first frame after more than one second has
		// built up.
		if(elapsedTime > 1){
			// This stays in Update, so the load call can repeat on each later frame until the
			// scene changes.
			Application.LoadLevel("MainMenu");
		}
		else{
			// Time only builds up while under the limit, so elapsedTime stops growing once the
			// load starts.
			elapsedTime += Time.deltaTime;
		}
	}
}
