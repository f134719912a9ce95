/*
 * Slides a tutorial panel (this object's parent) from its start position to x = 0, starts the
 * animator for its gate type, and slides it back after setDone. Start decides whether the panel
 * shows at all. It is destroyed in the Endless level type outside the help menu. A panel already
 * in tutorialsViewed is marked for removal unless forcePlay is set, and any other panel is
 * recorded as viewed. The public start and stop helpers send setOn and setOff to the input and
 * output objects.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public GameObject input1;
	public GameObject input2;
	public GameObject input3;
	public GameObject output;
	public bool playOnStart = true;
	public bool isANDTutorial;
	public bool isORTutorial;
	public bool isXORTutorial;
	public bool isInverterTutorial;
	public bool isNANDTutorial;
	public bool isNORTutorial;
	public bool isXNORTutorial;
	public bool isMUXTutorial;
	public bool forcePlay;
	public bool isHelpMenu;
	public GameObject largeCollider;

	private float timeSinceAwake;
	private bool active;
	private bool moveToCenter;
	private Vector3 startPosition;
	private Animator tutorialAnimator;
	private GameObject toMove;
	private bool done;
	private bool destroyMenu;

	// Use this for initialization
	void Start () {
		toMove = transform.parent.gameObject;
		tutorialAnimator = gameObject.GetComponent<Animator>();
		// Captured before any movement so the return slide has a target.
		startPosition = toMove.transform.position;
		timeSinceAwake = 0;
		if(PlayerPrefs.HasKey("LevelType") && PlayerPrefs.GetString("LevelType").Equals("Endless") && !isHelpMenu) {
			Destroy(transform.parent.gameObject);
			return;
		}

		// Loads scores on demand because the lookup below needs tutorialsViewed filled.
		if(GameScores.scores.tutorialsViewed == null) {
			GameScores.scores.Load();
		}
		if(GameScores.scores.tutorialsViewed.ContainsKey(transform.parent.gameObject.name) && !forcePlay) {
			destroyMenu = true;
		}
		else {
			GameScores.scores.addTutorial(transform.parent.gameObject.name);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(playOnStart) {
			// After about 0.6 s, a panel marked as viewed is destroyed, unless this is the help
			// menu. Otherwise the slide to center begins.
			if(timeSinceAwake < 0.6f && !active) {
				timeSinceAwake += Time.deltaTime;
			}
			else if(timeSinceAwake > 0.6f && !active) {
				if(!isHelpMenu && destroyMenu) {
					Destroy(transform.parent.gameObject);
				}
				
				else {
					active = true;
					moveToCenter = true;
				}
			}
		}
		if(moveToCenter) {
			// The panel moves toward x = 0 with y and z unchanged, at 6.5 units per second times
			// the global scale. Once x is 0.1 or less it snaps to 0.
			Vector3 towardsCenter = (new Vector3(0, toMove.transform.position.y, toMove.transform.position.z) - toMove.transform.position).normalized;
			if(toMove.transform.position.x > .1f) {
				toMove.transform.Translate(towardsCenter * Time.deltaTime * 6.5f * ConfigInfo.globalScaleUp);
			}
			else {
				moveToCenter = false;
				toMove.transform.position = new Vector3(0, toMove.transform.position.y, toMove.transform.position.z);
				tutorialAnimator.SetBool("startTutorial", true);
				// startTutorial is always set, plus the bool for only the first set gate flag.
				if(isANDTutorial) {
					tutorialAnimator.SetBool("startANDTutorial", true);
				}
				else if(isORTutorial) {
					tutorialAnimator.SetBool("startORTutorial", true);
				}
				else if(isXORTutorial) {
					tutorialAnimator.SetBool("startXORTutorial", true);
				}
				else if(isInverterTutorial) {
					tutorialAnimator.SetBool("startInverterTutorial", true);
				}
				else if(isNANDTutorial) {
					tutorialAnimator.SetBool("startNANDTutorial", true);
				}
				else if(isNORTutorial) {
					tutorialAnimator.SetBool("startNORTutorial", true);
				}
				else if(isXNORTutorial) {
					tutorialAnimator.SetBool("startXNORTutorial", true);
				}
				else if(isMUXTutorial) {
					tutorialAnimator.SetBool("startMUXTutorial", true);
				}
				
			}
		}
		if(done) {
			Vector3 towardsStart = (startPosition - toMove.transform.position).normalized;
			// Only x is compared. The panel moves at 8 units per second times the global scale
			// until it is within 0.1 of the start. It then snaps back, hides largeCollider and
			// destroys a force-played panel.
			if(magnitude(toMove.transform.position.x - startPosition.x) > .1f) {
				toMove.transform.position = toMove.transform.position + towardsStart * Time.deltaTime * 8 * ConfigInfo.globalScaleUp;
			}
			else {
				done = false;
				toMove.transform.position = startPosition;
				largeCollider.SetActive(false);
				if(forcePlay) {
					Destroy(transform.parent.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Absolute value, for example -0.3 gives 0.3.
	/// </summary>
	float magnitude(float num) {
		if(num < 0) {
			return num * -1;
		}
		return num;
	}

	/// <summary>
	/// Turns the inputs and output off and disables the animator before Update slides the panel
	/// back.
	/// </summary>
	public void setDone() {
		done = true;
		stopAll();
		tutorialAnimator.enabled = false;
	}

	public void setHelpMenu() {
		isHelpMenu = true;
	}
	/// <summary>
	/// Starts sliding at once, skipping the start-up delay and the viewed check. It also marks the
	/// panel as force-played, so it is destroyed after returning.
	/// </summary>
	public void play() {
		playOnStart = false;
		forcePlay = true;
		moveToCenter = true;
		active = true;
	}

	//INPUT ONE
	public void startInputOne() {
		input1.SendMessage("setOn");
	}

	public void stopInputOne() {
		input1.SendMessage("setOff");
	}

	//INPUT TWO
	public void startInputTwo() {
		input2.SendMessage("setOn");
	}

	public void stopInputTwo() {
		input2.SendMessage("setOff");
	}

	//INPUT THREE
	public void startInputThree() {
		input3.SendMessage("setOn");
	}

	public void stopInputThree() {
		input3.SendMessage("setOff");
	}

	//OUTPUT
	public void startOutput() {
		output.SendMessage("setOn");
	}

	public void stopOutput() {
		output.SendMessage("setOff");
	}

	//INPUT ONE AND TWO
	public void startBothInputs() {
		startInputOne();
		startInputTwo();
	}

	public void stopBothInputs() {
		stopInputOne();
		stopInputTwo();
	}

	//ALL INPUTS AND OUTPUT
	public void startAll() {
		// Covers input1, input2 and output, but not input3.
		startInputOne();
		startInputTwo();
		startOutput();
	}

	public void stopAll() {
		stopInputOne();
		stopInputTwo();
		stopOutput();
	}

	//ONE INPUT + OUTPUT
	public void startOneAndOutput () {
		startInputOne();
		startOutput();
	}

	public void startTwoAndOutput () {
		startInputTwo();
		startOutput();
	}

	public void startInputOneStopOutput() {
		startInputOne();
		stopOutput();
	}

	public void stopInputOneStartOutput() {
		stopInputOne();
		startOutput();
	}

	public void stopInputsStartOutput() {
		stopInputOne();
		stopInputTwo();
		startOutput();
	}

}
