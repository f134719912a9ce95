using UnityEngine;

//responsible for animating the electric icon
public class CurrentIcon : MonoBehaviour {
	//the start point of the spark icon if wire is activated
	private Vector3 startPoint;
	//the end point of the spark icon if wire is activated
	private Vector3 endPoint;
	//the speed of the animation
	private float originalSpeed = 0.5f;
	/// <summary>
	/// speed is originalSpeed times the last multiplier; for example, a multiplier of 2 gives 1.0.
	/// </summary>
	private float speed = 0.5f;
	//true when animation starts...
	private bool isMoving;
	//the string of the direction that the current is moving in
	private string direction;
	//the wire attached to current icon (used only for main menu wires)
	private GameObject parentWire;
	/// <summary>
	/// The wire script is needed only for mainMenuWire resets, which read its start x.
	/// </summary>
	private Wire parentWireScript;

	//the initial scale of the power icon
	private Vector3 initialScale;
	//used to lock the scale
	private bool scale = false;

	//the method for having the menu animate
	public bool mainMenuWire=false;

	//on initialization
	void Start() {
	}

	// Update is called once per frame
	void Update () {
		//if this icon is currently animating...
		if(isMoving){
			//check the direction
			if(direction.Equals("UP")){
				//move it
				transform.position += transform.up*speed* Time.deltaTime;
				//check to see if it should reset the animation
				if(transform.position.y >= endPoint.y)
				{
					// Looping back to startPoint restarts the animation when the icon passes
					// endPoint.
					transform.position = startPoint;
					// Main menu icons take their x from the parent wire's current start point, so
					// setWire must have been called first.
					if(mainMenuWire)
						transform.position = new Vector3(parentWireScript.getStartPoint().x, transform.position.y, transform.position.z);
				}
			}
			else if(direction.Equals("LEFT")){
				//move it
				transform.position += transform.up*speed* Time.deltaTime * -1;
				//check to see if it should reset the animation
				if(transform.position.x <= endPoint.x)
				{
					// For LEFT the end test is x <= endPoint.x, so endPoint has to lie left of
					// startPoint.
					transform.position = startPoint;
					// Only main menu icons re-read the wire's start x.
					if(mainMenuWire)
						transform.position = new Vector3(parentWireScript.getStartPoint().x, transform.position.y, transform.position.z);
				}
			}
			else if(direction.Equals("RIGHT")){
				//move it
				transform.position += transform.up*speed* Time.deltaTime;
				//check to see if it should reset the animation
				if(transform.position.x >= endPoint.x)
				{
					// The reset mirrors the LEFT case.
					transform.position = startPoint;
					// This relies on parentWireScript being set before the icon moves.
					if(mainMenuWire)
						transform.position = new Vector3(parentWireScript.getStartPoint().x, transform.position.y, transform.position.z);
				}
			}
		}
	}

	//sets the current icon's start point
	public void setStartPoint(Vector3 point){
			// This takes effect on the next reset or move; it doesn't move the icon now.
			startPoint = point;
	}

	//sets the current icon's end point
	public void setEndPoint(Vector3 point){
		// The end test reads only the axis of the current direction.
		endPoint = point;
	}

	//tells the current icon to move
	void move(){
		// Calling move before setDirection leaves direction null, and Update then fails on Equals.
		isMoving = true;
		//set it to the starting point
		transform.position = startPoint;
	}

	//tells the current icon to stop
	void stop(){
		//stop the movement
		isMoving = false;
		//if the current icon has attacked its initial scale, need to revert to scaling it back to 1 and unlocking the icon
		if(scale){
			//revert back to 1
			transform.localScale = initialScale;
			//setup boolean to become false...
			scale = false;
		}
	}

	//sets the speedMultiplier for this wire
	void setSpeedMultiplier(float speedMultiplier){
		// The multiplier always applies to the fixed base speed, so repeated calls don't stack.
		this.speed = originalSpeed * speedMultiplier;
	}

	//sets the direction of the current icon
	void setDirection(string newDirection){
		// The direction must be exactly "UP", "LEFT" or "RIGHT"; any other value leaves the icon
		// still.
		direction = newDirection;
	}

	//scales up the icon by the global scale factor
	void scaleUp(){
		//set the initial scale variable
		initialScale = this.gameObject.transform.localScale;
		//scale this icon up
		transform.localScale = initialScale * ConfigInfo.globalScaleUp;
		//lock the scale...
		scale = true;
	}
	
	//sets the parent wire for this current icon
	void setWire(GameObject wire){
		//set the wire
		parentWire = wire;
		// The wire must carry a Wire component for main menu resets to work.
		parentWireScript = wire.GetComponent<Wire>();
	}

	//sets this as the main menu component
	void setMain(){
		//become true because this is the main menu wire
		mainMenuWire = true;
	}
}
