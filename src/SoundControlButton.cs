/*
 * A clickable toggle that swaps between on and off sprites and tells the soundMananger object, by
 * SendMessage, to switch sound or music. Start sets the initial state from PlayerPrefs, and each
 * mouse release flips it.
 */
using UnityEngine;

public class SoundControlButton : MonoBehaviour {

	public Sprite onSprite;
	public Sprite offSprite;
	bool isOn = true;
	private SpriteRenderer renderer;

	public  bool isSound;
	public  bool isMusic;

	public GameObject soundMananger; 
	
	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<SpriteRenderer>();
		setInitialValuesFromPrefs ();
	}
	
	
	void OnMouseUp () {
		changeState ();
	}

	void changeState(){
		if (isOn) {
			isOn = false;
			renderer.sprite = offSprite;
		} else{
			isOn = true;
			renderer.sprite = onSprite;
		}

		// A button without isSound always sends setMusic, whatever isMusic is.
		if (isSound) {
			soundMananger.SendMessage("setSound", isOn);
		} else {
			soundMananger.SendMessage("setMusic", isOn);
		}
	}

	void setInitialValuesFromPrefs(){
		if (isSound) {
			string v = PlayerPrefs.GetString("Sound On");
			// Only a stored "False" turns it off; any other value leaves the default on.
			if(v.Equals("False")){
				isOn = false;
			}
		}
		if (isMusic) {
			string v = PlayerPrefs.GetString("Music On");
			if(v.Equals("False")){
				isOn = false;
			}
		}
		changeSprite ();
	}
	
	void changeSprite(){
		if (isOn) {
			renderer.sprite = onSprite;
		} else {
			renderer.sprite = offSprite;
		}

	}
}
