using UnityEngine;

public class HelpMenuButton : MonoBehaviour {

	//reference to button textures
	public Sprite upSprite;
	public Sprite downSprite;
	private SpriteRenderer renderer;
	//reference to the labels on each button
	private GameObject label;
	private GameObject shadow;
	private TextMesh labelMesh;
	private TextMesh shadowMesh;

	public bool isTutorial;

	public bool isAnd, isOr, isXor, isInverter, isMultiple, isSwitch;
	private bool isFrameOne = true;
	private bool isChange = false;

	public GameObject tutorialObject;

	private BoxCollider2D buttonCollider;

	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isFrameOne)
		{
			isFrameOne = false;

			//set the button text, on first frame because we need scores to be loaded
			setButtonText();
		}

		//handle switching to the next level
		if(isChange)
		{
			if(isTutorial)
			{
				Application.LoadLevel("ReplayTutorial");
			}
			else
			{
				//add in tutorial object
				GameObject tempObj = (GameObject)
				 Instantiate(Resources.Load("GameElements/Tutorials/" + tutorialObject.name), 
				 new Vector3(0,0,0), transform.rotation);

				 tempObj.transform.position = new Vector3(6,0.6f,-6);
				 
				 tempObj.transform.localScale = new Vector3(1.25f,1.25f,1f);
				 // Setting parent keeps world position, so the position set above is in world
				 // space.
				 tempObj.transform.parent = transform;
				 tempObj.SetActive(true);

				 //setup tutorial
				 GameObject tutorialContent = tempObj.transform.FindChild("TutorialContent").gameObject;
				 tutorialContent.SendMessage("setHelpMenu");
				 tutorialContent.SendMessage("play");
				 // Cleared only here; the tutorial branch leaves the scene instead.
				 isChange = false;
			}
		}
	}

	//initialize the button change sprite
	void initValues()
	{
		// Expects a child "Label" with a child "Shadow", both with a TextMesh, and a BoxCollider2D
		// on this object.
		label = transform.FindChild("Label").gameObject;
		shadow = label.transform.FindChild("Shadow").gameObject;
		labelMesh = label.GetComponent<TextMesh>();
		shadowMesh = shadow.GetComponent<TextMesh>();
		buttonCollider =gameObject.GetComponent<BoxCollider2D>();
	}

	void OnMouseUp()
	{
		renderer.sprite = upSprite;
		isChange = true;
	}
	
	void OnMouseDown()
	{
		renderer.sprite = downSprite;
	}

	void setButtonText()
	{

		//init values if not already done
		if(labelMesh==null)
		{
			initValues();
		}

		bool unlocked = false;
		//if tutorial, then always allow to be accessed
		if(isTutorial)
		{
			unlocked = false;
		}
		else
		{
		//check to see if tutorial in hashtable
			if(GameScores.scores.tutorialsViewed.ContainsKey(tutorialObject.name))
				unlocked = true;

			if(unlocked)
			{
				//if levels beaten, change text of button to proper name
				if(isAnd)
				{
					labelMesh.text = "AND GATE";
					shadowMesh.text = "AND GATE";
				}
				else if(isOr)
				{
					labelMesh.text = "OR GATE";
					shadowMesh.text= "OR GATE";
				}
				else if(isXor)
				{
					labelMesh.text = "XOR GATE";
					shadowMesh.text = "XOR GATE";
				}
				else if(isSwitch){
					labelMesh.text = "SWITCH";
					shadowMesh.text = "SWITCH";
				}
				else if(isInverter)
				{
					labelMesh.text = "INVERTER";
					shadowMesh.text = "INVERTER";
				}
				else if(isMultiple)
				{
					// Smaller characters so the longer label fits; the locked text uses 0.04.
					labelMesh.characterSize = 0.032f;
					shadowMesh.characterSize = 0.032f;
					labelMesh.text = "MULTIPLE INPUTS";
					shadowMesh.text = "MULTIPLE INPUTS";
				}
				buttonCollider.enabled = true;
			}
			else //else set text to not beat yet
			{
				labelMesh.characterSize = 0.04f;
				shadowMesh.characterSize = 0.04f;
				labelMesh.text = "-LOCKED-";
				shadowMesh.text = "-LOCKED-";
				// With the collider off, OnMouseDown and OnMouseUp never fire, so a locked button
				// cannot open its tutorial.
				buttonCollider.enabled = false;
			}
		}
	}
}
