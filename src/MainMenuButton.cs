using UnityEngine;

//used to handle the buttons on the main menu (play, stats)
public class MainMenuButton : MonoBehaviour {
	//true if button links to classic menu
	public bool isClassic;
	//true if button links to endless menu
	public bool isEndless;
	//true if button links to stats
	public bool isStats;
	//true if button is back button
	public bool isBack;
	//true if button is continue for classic mode
	public bool isClassicContinue;
	//true is button is continue for endless mode
	public bool isEndlessContinue;
	//true if button is credits button
	public bool isCredits;
	//true if button is help button
	public bool isHelp;
	//true if button links to main menu
	public bool isMainMenu;
	//the up sprite
	public  Sprite upSprite;
	//the down sprite
	public Sprite downSprite;
	//the menu background that needs to be changed
	public GameObject menuBackground;
	//the controller for all of the menus
	public GameObject allMenuController;
	//the classic mode animation
	public GameObject classicModeAnimation;
	//the fading overlay gameobject
	public GameObject faderControl;
	//the fade overlay script
	private FaderControl fadeObject;
	//becomes true a click/touch has occured upon this button
	private bool change;
	//the sprite renderer
	private SpriteRenderer renderer;
	//whether the endless button must be overrided to active (for beta testing)
	private bool endlessOverride = false;

	//on initialization
	void Start () {
		//setup renderer
		renderer = menuBackground.GetComponent<SpriteRenderer>();
		// Start needs faderControl to carry a FaderControl, because Update calls getIsFadeIn on it
		// every frame once a click has set change.
		fadeObject = faderControl.GetComponent<FaderControl>();
		// The lock check runs only once, at start, so a level finished later shows up only after
		// this menu scene loads again.
		if(isEndless){
			checkEndless();
		}

	}

	//every frame, check if the button has just been clicked
	void Update () {
		//if the button was just clicked and the fade in is over
		if(change && !fadeObject.getIsFadeIn()){
			//if this is the classic menu button
			if(isClassic){
				//move to the next menu
				allMenuController.SendMessage("moveTo", "Classic");
				//start the fire animation
				classicModeAnimation.SendMessage("startAnimation");
			}
			//if this is the endless menu button
			else if(isEndless){
				//move to the next menu
				allMenuController.SendMessage("moveTo", "Endless");
			}
			//if this is the stats button
			else if(isStats){
				//move to the next menu
				allMenuController.SendMessage("moveTo", "Stats");
			}
			//if this is the back button
			else if(isBack){
				//move to the main menu
				allMenuController.SendMessage("moveTo", "Main");
				//stop the fire animation
				classicModeAnimation.SendMessage("stopAnimation");
			}
			//if this is the credits button
			else if(isCredits){
				//move to the credits menu
				allMenuController.SendMessage("moveTo", "Credits");
			}
			//if this is the classic continue menu and fade is over
			else if(isClassicContinue && !fadeObject.getIsFadeIn()){
				//set the prefs
				PlayerPrefs.SetString("LevelType", "Classic");
				//load the level select
				Application.LoadLevel("LevelSelect");
			}
			//if this is the endless continue menu and fade is over
			else if(isEndlessContinue && !fadeObject.getIsFadeIn()){
				//load the random level
				AlternateLevelRandomizer.loadRandomLevel();
				//set the prefs
				PlayerPrefs.SetString("LevelType", "Endless");
			}
			//if this is main menu button and fade is over
			else if(isMainMenu && !fadeObject.getIsFadeIn()){
				//load the main menu
				Application.LoadLevel("MainMenu");
			}
			//if this is the help button and the fade is over
			else if(isHelp && !fadeObject.getIsFadeIn()){
				// Loading starts only after the fade begun in OnMouseUp is over, so the scene
				// never cuts away partway through the fade.
				Application.LoadLevel("HelpMenu");
			}
			// Clearing the flag here makes each click act once; it is cleared only after the fade
			// is over, so a click made during a fade still runs later.
			change = false;
		}
	}

	//when the mouse is up on the button
	void OnMouseUp() {
		//change the sprite to the up sprite
		renderer.sprite = upSprite;
		//set that the button was pressed to true
		change = true;
		//if this is a continue button or main menu type, go ahead and start the fade
		if(isClassicContinue || isEndlessContinue || isMainMenu || isHelp)
			faderControl.SendMessage("startFade");
	}

	//when the mouse goes down on the button
	void OnMouseDown(){
		//change the sprite to the down sprite
		renderer.sprite = downSprite;
	}

	//checks whether the endless mode is unlocked and displays correct information
	void checkEndless(){
		//draw reference to the box collider
		BoxCollider2D collider = this.gameObject.GetComponent<BoxCollider2D>();
		//draw reference to the line1 textmesh
		GameObject line1 = this.transform.FindChild("Line1").gameObject;
		//draw reference to the lock object
		GameObject lockObject = this.transform.FindChild ("LockDescription").gameObject;
		//draw reference to the textmesh
		TextMesh textmesh = line1.GetComponent<TextMesh>();
		//draw referenes to the colors as to not get them changed...
		Color bgColor = renderer.color;
		// Each keeps its own RGB; only the alpha is set.
		Color txtColor = textmesh.color;
		//check to see whether the level 135 has been completed
		if(GameScores.currentLevelScores.ContainsKey("Level 135") || endlessOverride){
			//activate the collider
			collider.enabled = true;
			//set the font color to have alpha 1
			textmesh.color = new Color(txtColor.r, txtColor.g, txtColor.b, 1.0f);
			// Unlocked means fully opaque (alpha 1) with the collider on, so the button can be
			// clicked.
			renderer.color = new Color(bgColor.r, bgColor.g, bgColor.b, 1.0f);
			//deactivate the message
			lockObject.SetActive(false);
		}
		else{
			//deactivate the collider
			collider.enabled = false;
			//activate the line 2 message
			lockObject.SetActive(true);
			//alter the sprite color to translucent
			textmesh.color = new Color(txtColor.r, txtColor.g, txtColor.b, 0.6f);
			// Locked means alpha 0.6 with the collider off, so clicks never reach OnMouseUp and
			// the lock message shows instead.
			renderer.color = new Color(bgColor.r, bgColor.g, bgColor.b, 0.6f);
		}
	}


}
