using UnityEngine;

/// <summary>
/// Pause menu that slides in along x from its start position to x = 0 and back, driven by
/// activateMenu and deactivateMenu messages.
/// </summary>
public class Menu : MonoBehaviour {
	//the parent object to the logo and buttons (starting position)
	private Vector3 startPosition;
	//the level manager
	public GameObject levelManager;
	//the speed of the menu
	public float moveSpeed = 12.0f;
	//the menu animator
	private Animator menuAnimator;
	//the textmesh that displays the level tier
	public GameObject tierText;
	//the textmesh that displays the level name
	public GameObject levelText;
	//whether the menu is at the final position yet
	private bool menuInPosition;
	//whether the menu is suppossed to be active at the moment
	private bool menuActive;


	//on initialization
	void Start () {
		//setup the menu animator
		menuAnimator = this.gameObject.GetComponent<Animator>();
		//get the tier text
		TextMesh tierTextMesh = tierText.GetComponent<TextMesh>();
		//get the level textmesh
		TextMesh levelTextMesh = levelText.GetComponent<TextMesh>();
		//set the tier text
		tierTextMesh.text = LevelIndex.getCurrentTierName().ToUpper();
		//set the level text
		levelTextMesh.text = LevelIndex.getCurrentLevelName().ToUpper();
		// Fixing z at -4 keeps the menu at one depth in front of the level; startPosition is read
		// after this, so the slide keeps that z.
		this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, -4);
		//get the starting position of the parent obj
		startPosition = this.gameObject.transform.position;
		// The speed is scaled once at start; calling Start again would multiply it again.
		moveSpeed *= ConfigInfo.globalScaleUp;

	}

	//every frame, check if the menu should be changing positions
	void Update () {
		//if the menu is supposed to be moving towards an activated position and the position is not yet active
		if(menuActive  && transform.position.x < 0){
			// The slide target lies at x = 0, and the arrival test checks x >= 0, so this only
			// works when the menu starts at a negative x.
			moveToPosition();
		}
		//if the menu is supposed to be moving back to the deactivate position and the menu is not back at its start yet
		else if( !menuActive && transform.position.x > startPosition.x){
			// Both tests read the position, so an activate or deactivate message sent mid-slide
			// reverses the move from where it stands.
			moveToStart();
		}
	}

	//moves the menu towards its activated position
	void moveToPosition(){
		//calc the vector between the parent start position and the destination
		Vector3 direction = (new Vector3(0, startPosition.y, startPosition.z) - startPosition).normalized;
		//move the parent object there
		transform.Translate(direction * moveSpeed * Time.deltaTime);
		//check to see if the child is close enough to the end position
		if(transform.position.x >= 0){
			//set it's position to the destination
			transform.position = new Vector3(0, transform.position.y, transform.position.z);
			//set boolean to show the menu obj is active
			menuInPosition = true;
		}
	}

	//moves the menu towards its start position
	void moveToStart(){
		//calc the vector between the parent start position and the destination
		Vector3 direction = (startPosition - new Vector3(0, startPosition.y, startPosition.z)).normalized;
		//move the parent object there
		transform.Translate(direction * moveSpeed * Time.deltaTime);
		//check to see if the child is close enough to the end position
		if(transform.position.x <= startPosition.x){
			//set it's position to the destination
			transform.position = new Vector3(startPosition.x, transform.position.y, transform.position.z);
			//set boolean to show the menu obj is active
			menuInPosition = false;
		}
	}

	//activates the menu
	void activateMenu(){
		// The move itself happens in Update; this flag only sets the direction.
		menuActive = true;
	}

	//deactivates the menu
	void deactivateMenu(){
		// The move itself happens in Update, from wherever the menu stands.
		menuActive = false;
	}

	//sends the restart to the level manager
	void restartLevel(){
		//tell the level manager to restart
		levelManager.SendMessage("restart");
	}


}
