using UnityEngine;

//handles some logic in spawning levels and sounds in certain levels, etc..
public class LevelManager : MonoBehaviour {
	//the component that keeps track of moves
	public GameObject moveCounter;
	//the level type...i.e. endless vs classic
	public static bool endlessMode = false;
	//the inputs in the scene
	private static GameObject[] inputs = null;

	//the amount of moves it takes to get 3 star
	public int threeStarMoves;
	//the amount of moves it takes to get 2 star
	public int twoStarMoves;

	//should the level randomize
	private bool randomizeLevel = false;

	//awake occurs before start
	void Awake(){
		//need to reset events before restart
		EventManager.resetEvents();
	}

	//Use this for initialization
	void Start () {
		//set the inputs
		inputs = GameObject.FindGameObjectsWithTag("InputButton");
		//check the prefs to see if this should be endless and random
		if((PlayerPrefs.HasKey("LevelType") && PlayerPrefs.GetString("LevelType").Equals("Endless"))){
			// The LevelType pref decides endless mode; randomizeLevel is always false at this
			// point, so the next branch never runs.
			randomizeLevel = true;
			endlessMode = true;
		}
		//or check to see if it should be just random
		else if(randomizeLevel){
			// This repeats the first branch's values.
			randomizeLevel = true;
			// endlessMode is static, so it keeps its value across scene loads until the next
			// LevelManager Start sets it again.
			endlessMode = true;
		}
		//if not, set this to false
		else{
			// Classic levels clear the static flag so an earlier endless run doesn't leak into
			// them.
			randomizeLevel = false;
			// MenuSelection reads endlessMode to choose between loading a new random level and
			// going back to the level select.
			endlessMode = false;
		}
		//find the templates
		GameObject templates = GameObject.Find ("TEMPLATES");
		//remove templates
		Destroy(templates);
	}


	//sets the number of moves to get each star rating
	public void setMoves(int threeMoves, int twoMoves){
		//set the moves
		threeStarMoves = threeMoves;
		//set the moves
		twoStarMoves = twoMoves;
	}

	//called every frame to check if level should be randomized
	void Update(){
		//check to see if this level should be randomized (endless mode)
		if(randomizeLevel){
			//start the randomization
			startRandomization();
			//set randomizeLevel to false
			randomizeLevel = false;
		}
	}

	//restarts the level
	private void restart(){
		//deactivate all inputs...
		foreach(GameObject input in inputs){
			//call the deactivate method on this input...
			input.SendMessage("deactivate");
		}
		//restart the gate manager setup
		GameObject.Find("GateManager").SendMessage("setupGateHash");
		//tell the move counter to restart
		moveCounter.SendMessage("restart");
		//restart the end sign
		EndSign.isOn = false;
		// EndSign clears this flag on its next frame and zeroes framesOn, so the sign has to hold
		// for frames again before it counts as on.
		EndSign.isRestarting = true;
	}

	//locks all the inputs in the level
	public static void lockInputs(){
		//loop through all of them and lock them
		foreach(GameObject input in inputs){
			//ensure the object is not null
			if(input != null && input.activeSelf){
				//send the message
				input.SendMessage("setLock");
			}
		}
	}

	//starts the level randomization
	private void startRandomization(){
		//create the resource
		GameObject randomizer = (GameObject)Instantiate(Resources.Load("AlternateLevelRandomizer"));
		//send the message to randomize
		randomizer.SendMessage("randomize");
	}
}
