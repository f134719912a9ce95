/*
 * Applies one alpha value to every TextMesh under this object. It also applies it to the border
 * sprite when this is the next button. Everything starts fully transparent.
 */
using UnityEngine;

public class StartTutorialFader : MonoBehaviour {

	Component[] textMeshList;
	SpriteRenderer spriteRenderer;
	public bool isNextButton;

	// Use this for initialization
	void Start () {
		if(isNextButton) spriteRenderer = transform.FindChild("NextButtonBorder").gameObject.GetComponent<SpriteRenderer>();
		textMeshList = GetComponentsInChildren<TextMesh>();
		setOpacity(0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setOpacity(float op) {
		// The first mesh supplies the RGB, so every mesh ends up with that color and the new
		// alpha.
		TextMesh mainTextMesh = (TextMesh) textMeshList[0];
		Color currentColor = mainTextMesh.color;
		currentColor.a = op;
		foreach (TextMesh t in textMeshList) {
			t.color = currentColor;
		}
			if(isNextButton) spriteRenderer.color = currentColor;
	}
}
