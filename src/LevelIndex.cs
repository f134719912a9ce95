/*
 * Maps level numbers to the scene names Level1 through Level135 and moves play between those
 * scenes. Start finds the LevelManager object, builds the name list and derives the displayed
 * level number from the loaded scene. advanceLevel and goToLevel load scenes from that list, and
 * advanceLevel sends restart to the manager before loading.
 */
using UnityEngine;
using System.Collections;

public class LevelIndex : MonoBehaviour {

	static private GameObject lvlManager;

	static int numLevels = 135;
	
	static private ArrayList tierNames;
	static private int currentTier = 0;
	static private int currentLevel = 0;
	static private ArrayList tierOneLevelNames;
	// Use this for initialization
	void Start () {
		lvlManager = GameObject.Find("LevelManager");
		setupLevelIndex();
		// IndexOf returns -1 for a scene that is not in the list, which makes currentLevel 0,
		// while Level7 has index 6 and gives 7.
		currentLevel = tierOneLevelNames.IndexOf(Application.loadedLevelName)+1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//call to set all names in each levelIndex array
	static private void setupLevelIndex()
	{
		tierNames = new ArrayList();
		tierNames.Add("Circuit Scramble");

		tierOneLevelNames = new ArrayList();

		for(int i=1; i<=numLevels; i++)
		{	
			tierOneLevelNames.Add("Level" + i);
		}
	}

	static public void advanceLevel()
	{
		int currentIndex = tierOneLevelNames.IndexOf(Application.loadedLevelName);
		int nextIndex = currentIndex+1;
		currentLevel = nextIndex+1;

		string levelToLoad = string.Empty;

		// From Level135, at index 134, nextIndex is 135 and equals numLevels, so the completion
		// scene loads instead of another level.
		if(nextIndex ==numLevels)
		{
			lvlManager.SendMessage("restart");
			Application.LoadLevel("ClassicComplete");
			return;
		}

		//if past the last level, wrap back to the first one
		if(nextIndex>=tierOneLevelNames.Count)
		{
			levelToLoad = (string)tierOneLevelNames[0];
		}
		else
		{
			levelToLoad = (string)tierOneLevelNames[nextIndex];
		}

		lvlManager.SendMessage("restart");
		Application.LoadLevel(levelToLoad);
	}

	static public string getCurrentTierName()
	{
		return tierNames[currentTier].ToString();
	}

	static public string getCurrentLevelName()
	{
		// A stored LevelType of Endless overrides the numbered name.
		if(PlayerPrefs.HasKey("LevelType") && PlayerPrefs.GetString("LevelType").Equals("Endless"))
		{
			return "Endless Mode";
		}
		else
			return "Level " +currentLevel;
	}

	//get the current tier-1 levels
	static public ArrayList getTierOneLevelNames()
	{
		if(tierOneLevelNames == null || tierOneLevelNames.Count==0)
		{
			setupLevelIndex();
		}

		return tierOneLevelNames;
	}

	static public void goToLevel(int levelNumber)
	{
		// levelNumber starts at 1, so 1 loads Level1. The list must already be built by Start or
		// by getTierOneLevelNames.
		string newLevel = (string) tierOneLevelNames[levelNumber-1];
		Application.LoadLevel(newLevel);
	}
}
