using UnityEngine;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Single persistent holder of scores and statistics; every change below is written straight back
/// to the save file.
/// </summary>
public class GameScores : MonoBehaviour {

	//holds x level scores in a array to be stored in data
	[System.Serializable]
	private class ScoreData{
		public Hashtable levelScores = new Hashtable();
		public int buttonsPushed;
		public int switchesMoved;
		public int totalEndlessScore;
		public int endlessLevelsComplete;
		public Hashtable tutorials = new Hashtable();
	}

	//only lets the types a save file is made of be read back
	private sealed class SaveDataBinder : SerializationBinder
	{
		/// <summary>
		/// Hashtable stores its keys and values as object arrays and carries comparer fields, which
		/// is why those types must be allowed alongside the primitive values.
		/// </summary>
		private static readonly string[] allowedSystemTypes = new string[] {
			"System.Collections.Hashtable",
			"System.Collections.IComparer",
			"System.Collections.IHashCodeProvider",
			"System.Collections.IEqualityComparer",
			"System.Object[]",
			"System.Int32",
			"System.Boolean",
			"System.String",
			"System.Single"
		};

		public override System.Type BindToType(string assemblyName, string typeName)
		{
			// Only the type name decides; assemblyName is not checked.
			if(typeName == typeof(ScoreData).FullName)
			{
				return typeof(ScoreData);
			}
			if(System.Array.IndexOf(allowedSystemTypes, typeName) >= 0)
			{
				return System.Type.GetType(typeName);
			}
			// Any other type aborts deserialization, so Load throws instead of returning partial
			// data.
			throw new SerializationException("Unexpected type in save data: " + typeName);
		}
	}

	//reference to itself, should only be one at a time
	public static GameScores scores;

	//reference to the score data object that contains all of the level scores
	public static Hashtable currentLevelScores = new Hashtable();
	public static int currentButtons = 0;
	public static int currentSwitches = 0;
	public static int totalEndlessScore = 0;
	public int endlessLevelsComplete = 0;
	private int tempEndlessScore = 0;

	//reference to tutorial names
	public Hashtable tutorialsViewed = new Hashtable();
	
	//the name of the data file we are saving to
	string dataFileName = "/gameData.dat";

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		// The first instance survives scene loads; copies from reloaded scenes destroy themselves
		// so the static reference stays on one object.
		if(scores == null)
		{
			DontDestroyOnLoad(gameObject);
			scores = this;
		}
		else if(scores!= this)
		{
			Destroy(gameObject);
		}

		// Goes through scores so that a duplicate about to be destroyed still makes the surviving
		// instance re-read the file.
		scores.Load();
	}
	
	// Update is called once per frame
	void Update () {
	}

	//saves all of the current level scores and player settings (audio, etc) to the save data file
	public void Save()
	{
		//creates a new scoreData to store all of the data we want to save
		ScoreData scoreData = new ScoreData();

		//populate the values in score data
		scoreData.levelScores = currentLevelScores;
		scoreData.buttonsPushed = currentButtons;
		scoreData.totalEndlessScore = totalEndlessScore;
		scoreData.endlessLevelsComplete = endlessLevelsComplete;
		scoreData.switchesMoved = currentSwitches;
		scoreData.tutorials = tutorialsViewed;

		//creates a binary formatter
		BinaryFormatter bf = new BinaryFormatter();

		//creates the save data file and writes to it
		FileStream file = File.Create(Application.persistentDataPath + dataFileName);

		//serialize the score data
		bf.Serialize(file, scoreData);
		// File.Create truncates, so each save rewrites the whole file, including on every button
		// push and switch move.
		file.Close();
	}

	//loads the save data file and initializes all of the save values
	public void Load()
	{
		//check if the data file has been created already
		if(File.Exists(Application.persistentDataPath + dataFileName))
		{
			//open, define what we are parsing, parse, cast object to scoreData, update level scores
			BinaryFormatter bf = new BinaryFormatter();
			// The binder must be set before Deserialize so every type named in the file is
			// checked.
			bf.Binder = new SaveDataBinder();
			FileStream file = File.Open(Application.persistentDataPath + dataFileName, FileMode.Open);
			ScoreData scoreData;
			// A refused file is closed too, so later saves can still write it.
			try
			{
				scoreData = (ScoreData) bf.Deserialize(file);
			}
			finally
			{
				file.Close();
			}
			currentLevelScores = scoreData.levelScores;
			totalEndlessScore = scoreData.totalEndlessScore;
			endlessLevelsComplete = scoreData.endlessLevelsComplete;
			currentSwitches = scoreData.switchesMoved;
			tutorialsViewed = scoreData.tutorials;
			//add in temp tutrial
			if(tutorialsViewed==null)
			{
				// A file without a tutorials table gets a new one with a placeholder entry, so
				// later ContainsKey calls have a table to use.
				tutorialsViewed = new Hashtable();
				tutorialsViewed["TEMP"]=false;
			}
			currentButtons = scoreData.buttonsPushed;
		}
	}

	//adds a score for a particular level to current settings, only keeps highest score
	public void addLevelScore(string levelName, int score)
	{
		//if the score has already been added for this level, then update it
		if(currentLevelScores.ContainsKey(levelName))
		{
			//get the current score and compare, only update if new score is better
			int currScore = (int)currentLevelScores[levelName];
			// Ties keep the stored score.
			if(score > currScore)
			{
				currentLevelScores[levelName] = score;
			}
		}
		else //score does not exist yet, just add it
		{
			// Values are boxed ints; the cast above assumes nothing else is ever stored.
			currentLevelScores.Add(levelName, score);
		}

		scores.Save();
	}

	public static void addButtonPush()
	{
		currentButtons++;
		scores.Save();
	}

	public void addTempEndlessScore(int sc)
	{
		// Keeps only the best score of the current endless run until randomizeEndRoutine banks it.
		if(sc>tempEndlessScore)
		{
			tempEndlessScore = sc;
		}
	}

	public void addTutorial(string newTutorial)
	{
		// Reloads first so the new entry is added to what is on disk before writing back.
		Load();
		if(tutorialsViewed ==null)
		{
			tutorialsViewed = new Hashtable();
		}
		tutorialsViewed[newTutorial] = true;
		Save();
	}

	public static void addSwitchMove()
	{
		currentSwitches++;
		scores.Save();
	}

	public void randomizeEndRoutine()
	{
		// Adds the run's best score once, then clears it so the next run starts from zero.
		totalEndlessScore+=tempEndlessScore;
		tempEndlessScore = 0;
		endlessLevelsComplete+=1;
		scores.Save();
	}

	//resets score and level unlocking progress
	public void resetProgress()
	{
		// Button, switch and endless statistics are kept; only level scores and viewed tutorials
		// are cleared.
		scores.Load();
		currentLevelScores = new Hashtable();
		tutorialsViewed = new Hashtable();
		scores.Save();
	}

	//resets the player statistics
	public void resetStats()
	{
		// Level scores and tutorials are kept; only the counters are zeroed.
		Load();
		currentButtons = 0;
		currentSwitches = 0;
		endlessLevelsComplete = 0;
		totalEndlessScore = 0;
		Save();
	}
}
