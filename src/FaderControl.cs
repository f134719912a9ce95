/*
 * Fades a set of objects in or out by scaling the alpha of their SpriteRenderer and TextMesh
 * components up to a per-object maximum, and also handles the Escape key. Start caches the
 * components for each entry of objectsToFade; startFade and startFadeOut reset the timer and set
 * the starting alpha, and Update then advances the fade one step per frame after a short delay.
 * maxVisibility is indexed like objectsToFade.
 */
using UnityEngine;
using System.Collections;

public class FaderControl : MonoBehaviour {
	public GameObject[] objectsToFade;
	public float[] maxVisibility;
	public float fadeTime;
	private ArrayList rendererList;
	private bool isFadeIn = false;
	private bool isFadeOut = false;
	private float elapsedTime = 0f;
	private int frames = 0;
	
	// Use this for initialization
	void Start () {
		setupLists();
		// The configured fade time is shortened once here; for example 2.25 becomes 1 second.
		fadeTime = fadeTime/2.25f;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape quits from the MainMenu scene and returns to MainMenu from any other scene.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(Application.loadedLevelName == "MainMenu"){
				Application.Quit();
			} else {
				Application.LoadLevel("MainMenu");
			}
		}
		if(isFadeIn || isFadeOut){
			// Fading waits until more than five frames have passed since the last start call,
			// which resets frames.
			if(frames > 5){
				fade();
			}
		}
		frames++;
	}
	
	private void fade(){
		// factor runs from 0 to 1 over fadeTime and is inverted for a fade-out; at 0.5 s of a 1 s
		// fade, alpha is half of that object's maxVisibility.
		float factor = elapsedTime/fadeTime;
		if(isFadeOut){
			factor = 1f - factor;
		}
		for(int i = 0; i < rendererList.Count; i++){
			ArrayList rendererArrayList = (ArrayList)rendererList[i];
			for(int j = 0; j < rendererArrayList.Count; j++){
				Component renderer = (Component)rendererArrayList[j];
				// The component type is told apart by its ToString text, which contains the type
				// name.
				if(renderer.ToString().Contains("SpriteRenderer")){
					SpriteRenderer spriteRenderer = (SpriteRenderer)renderer;
					Color spriteColor = spriteRenderer.material.color;
					spriteColor.a = factor * this.maxVisibility[i];
					spriteRenderer.material.color = spriteColor;
				} else if(renderer.ToString().Contains("TextMesh")){
					TextMesh textRenderer = (TextMesh)renderer;
					Color textColor = textRenderer.color;
					textColor.a = factor * this.maxVisibility[i];
					textRenderer.color = textColor;
				}
			}
		}
		// The fade stops on the first step where elapsedTime reaches fadeTime, and a finished
		// fade-out also deactivates the objects.
		if(elapsedTime >= fadeTime){
			if(isFadeIn){
				isFadeIn = false;
			} else {
				isFadeOut = false;
				deactivateGameObjects();
			}
		}
		elapsedTime += Time.deltaTime;
	}
	
	public void startFade(){
		isFadeIn = true;
		elapsedTime = 0f;
		activateGameObjects();
		setInitialVisibility(true);
		frames = 0;
	}
	
	public void startFadeOut(){
		isFadeOut = true;
		elapsedTime = 0f;
		activateGameObjects();
		setInitialVisibility(false);
		frames = 0;
	}
	
	
	
	/// <summary>
	/// Shows the objects at their full maxVisibility alpha with no fade running.
	/// </summary>
	public void setInitialBlack(){
		activateGameObjects();
		setInitialVisibility(false);
	}
	
	private void setupLists(){
		rendererList = new ArrayList();
		// Each object is activated while its components are gathered, since
		// GetComponentsInChildren skips inactive objects by default, and is deactivated again
		// afterwards.
		foreach(GameObject go in objectsToFade){
			go.SetActive(true);
			ArrayList spriteRendererObj = new ArrayList();
			try {
				spriteRendererObj.AddRange(go.GetComponentsInChildren<SpriteRenderer>());
			} catch (System.Exception){}
			ArrayList objToFade = new ArrayList();
			foreach(Component component in spriteRendererObj){
				if(component != null){
					objToFade.Add(component);
				}
			}
			ArrayList textComp = new ArrayList();
			try {
				textComp.AddRange(go.GetComponentsInChildren<TextMesh>());
			} catch (System.Exception){}
			foreach(Component component in textComp){
				if(component != null){
					objToFade.Add(component);
				}
			}
			rendererList.Add(objToFade);
			go.SetActive(false);
		}
	}
	
	private void activateGameObjects(){
		foreach(GameObject go in objectsToFade){
			go.SetActive(true);
		}
	}
	
	private void deactivateGameObjects(){
		foreach(GameObject go in objectsToFade){
			go.SetActive(false);
		}
	}

	private void setInitialVisibility(bool fadeIn){
		for(int i = 0; i < rendererList.Count; i++){
			ArrayList components = (ArrayList)rendererList[i];
			for(int j = 0; j < components.Count; j++){
				Component component = (Component)components[j];
				if(component.ToString().Contains("SpriteRenderer")){
					SpriteRenderer spriteRenderer = (SpriteRenderer)component;
					Color spriteColor = spriteRenderer.material.color;
					if(fadeIn){
						spriteColor.a = 0f;
					} else {
						spriteColor.a = this.maxVisibility[i];
					}
					spriteRenderer.material.color = spriteColor;
				} else if(component.ToString().Contains("TextMesh")){
					TextMesh textRenderer = (TextMesh)component;
					Color textColor = textRenderer.color;
					if(fadeIn){
						textColor.a = 0f;
					} else {
						textColor.a = this.maxVisibility[i];
					}
					textRenderer.color = textColor;
				}
			}
		}
	}
	
	private void reset(){
		foreach(GameObject go in objectsToFade){
			go.SetActive(false);
		}
	}
	
	public bool getIsFadeIn(){
		return this.isFadeIn;
	}
	
	public bool getIsFadeOut(){
		return this.isFadeOut;
	}
}
