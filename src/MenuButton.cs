using UnityEngine;

/// <summary>
/// Corner button that opens the pause menu; at start it pins itself to the top-left of the screen.
/// </summary>
public class MenuButton : MonoBehaviour {
	//the menu to trigger when button clicked
	public GameObject menu;

	// Use this for initialization
	void Start () {
		//set the position of the corner object
		setPosition();
	}
	
	// Update is called once per frame
	void Update () {
	}

	//positions the empty obj in the correct spot
	void setPosition(){
		//get a reference to the attached collider
		BoxCollider2D bCollider = this.gameObject.GetComponent<BoxCollider2D>();
		//get the bounds of the collider
		float yLength = bCollider.bounds.size.y;
		// The x extent is measured by offsetting along y, so xPixelLength comes from the vertical
		// screen scale, which equals the horizontal one only when both axes scale the same.
		float xLength = bCollider.bounds.size.x;
		//convert the bounds into pixels
		int yPixelLength = (int)((Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, yLength/2, 0))
		                  - Camera.main.WorldToScreenPoint(transform.position - new Vector3(0, yLength/2,0))).magnitude/2);
		// magnitude/2 gives half the extent in pixels, so the object's centre sits a half-size in
		// from the edge.
		int xPixelLength = (int)((Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, xLength/2, 0))
		                  - Camera.main.WorldToScreenPoint(transform.position - new Vector3(0, xLength/2, 0))).magnitude/2);
		//get the x,y coordinates of where we want the new location to be (+y, -x)
		int newX = xPixelLength + Mathf.RoundToInt(Screen.width* .02f);
		// Screen y grows upward, so top-left means pixelHeight minus the half-height minus the
		// margin.
		int newY = Camera.main.pixelHeight - yPixelLength- Mathf.RoundToInt(Screen.width* .02f);
		//convert this back into world units and set it
		Vector3 screenPoint = Camera.main.ScreenToWorldPoint(new Vector3(newX, newY, 6));
		//set the object's position
		transform.position = screenPoint;
	}

	//when the mouse is up on the button
	void OnMouseUp() {
		//activate the menu
		menu.SendMessage("activateMenu");
	}
}
