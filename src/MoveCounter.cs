using UnityEngine;

/// <summary>
/// Counts moves for the level in a static field that is zeroed at Start and on restart, so the
/// count never carries over from one scene to the next.
/// </summary>
public class MoveCounter : MonoBehaviour {
	//the textmesh that displays the number of moves
	public GameObject moveDisplay;
	//the textmesh for the counter
	private TextMesh displayText;
	//the number of moves within the scene
	public static int numMoves = 0;
	
	// Use this for initialization
	void Start () {
		//initialize the moves each time
		numMoves = 0;
		//get the textmesh object
		displayText = moveDisplay.GetComponent<TextMesh>();
		//update the text
		updateText();
		//set the empty game object position
		setPosition();
		//register for move events
		EventManager.registerForEvent(EventType.MoveMade, new EventCallback(handlePress));
	}

	//updates the text display
	void updateText(){
		// The text is rebuilt from numMoves on every change, so the display and the count stay
		// matched.
		displayText.text = "MOVES: " + numMoves;
	}

	//positions the empty obj in the correct spot
	void setPosition(){
		//get a reference to the attached collider
		BoxCollider2D bCollider = this.gameObject.GetComponent<BoxCollider2D>();
		//get the bounds of the collider
		float yLength = bCollider.bounds.size.y;
		//convert the bounds into pixels
		int halfPixelLength = (int)((Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, yLength/2, 0))
		                  - Camera.main.WorldToScreenPoint(transform.position - new Vector3(0, yLength/2,0))).magnitude/2);
		//get the x,y coordinates of where we want the new location to be
		int newX = Mathf.RoundToInt(Camera.main.pixelWidth/2);
		// The counter is centred horizontally and sits a half-height below the top edge, with no
		// extra margin.
		int newY = Camera.main.pixelHeight - halfPixelLength;
		//convert this back into world units and set it
		Vector3 screenPoint = Camera.main.ScreenToWorldPoint(new Vector3(newX, newY, 6));
		//set the object's position
		transform.position = screenPoint;
	}


	//resets the moves back to 0
	void restart(){
		//reset the moves back to 0
		numMoves = 0;
		//update the text
		updateText();
	}

	//recieves an event and checks if button press
	public void handlePress(EventData data){
		//change the num moves variable
		numMoves = numMoves + 1;
		//update the displayed text
		updateText();
	}
}
