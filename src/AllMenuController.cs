/*
 * Slides this object between fixed menu positions, turning menu objects on before a move and off
 * after it. moveTo shows the destination menu and sets a target built from the position captured
 * in Start. Update then steps toward that target each frame and, on arrival, hides the menus that
 * are no longer in view.
 */
using UnityEngine;

public class AllMenuController : MonoBehaviour {
	
	Vector3 startPosition;
	Vector3 targetPosition;
	bool move = false;
	
	public GameObject classicMenu;
	public GameObject endlessMenu;
	public GameObject statsMenu;
	public GameObject creditsMenu;
	public GameObject mainMenu;

	private string toLocation;

	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(move)
		{
			// The step is 18 units per second along the unit direction, so at a deltaTime of 0.02
			// it is 0.36 units.
			Vector3 distance =  (targetPosition-transform.position).normalized*Time.deltaTime*18f;
			
			// If the step is longer than the distance left, such as 0.36 with 0.2 remaining, the
			// object snaps to the target and stops instead of overshooting.
			if(distance.magnitude > (transform.position-targetPosition).magnitude)
			{
				transform.position = targetPosition;
				move = false;
				//remove other menus
				if(toLocation.Equals("Main"))
				{
					classicMenu.SetActive(false);
					endlessMenu.SetActive(false);
					statsMenu.SetActive(false);
					creditsMenu.SetActive(false);
				}
				else
				{
					mainMenu.SetActive(false);
				}

			}
			else
			{
				transform.Translate(distance);
			}
		}	
	}
	
	public void moveTo(string location)
	{
		toLocation = location;
		
		// An unknown name still sets toLocation but leaves the target and the move flag unchanged.
		if(location.Equals("Classic"))
		{
			classicMenu.SetActive(true);
			targetPosition = new Vector3(-8.5f,startPosition.y,startPosition.z);
			move = true;
		}
		else if(location.Equals("Main"))
		{
			mainMenu.SetActive(true);
			targetPosition = new Vector3(0f,startPosition.y,startPosition.z);
			move = true;
		}
		else if(location.Equals("Endless"))
		{
			endlessMenu.SetActive(true);
			targetPosition = new Vector3(8.5f,startPosition.y,startPosition.z);
			move = true;
		}		
		else if(location.Equals("Stats"))
		{
			statsMenu.SetActive(true);
			targetPosition = new Vector3(startPosition.x,-9.5f,startPosition.z);
			move = true;
		}
		else if(location.Equals("Credits"))
		{
			creditsMenu.SetActive(true);
			targetPosition = new Vector3(startPosition.x,10.5f,startPosition.z);
			move = true;
		}
	}
}
