/*
 * On press the button shows its down sprite. On release it tells the tutorial to finish and shows
 * the up sprite again.
 */
using UnityEngine;

public class TutorialDoneButton : MonoBehaviour {

	public Sprite upSprite;
	public Sprite downSprite;
	private SpriteRenderer renderer;
	public GameObject tutorial;

	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<SpriteRenderer>();
	}

	void OnMouseUp() {
		tutorial.SendMessage("setDone");
		renderer.sprite = upSprite;
	}

	void OnMouseDown () {
		renderer.sprite = downSprite;
	}
}
