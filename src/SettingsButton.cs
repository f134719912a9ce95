/*
 * A settings button that shows its down sprite while pressed, restores the up sprite on release,
 * and then opens or closes the settings, reset-confirmation or reset-result panels according to
 * its flag.
 */
using UnityEngine;

public class SettingsButton : MonoBehaviour {
	
	public GameObject settingsMenu;
	public GameObject resetConfirmation;
	public GameObject resetResult;
	public GameObject stats;
	public GameObject rendererObject;
	public Sprite upSprite;
	public Sprite downSprite;
	
	public bool isBack;
	public bool isActivate;
	public bool isResetProgress;
	public bool isResetOkay;
	public bool isResetCancel;
	public bool isStatusOkay;
	
	private SpriteRenderer renderer;
	
	// Use this for initialization
	void Start () {
		renderer = rendererObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseUp() {
		renderer.sprite = upSprite;
		changeState();
	}
	
	void OnMouseDown () {
		renderer.sprite = downSprite;
	}
	
	/// <summary>
	/// Only the first set flag, in this order, takes effect. Confirming a reset clears progress and
	/// stats and tells the stats object to redraw. Only then does it swap the confirmation panel
	/// for the result panel.
	/// </summary>
	void changeState() {
		if(isBack) {
			settingsMenu.SetActive(false);
		}
		else if(isActivate) {
			settingsMenu.SetActive(true);
		}
		else if(isResetProgress) {
			resetConfirmation.SetActive(true);
		}
		else if(isResetOkay) {
			GameScores.scores.resetProgress();
			GameScores.scores.resetStats();
			stats.SendMessage("setupAllStats");
			resetConfirmation.SetActive(false);
			resetResult.SetActive(true);
		}
		else if(isResetCancel) {
			resetConfirmation.SetActive(false);
		}
		else if(isStatusOkay) {
			resetResult.SetActive(false);
		}
	}
}
