using UnityEngine;

/// <summary>
/// Plays switch and button sounds and mutes the music, saving both settings in PlayerPrefs as
/// "True" or "False" strings.
/// </summary>
public class SoundManager : MonoBehaviour {
	//the sound to play when the switch is pushed
	public AudioSource switchSound;
	//the sound to play when the button is pressed and released
	public AudioSource buttonSound;
	//the music object
	private GameObject music;
	//music is originally on
	private bool musicOn = true;
	//the sound is orignally on
	private bool soundOn = true;

	//Use for initialization
	void Start () {
		// The order matters: prefs are read before changeMusic, so the music starts in its saved
		// mute state.
		setPosition();
		// A missing key returns an empty string, which isn't "False", so both settings default to
		// on.
		setInitialValuesFromPrefs();
		// The Music object is found by name; if none exists, nothing is muted.
		changeMusic();
		//register for switch presses
		EventManager.registerForEvent(EventType.SwitchPressed, new EventCallback(playSwitchSound));
		//register for button pressed events
		EventManager.registerForEvent(EventType.ButtonPressed, new EventCallback(playButtonSound));
	}

	//sets the sound off or on
	void setSound(bool isSoundOn){
		// The bool is stored as its ToString value, "True" or "False", which
		// setInitialValuesFromPrefs compares against.
		soundOn = isSoundOn;
		// Only the exact string "False" turns sound off when read back.
		PlayerPrefs.SetString("Sound On", isSoundOn.ToString());
		// Saving at once keeps the setting even if the app closes before its normal save.
		PlayerPrefs.Save();
	}

	//sets the music off or on
	void setMusic(bool isMusicOn){
		// The field is updated before changeMusic, which reads it.
		musicOn = isMusicOn;
		// The setting is saved with the same string format as the sound setting.
		PlayerPrefs.SetString("Music On", isMusicOn.ToString());
		// The music pref is saved right away as well.
		PlayerPrefs.Save();
		// The mute state is applied right away, not on the next scene.
		changeMusic();
	}

	//positions the empty obj in the correct spot
	void setPosition(){
		//get a reference to the attached collider
		BoxCollider2D bCollider = this.gameObject.GetComponent<BoxCollider2D>();
		//get the bounds of the collider
		float yLength = bCollider.bounds.size.y;
		// As in MenuButton, the x extent here is measured along y in screen space.
		float xLength = bCollider.bounds.size.x;
		//convert the bounds into pixels
		int yPixelLength = (int)((Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, yLength/2, 0))
		                  - Camera.main.WorldToScreenPoint(transform.position - new Vector3(0, yLength/2,0))).magnitude/2);
		// Half the pixel width, taken with the same method as the height.
		int xPixelLength = (int)((Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, xLength/2, 0))
		                  - Camera.main.WorldToScreenPoint(transform.position - new Vector3(0, xLength/2, 0))).magnitude/2);
		//get the x,y coordinates of where we want the new location to be
		int newX = Mathf.RoundToInt(Screen.width * .98f) - xPixelLength;
		// The top margin is also taken from screen width, matching the corner buttons.
		int newY = Camera.main.pixelHeight - yPixelLength - Mathf.RoundToInt(Screen.width * .02f);
		//convert this back into world units and set it
		Vector3 screenPoint = Camera.main.ScreenToWorldPoint(new Vector3(newX, newY, 6));
		//set the object's position
		transform.position = screenPoint;

	}

	//changes the music on/off
	void changeMusic(){
		//if the music hasn't been found before...
		if(music == null){
			//find it...
			music = GameObject.Find("Music");
		}
		//if it has been found, perform the desired action
		if(music != null){
			// This maps musicOn directly to the mute flag of the Music object's AudioSource.
			if(musicOn){
				// Music isn't stopped, only muted, so it keeps playing in the background.
				music.GetComponent<AudioSource>().mute= false;
			}
			else{
				// Muting keeps the track's play position.
				music.GetComponent<AudioSource>().mute= true;
			}
		}
	}

	//called at start to set the initial sound/music values
	void setInitialValuesFromPrefs(){
		// Reading a key that was never set gives an empty string, which leaves sound on.
		string sound = PlayerPrefs.GetString("Sound On");
		if(sound.Equals("False"))
			soundOn = false;
		// The local string hides the music field only within this method.
		string music = PlayerPrefs.GetString("Music On");
		// Any value other than "False" leaves music on.
		if(music.Equals("False"))
			musicOn = false;
	}

	//called when the button is pressed or released
	public void playButtonSound(EventData data){
		//check to see if it has been initialized
		if(buttonSound == null){
			//setup the sounds
			setupSounds();
		}
		//only play it if it is on...
		if(soundOn && !data.startEvent)
		{
			// Events flagged startEvent play no sound, so only the release gives a click.
			buttonSound.Play();
		}
	}

	//called when the switch is flipped
	public void playSwitchSound(EventData data){
		//check to see if it has been initialized
		if(switchSound == null){
			//setup the sounds
			setupSounds();
		}
		//only play it if it is on...
		if(soundOn){
			// Switch presses play whatever the startEvent flag says.
			switchSound.Play();
		}
	}

	//configures the sounds
	void setupSounds(){
		//add the button sound
		buttonSound = transform.Find("ButtonSound").gameObject.GetComponent<AudioSource>();
		//add the switch sound
		switchSound = transform.Find("SwitchSound").gameObject.GetComponent<AudioSource>();
	}
}
