using UnityEngine;

public class SplashScreenController : MonoBehaviour {
	
	private float elapsedTime;
	private bool fadeStarted;
	
	// Use this for initialization
	void Start () {
		gameObject.SendMessage("startFadeOut");
	}
	
	// Update is called once per frame
	void Update () {
		// Fade begins after 3 seconds; the scene loads once 3.7 seconds have passed, leaving 0.7
		// seconds for the fade.
		if(elapsedTime > 3.0f && !fadeStarted) {
			gameObject.SendMessage("startFade");
			fadeStarted = true;
		}
		else if(elapsedTime > 3.7f && fadeStarted) {
			Application.LoadLevel("MainMenu");
		}
		else {
			// Time only advances in the else branch, so it stops counting once the load has been
			// requested.
			elapsedTime += Time.deltaTime;
		}
	}
}
