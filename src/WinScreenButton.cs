/*
 * Handles a win-screen button that acts as either replay or next. Its collider stays off until
 * buttonStopped records the resting position and enables it. Pressing nudges the button down, and
 * releasing restores it and disables the collider. Release then either restarts the level or
 * starts a fade. After the fade's fadeTime has passed, Update loads the next level or a random
 * endless level.
 */
using UnityEngine;

public class WinScreenButton : MonoBehaviour {

    public GameObject levelManager;
    public GameObject winScreen;
    public GameObject fader;

    public bool isReplay;
    public bool isNext;

    private float timeSincePress;
    private float timeToWait;
    private bool pressed;

    private Vector3 initialPosition;
    private BoxCollider2D collider;


	// Use this for initialization
	void Start () {
	    if(fader == null)
           fader = GameObject.Find("LevelFader");

        if (levelManager == null)
            levelManager = GameObject.Find("LevelManager");

        initialPosition = transform.position;

        collider = gameObject.GetComponent<BoxCollider2D>();
        collider.enabled = false;
	}

    void Update()
    {
        // The wait applies only to the next button. timeSincePress counts from release until it
        // reaches timeToWait, and then pressed is cleared so the load happens once.
        if (isNext && pressed)
        {
            if(timeSincePress >= timeToWait)
            {
                timeSincePress = 0;
                pressed = false;

                if (!LevelManager.endlessMode)
                    LevelIndex.advanceLevel();
                else
                {
                    GameScores.scores.randomizeEndRoutine();
                    AlternateLevelRandomizer.loadRandomLevel();
                }

            }

            timeSincePress += Time.deltaTime;
        }
    }

    void OnMouseUp()
    {
        if(isReplay)
        {
            levelManager.SendMessage("restart");
            winScreen.SendMessage("stopEnd");
        }
        else if(isNext)
        {
            //advance the level
            fader.SendMessage("startFade");
            winScreen.SendMessage("destroyAd");
            
            timeSincePress = 0;
            pressed = true;
            timeToWait = fader.GetComponent<FaderControl>().fadeTime;
            System.GC.Collect();
        }

        transform.position = initialPosition;
        collider.enabled = false;
    }

    void OnMouseDown()
    {
        // Shifts the button 0.03 units below its stored rest position as press feedback.
        Vector3 newPosition = initialPosition + new Vector3(0, -.03f, 0);
        transform.position = newPosition;
    }

    void buttonStopped()
    {
        initialPosition = transform.position;
        collider.enabled = true;
    }
}
