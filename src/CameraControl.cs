using UnityEngine;

/// <summary>
/// Drags the level button holder sideways and on release snaps to the next page, the previous page,
/// or back.
/// </summary>
public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// The amount distance between sets.
    /// </summary>
    private float setOffset = 4.6f;

    /// <summary>
    /// The speed of transitions.
    /// </summary>
    private float speed = 9f;

    /// <summary>
    /// The position that the user put the mouse down at.
    /// </summary>
    private Vector3 startPosition;

    /// <summary>
    /// The level button holder.
    /// </summary>
    public GameObject levelButtonHolder;

    /// <summary>
    /// The position that the object starts at.
    /// </summary>
    private Vector3 buttonHolderStartPosition;

    /// <summary>
    /// Whether or not the view is moving.
    /// </summary>
    private bool isMoving;

    private bool advance;

    private bool reverse;

    private bool returnToStart;

    // Use this for initialization
    void Start()
    {
        this.buttonHolderStartPosition = this.levelButtonHolder.transform.position;
    }

    /// <summary>
    /// The number of sets.
    /// </summary>
    int numSets = 6;

    /// <summary>
    /// The current set that the camera is viewing.
    /// </summary>
    int currentSet;

	/// <summary>
	/// The pagination control.
	/// </summary>
	public GameObject paginationControl;

    /// <summary>
    /// Static, so level buttons can ignore a click that ends a swipe or happens while pages move.
    /// </summary>
    public static bool isSwiping = false;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0) && !this.isMoving)
        {
            if (!isSwiping)
            {
                isSwiping = true;
                this.startPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
            else
            {
                Vector3 currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                float difference = currentPosition.x - this.startPosition.x;
                // Dragging is clamped: no left drag on the last of numSets pages and no right drag
                // on the first.
                if ((difference < 0 && currentSet < numSets - 1) || (difference > 0 && currentSet > 0))
                {
                    // Offsets from the position at drag start, so the holder follows the pointer
                    // one to one.
                    this.levelButtonHolder.transform.position = this.buttonHolderStartPosition + new Vector3(difference, 0, 0);
                }
            }
        }
        else
        {
            // Release runs every frame the button is up, and while a snap is moving, so a press
            // waits for the snap to end; the holder eases back to rest even with no drag.
            float totalDifference = this.levelButtonHolder.transform.position.x - this.buttonHolderStartPosition.x;
            if (!this.isMoving)
            {
                // More than 1 world unit of drag turns the page; anything less springs back.
                if (totalDifference < -1.0f)
                {
                    this.advance = true;
                    this.isMoving = true;
					this.paginationControl.SendMessage("advancePagination");
                }
                else if (totalDifference > 1.0f)
                {
                    this.reverse = true;
                    this.isMoving = true;
					this.paginationControl.SendMessage("reversePagination");
                }
                else
                {
                    this.returnToStart = true;
                    this.isMoving = true;
                }
            }

            if (this.advance)
            {
                Vector3 end = this.buttonHolderStartPosition - new Vector3(this.setOffset, 0, 0);
                Vector3 transition = end - this.levelButtonHolder.transform.position;
                // Moves at a fixed speed until within 0.12, then snaps; at speed 9 a 4.6 page
                // shift takes about 0.5 s.
                if (transition.magnitude > 0.12f)
                {
                    transition = transition.normalized;
                    this.levelButtonHolder.transform.Translate(transition * this.speed * Time.deltaTime);
                }
                else
                {
                    currentSet++;
                    this.levelButtonHolder.transform.position = end;
                    this.advance = false;
                    // The new page becomes the drag origin for the next swipe.
                    this.buttonHolderStartPosition = this.levelButtonHolder.transform.position;
                    this.isMoving = false;
                }
            }
            if (this.reverse)
            {
                Vector3 end = this.buttonHolderStartPosition + new Vector3(this.setOffset, 0, 0);
                Vector3 transition = end - this.levelButtonHolder.transform.position;
                if (transition.magnitude > 0.12f)
                {
                    transition = transition.normalized;
                    this.levelButtonHolder.transform.Translate(transition * this.speed * Time.deltaTime);
                }
                else
                {
                    currentSet--;
                    this.levelButtonHolder.transform.position = end;
                    this.reverse = false;
                    this.buttonHolderStartPosition = this.levelButtonHolder.transform.position;
                    this.isMoving = false;
                }
            }
            if (this.returnToStart)
            {
                Vector3 end = this.buttonHolderStartPosition;
                Vector3 transition = end - this.levelButtonHolder.transform.position;
                if (transition.magnitude > 0.12f)
                {
                    transition = transition.normalized;
                    this.levelButtonHolder.transform.Translate(transition * this.speed * Time.deltaTime);
                }
                else
                {
                    this.levelButtonHolder.transform.position = end;
                    this.returnToStart = false;
                    this.isMoving = false;
                }
            }

            // isSwiping stays true until the snap ends, so button clicks wait for the motion to
            // stop.
            if (this.isMoving)
            {
                isSwiping = true;
            }
            else
            {
                isSwiping = false;
            }
        }
    }
}
