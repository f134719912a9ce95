/*
 * Fills the statistics screen labels from GameScores: button and switch counts, classic-level
 * completion and score totals, and endless progress. Start caches each label's TextMesh and loads
 * scores before the first fill. setupAllStats refreshes everything later, as the settings reset
 * does through SendMessage.
 */
using System.Collections;
using UnityEngine;

public class StatsMenu : MonoBehaviour {
	
	public GameObject buttonPushLabel;
	private TextMesh buttonPushMesh;
	public GameObject switchLabel;
	private TextMesh switchMesh;
	public GameObject classicLevelsLabel;
	private TextMesh classicLevelsMesh;
	public GameObject classicScoreLabel;
	private TextMesh classicScoreMesh;
	public GameObject endlessLevelLabel;
	private TextMesh endlessLevelMesh;
	public GameObject endlessScoreLabel;
	private TextMesh endlessScoreMesh;
	
	public GameObject gameScores;
	
	
	// Use this for initialization
	void Start () {
		buttonPushMesh = buttonPushLabel.GetComponent<TextMesh>();
		classicLevelsMesh = classicLevelsLabel.GetComponent<TextMesh>();
		classicScoreMesh = classicScoreLabel.GetComponent<TextMesh>();
		endlessLevelMesh = endlessLevelLabel.GetComponent<TextMesh>();
		endlessScoreMesh = endlessScoreLabel.GetComponent<TextMesh>();
		switchMesh = switchLabel.GetComponent<TextMesh>();
		GameScores.scores.Load();
		setupLabels();
		setupLevels();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void setupAllStats() {
		setupLabels();
		setupLevels();
	}
	
	void setupLabels() {
		buttonPushMesh.text = GameScores.currentButtons.ToString();
		switchMesh.text = GameScores.currentSwitches.ToString();
	}
	
	void setupLevels() {
		Hashtable scoresHash = GameScores.currentLevelScores;
		int totalScore = 0;
		int completeLevels = 0;
		// Checks levels 1 to 135 for a "Level N" key, counting each one found and adding its
		// stored int to the total. Missing levels add nothing. The 405 ceiling equals 135 times 3.
		for(int i = 1; i <= 135; i++) {
			string levelString = "Level " + i.ToString();
			if(scoresHash.ContainsKey(levelString)) {
				completeLevels++;
				totalScore += (int) scoresHash[levelString];
			}
		}
		classicLevelsMesh.text = completeLevels.ToString() + " / 135";
		classicScoreMesh.text = totalScore.ToString() + " / 405";
		endlessLevelMesh.text = GameScores.scores.endlessLevelsComplete.ToString();
		endlessScoreMesh.text = GameScores.totalEndlessScore.ToString();
	}
	
}
