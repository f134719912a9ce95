using UnityEngine;

/// <summary>
/// For an endless level the screen holds black until AlternateLevelRandomizer raises startFade;
/// every other scene fades out from black right away.
/// </summary>
public class StartFade : MonoBehaviour {

	//whether or not the level has been randomized
	private bool randomLevel = false;

	// Use this for initialization
	void Start () {
		//check to see if the level randomizer has randomized this level
		if(PlayerPrefs.HasKey("LevelType") && PlayerPrefs.GetString("LevelType").Equals("Endless") && Application.loadedLevelName.Contains("Level")){
			//make it so that the level is completely black
			randomLevel = true;
			// Endless is detected from the LevelType pref plus a scene name that contains "Level",
			// so menu scenes still fade right away while the pref says Endless.
			this.gameObject.SendMessage("setInitialBlack");
		}
		//if it's not endless
		else{
			// The fade-out begins at once only when the level is not an endless level.
			this.gameObject.SendMessage ("startFadeOut");
		}
	}

	//check if the level has been randomized and then fade out when complete
	void Update () {
		//if this has been a random level but it has not yet faded out 
		if( randomLevel && AlternateLevelRandomizer.startFade){
			//start the fade out
			this.gameObject.SendMessage("startFadeOut");
			//tell the randomizer not to start another fade anymore
			AlternateLevelRandomizer.startFade = false;
			//tell this start fade that the level is done being randomized...
			randomLevel = false;
		}
	}
}
