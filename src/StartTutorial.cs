/*
 * Steps through a fixed sequence of tutorial texts, with a shared next button that moves to a
 * position set for each text. Update runs two phases. The first is a start-up fade-in of the first
 * text after one second. The second starts when nextSection is called: the current text fades out,
 * then the next one fades in. The next button's collider is off during every fade and on after it.
 * The scene changes once the index passes the last text.
 */
using UnityEngine;
using System.Collections;

public class StartTutorial : MonoBehaviour {

	public GameObject[] tutorialTexts;
	public GameObject nextButton;

	/// <summary>
	/// Seconds per fade. Opacity is elapsedTime / fadeTime, so 0.45 s into a fade gives 0.5.
	/// </summary>
	float fadeTime = 0.9f;
	private Animator tutorialAnimator;
	private float elapsedTime;
	private bool triggerNext;
	private bool fadeOutPrevious;
	private bool fadeOutNew;
	private int currentIndex;
	private BoxCollider2D nextButtonCollider;
	private bool start = true;
	private ArrayList nextButtonPositions = new ArrayList();
	public bool isReplay;

	// Use this for initialization
	void Start () {
		setNextButtonPositions();
		tutorialAnimator = gameObject.GetComponent<Animator>();
		moveNextButton();
		nextButtonCollider = nextButton.transform.FindChild("NextButtonText").GetComponent<BoxCollider2D>();
		nextButtonCollider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(triggerNext) {
			if(fadeOutPrevious) {
				nextButtonCollider.enabled = false;
				if(elapsedTime < fadeTime) {
					tutorialTexts[currentIndex].SendMessage("setOpacity", 1 - elapsedTime / fadeTime);
					nextButton.SendMessage("setOpacity", 1 - elapsedTime / fadeTime);
					elapsedTime += Time.deltaTime;
				}
				else {
					fadeOutPrevious = false;
					fadeOutNew = true;
					elapsedTime = 0;
					// The index advances before the fade-in, so the new text is the one that
					// appears. Past the last text it equals tutorialTexts.Length, and
					// checkAnimationState loads the next scene.
					currentIndex++;
					if(currentIndex < nextButtonPositions.Count) {
						moveNextButton();
					}
					checkAnimationState();
				}
			}
			else if(fadeOutNew) {
				if(elapsedTime <= fadeTime) {
					tutorialTexts[currentIndex].SendMessage("setOpacity", elapsedTime / fadeTime);
					nextButton.SendMessage("setOpacity", elapsedTime / fadeTime);
					elapsedTime += Time.deltaTime;
				}
				else {
					nextButtonCollider.enabled = true;
					fadeOutNew = false;
					triggerNext = false;
				}
			}
		}
		// Nothing shows for the first second. The first text then fades in over fadeTime, is fully
		// shown at 1.9 s, and the button becomes clickable.
		if(start) {
			if(elapsedTime > 1) {
				if(elapsedTime < fadeTime + 1) {
					tutorialTexts[0].SendMessage("setOpacity", (elapsedTime - 1) / fadeTime);
					nextButton.SendMessage("setOpacity", (elapsedTime - 1) / fadeTime);
				}
				else {
					start = false;
					nextButtonCollider.enabled = true;
				}
			}
			elapsedTime += Time.deltaTime;
		}
	}

	public void nextSection() {
		triggerNext = true;
		fadeOutPrevious = true;
		elapsedTime = 0;
	}

	void checkAnimationState() {
		// Arriving at texts 2 through 6 fires the animator trigger once each.
		if(currentIndex == 2 || currentIndex == 3 || currentIndex == 4 || currentIndex == 5 || currentIndex == 6) {
			tutorialAnimator.SetTrigger("toggleNext");
		}
		if(currentIndex == tutorialTexts.Length) {
			if(isReplay) {
				Application.LoadLevel("HelpMenu");
			}
			else {
				Application.LoadLevel("Level1");
			}
		}
	}

	void moveNextButton() {
		// The index into the list built by setNextButtonPositions must be below its seven entries.
		nextButton.transform.localPosition = (Vector3) nextButtonPositions[currentIndex];
	}

	void setNextButtonPositions() {
		//Text 1
		nextButtonPositions.Add(new Vector3(-.68f, -2.0f, 0));
		//Text 2
		nextButtonPositions.Add(new Vector3(-.68f, -1.66f, 0));
		//Text 3
		nextButtonPositions.Add(new Vector3(-.68f, -1.13f, 0));
		//Text 4
		nextButtonPositions.Add(new Vector3(-.68f, -4.05f, 0));
		//Text 5
		nextButtonPositions.Add(new Vector3(-.68f, -0.87f, 0));
		//Text 6
		nextButtonPositions.Add(new Vector3(-.68f, -0.30f, 0));
		//Text 7
		nextButtonPositions.Add(new Vector3(-.68f, -4.05f, 0));
	}
}
