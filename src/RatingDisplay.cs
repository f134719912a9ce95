/*
 * Shows a rating of one to three icons after a level is won and records it. displayRating is
 * private and is reached by message. It picks the icon count by comparing MoveCounter.numMoves
 * with the LevelManager thresholds, saves it to GameScores, and starts the timed sequence in
 * Update. Update then reveals the icons one by one and sends ratingDone to the win screen after
 * the last one it needs.
 */
using UnityEngine;

public class RatingDisplay : MonoBehaviour {

	public GameObject icon1;
	public GameObject icon2;
	public GameObject icon3;
	
	private LevelManager lvlManager;
	private float timeElapsed;
	private float displayDelay = 1.5f;
	private float betweenDisplays = 0.5f;
	private bool display;
	private int displayNumber = 1;
	private int numToDisplay;

    private GameObject winScreen;

	// Use this for initialization
	void Start () {
		lvlManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();

        winScreen = GameObject.Find("WinScreen");
	}
	
	// Update is called once per frame
	void Update () {
		if(display)
		{
			if(displayNumber == 1)
			{
				// Icon n appears once timeElapsed reaches displayDelay plus n-1 gaps, so at 1.5,
				// 2.0 and 2.5 seconds.
				if(timeElapsed >= displayDelay)
				{
					icon1.SendMessage ("setDisplay", true);
					displayNumber++;

                    if(numToDisplay == 1)
                    {
                        display = false;
                        winScreen.SendMessage("ratingDone");
                    }
				}
			}
			else if(displayNumber == 2)
			{
				if(timeElapsed >= displayDelay + betweenDisplays)
				{
					icon2.SendMessage ("setDisplay", true);
					displayNumber++;

                    if (numToDisplay == 2)
                    {
                        display = false;
                        winScreen.SendMessage("ratingDone");
                    }
				}
			}
			else if(displayNumber == 3)
			{
				if(timeElapsed >= displayDelay + (betweenDisplays*2))
				{
					icon3.SendMessage ("setDisplay", true);
                    display = false;
                    winScreen.SendMessage("ratingDone");
				}
			}
			
			timeElapsed += Time.deltaTime;
		}
	}

	private void displayRating()
	{
		// Covers a call that arrives before Start has set lvlManager.
		setReferences();

		timeElapsed = 0;

		display = true;
		displayNumber = 1;
		// Fewer moves earn more icons: with threeStarMoves 10 and twoStarMoves 15, 12 moves gives
		// 2 icons and 16 moves gives 1.
		if(MoveCounter.numMoves <= lvlManager.threeStarMoves)
		{
			numToDisplay = 3;
		}
		else if(MoveCounter.numMoves <= lvlManager.twoStarMoves)
		{
			numToDisplay = 2;
		}
		else
		{
			numToDisplay = 1;
		}

        GameScores.scores.addLevelScore(LevelIndex.getCurrentLevelName(), numToDisplay);

        if(PlayerPrefs.HasKey("LevelType") && PlayerPrefs.GetString("LevelType").Equals("Endless"))
        {
            GameScores.scores.addTempEndlessScore(numToDisplay);
        }
    }
	
	private void setReferences()
	{
		if(lvlManager == null)
			lvlManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}
}
