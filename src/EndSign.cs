using UnityEngine;

/// <summary>
/// Lights when every input is powered, then fades the labels in and shows the end screen after
/// timeBeforeEndScreen seconds.
/// </summary>
public class EndSign : MonoBehaviour {
	//a reference to the end screen in the scene
	public GameObject endScreen;
	//all inputs in the scene
	public GameObject[] inputs;
	//the labels of the end screen
	public GameObject[] labels;
	//whether the end sign is supposed to light up
	public static bool isOn = false;
	
	//the textmesh of the first label
	private TextMesh labelMesh;
	//the initial color of the badge
	private Color initialColor;
	//the time since it's been displayed
	private float timeSinceDisplay;
	//the time before the end screen shows
	private float timeBeforeEndScreen = 1f;
	//the number of frames the end sign has ben on for
	private int framesOn = 0;
	//is endless mode
	private bool isEndless = false;
	//the total number of frames
	private int totalFrames = 0;
	//whether is is locked or not
	private bool locked = false;
	//whether the level is restarting
	public static bool isRestarting = false;

	// Use this for initialization
	void Start () {
		//get the initial textmesh
		labelMesh = labels[0].GetComponent<TextMesh>();
		//get the initial color of the textmesh
		initialColor = labelMesh.color;
		//check to see if the level is endless type
		if(PlayerPrefs.HasKey("LevelType") && PlayerPrefs.GetString("LevelType").Equals("Endless"))
			isEndless = true;
	}
	
	// Called every frame
	void Update () {
		//check if the level is locked or not
		if(!locked){
			// totalFrames is only counted here; nothing else shown reads it.
			totalFrames++;
			//check if the level has just restarted
			if(isRestarting){
				//reset the times on
				framesOn=0;
				// On a restart frame the state check is skipped, so the sign holds its cleared
				// state for one frame.
				isRestarting=false;
			}
			else{
				//check the state of the sign
				checkState();
			}
			//if state is on...!
			if(isOn){
				//check to see if we should start the win conditions
				if(timeSinceDisplay >= timeBeforeEndScreen)
				{
					//start the win conditions
					startWinConditions();
				}
				else{
					//add to the timeSinceDisplay
					timeSinceDisplay += Time.deltaTime;
					//get the initial color
					Color newColor = initialColor;
					//set the alpha
					newColor.a = 0.25f + (timeSinceDisplay / (timeBeforeEndScreen-0.5f)) * 0.75f;
					//update the badges
					foreach(GameObject obj in labels){
						//get the textmesh
						TextMesh mesh = obj.GetComponent<TextMesh>();
						//set the color
						mesh.color = newColor;
					}
				}
			}
			else{
				// Losing power resets the timer, so the end screen needs a steady second of power.
				timeSinceDisplay = 0;
			}
		}
	}

	//checks to see if the end sign is completed or not
	public bool isCompleted(){
		// With no inputs this returns true.
		bool returnVal = true;
		// Each input must carry a BasePoweredCompontent.
		foreach(GameObject input in inputs){
			//get the power component
			BasePoweredCompontent powerComponent = input.GetComponent<BasePoweredCompontent>();
			// Any one unpowered input makes the sign incomplete.
			if(!powerComponent.getState())
				returnVal = false; 
		}
		// This has no side effects, unlike checkState.
		return returnVal;
	}

	//checks the state of the end sign based on its inputs
	private void checkState(){
		//initially set true
		isOn = true;
		//loop through all of the inputs
		foreach(GameObject input in inputs){
			//get the baseComponent
			BasePoweredCompontent powerComponent = input.GetComponent<BasePoweredCompontent>();
			//if any components are false...end sign is off
			if(!powerComponent.getState()){
				// isOn is static, so one sign's state is shared by everything that reads
				// EndSign.isOn.
				isOn = false;
				//reset frames on
				framesOn = 0;
			}
		}
		//if the removeable sign completed too early, set back to off...
		if(isOn && framesOn < 12){
			// The sign must read fully powered on 13 frames in a row before it turns on, so a
			// passing state mid-spread is ignored.
			isOn = false;
			// Counting only while powered; any unpowered frame resets it to 0 above.
			framesOn++;
		}
		//change the sign to display correct color
		changeState();

	}

	//changes the state of the end sign
	private void changeState(){
		//if the state is off...
		if(!isOn){
			//get the initial color
			Color newColor = initialColor;
			//set the alpha
			newColor.a = 0.25f;
			//update the badges
			foreach(GameObject obj in labels){
				//get the textmesh
				TextMesh mesh = obj.GetComponent<TextMesh>();
				//set the color
				mesh.color = newColor;
			}
		}
		//if the state is on
		else{
			//lock the inputs in the level
			LevelManager.lockInputs();
		}
	}

	//start the win conditions
	private void startWinConditions(){
		//set the end screen as visible
		endScreen.SendMessage("displayEnd");
	}

	//locks the end sign
	private void lockSign(){
		// While locked, Update does nothing at all, so the fade and the end screen pause.
		locked = true;
	}

	//unlocks the end sign
	private void unlockSign(){
		// Unlocking resumes the frame count and timers from where they stood.
		locked = false;
	}
}
