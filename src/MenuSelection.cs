using UnityEngine;

//used to handle the logic for the menu selection (resume, restart, etc)
public class MenuSelection : MonoBehaviour {
	//the menu that this controller belongs to
	public GameObject menu;
	//true if this is the resume button
	public bool isResume;
	//true if this is the restart button
	public bool isRestart;
	//true if this is the level select button
	public bool isLevelSelect;
	//true if this is the main menu button
	public bool isMainMenu;
	//the up sprite
	public Sprite upSprite;
	//the down sprite
	public Sprite downSprite;
	//a reference to the sprite renderer
	private SpriteRenderer renderer;
	//if the like button was just clicked and it has not been 1 second since click
	private bool isChanging;
	//the level fader
	private GameObject levelFader;
	//the time since the button click occured
	private float timeSinceChange;

	// Use this for initialization
	void Start () {
		//setup the renderer
		renderer = this.gameObject.GetComponent<SpriteRenderer>();
		// The up sprite is set at start so the button never begins in its pressed look.
		renderer.sprite = upSprite;
		//get the level fader
		levelFader = GameObject.Find("LevelFader");

		//if this is the level select button and it is endless mode, change the text
		if(LevelManager.endlessMode && isLevelSelect){
			//the label
			GameObject label = this.transform.FindChild("Label").gameObject;
			//find the label
			TextMesh labelMesh = label.GetComponent<TextMesh>();
			//change it
			labelMesh.text="NEW LEVEL";
			// The longer "NEW LEVEL" label gets a smaller character size so it fits the same
			// button.
			labelMesh.characterSize=.035f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//if the button has been clicked, but has not reached 1 sec yet
		if(isChanging){
			//if it's been 1 sec...
			if(timeSinceChange >= 1.0f){
				//if it's the level select button
				if(isLevelSelect){
					//if it's endless mode
					if(LevelManager.endlessMode){
						//load a random level instead
						AlternateLevelRandomizer.loadRandomLevel();
					}
					//otherwise load the normal level select
					else{
						//load the level select
						Application.LoadLevel("LevelSelect");
					}
				}
				//if it's the main menu button
				else if(isMainMenu){
					//load the main menu
					Application.LoadLevel("MainMenu");
				}
			}
			//otherwise add the time..
			else{
				// Time is counted only until it reaches 1 second; from then on the load call is
				// made again on each frame until the scene changes.
				timeSinceChange += Time.deltaTime;
			}
		}
	}

	//when the mouse is up on the button
	void OnMouseUp() {
		//if this is the resume button
		if(isResume){
			//deactivate the menu
			menu.SendMessage("deactivateMenu");
		}
		//if this is the restart button
		else if(isRestart){
			//restart
			menu.SendMessage("restartLevel");
			//deactivate the menu
			menu.SendMessage("deactivateMenu");
		}
		//if this is the level select button
		else if(isLevelSelect){
			//deactivate the menu
			menu.SendMessage("deactivateMenu");
			//change bool to true
			isChanging = true;
			//set time to 0
			timeSinceChange = 0.0f;
			//start the fade out
			levelFader.SendMessage("startFade");
		}
		//if this is the main menu button
		else if(isMainMenu){
			//deactivate the menu
			menu.SendMessage("deactivateMenu");
			//change bool to true
			isChanging = true;
			//set time to 0
			timeSinceChange = 0.0f;
			//start the fade out
			levelFader.SendMessage("startFade");
		}
		//set it to the regular sprite
		renderer.sprite = upSprite;
	}

	//when the mouse goes down on the button
	void OnMouseDown(){
		//change the sprite to the down sprite
		renderer.sprite = downSprite;
	}

}
