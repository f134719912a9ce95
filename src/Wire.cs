using UnityEngine;
using System.Collections;

/// <summary>
/// Powered line that shows its state with a sprite and, when both child points exist, a row of
/// moving current icons taken from the pool.
/// </summary>
public class Wire : BasePoweredCompontent
{
    /// <summary>
    /// The off state sprite.
    /// </summary>
    public Sprite offSprite;

    /// <summary>
    /// The onstate sprite.
    /// </summary>
    public Sprite onSprite;

    /// <summary>
    /// The start point of this wire.
    /// </summary>
    private GameObject startPoint;

    /// <summary>
    /// The end point of this wire.
    /// </summary>
    private GameObject endPoint;

    /// <summary>
    /// Variable for sprite renderer
    /// </summary>
    private SpriteRenderer objectRenderer;

    /// <summary>
    /// The amount of time between each spawn (in seconds).
    /// </summary>
    private float currentIconSpawnInterval = 0.3f;

    /// <summary>
    /// A list of the current icons created by this object.
    /// </summary>
    private ArrayList currentIcons;

    /// <summary>
    /// Whether or not to scale the icons to be bigger.
    /// </summary>
    public bool scaleUp;

    /// <summary>
    /// The base current scale.
    /// </summary>
    private Vector3 baseCurrentScale;

    /// <summary>
    /// Whether or not this wire is part of the main menu.
    /// </summary>
    public bool mainMenuWire;

    // Use this for initialization
    void Start()
    {
        this.objectRenderer = gameObject.GetComponent<SpriteRenderer>();

        try
        {
            // Wires without StartPoint or EndPoint children show no current icons, only their
            // sprite; the catch drops the exception.
            this.startPoint = this.transform.FindChild("StartPoint").gameObject;
            this.endPoint = this.transform.FindChild("EndPoint").gameObject;
        }
        catch (System.Exception)
        {
        }

        this.currentIcons = new ArrayList();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Set the wire to the on position.
    /// </summary>
    public void setOn()
    {
        // Icons spawn only on an off-to-on change, so repeated setOn calls never stack animations.
        if (!this.isOn)
        {
            this.setupCurrentAnimation();
        }
        this.isOn = true;
        this.changeSprite();
    }

    /// <summary>
    /// Set the wire to the off position.
    /// </summary>
    public void setOff()
    {
        // Icons are released only on an on-to-off change.
        if (this.isOn)
        {
            this.removeCurrentAnimation();
        }
        this.isOn = false;
        this.changeSprite();
    }

    /// <summary>
    /// Changes the sprite of the wire.
    /// </summary>
    private void changeSprite()
    {
        if (this.isOn)
        {
            this.objectRenderer.sprite = this.onSprite;
        }
        else
        {
            this.objectRenderer.sprite = this.offSprite;
        }
    }

    /// <summary>
    /// Sets up the current animation of the wire.
    /// </summary>
    private void setupCurrentAnimation()
    {
        // Icons run only on a wire with both a StartPoint and an EndPoint.
        if (this.startPoint != null && this.endPoint != null)
        {
            Vector3 startPosition = this.startPoint.transform.position;
            Vector3 endPosition = this.endPoint.transform.position;
            float wireLength = (this.startPoint.transform.position - this.endPoint.transform.position).magnitude;
            // Spacing rounded so a whole number of icons fits; length 1.0 at interval 0.3 gives
            // round(3.33) = 3 and spacing 0.333. A length under 0.15 rounds to 0 and gives
            // infinity.
            float adjustedSpacing = (float)(wireLength / System.Math.Round((wireLength / this.currentIconSpawnInterval)));

            if (this.scaleUp)
            {
                // Scaling spacing after the fit means the icons no longer divide the length
                // evenly.
                adjustedSpacing *= ConfigInfo.globalScaleUp;
            }

            // Icons speed up in proportion to the spacing, so each one crosses its own gap in the
            // same time.
            float iconSpeedMultiplier = adjustedSpacing / this.currentIconSpawnInterval;
            bool sideWire = false;
            bool upWire = false;
            bool leftWire = false;
            bool rightWire = false;
            // Only straight wires are handled: upward when the end is higher, otherwise
            // horizontal, chosen by x; a downward wire is treated as horizontal.
            if (this.startPoint.transform.position.y < this.endPoint.transform.position.y)
            {
                upWire = true;
            }
            else
            {
                sideWire = true;
            }

            if (sideWire)
            {
                if (this.startPoint.transform.position.x > this.endPoint.transform.position.x)
                {
                    leftWire = true;
                }
                else
                {
                    rightWire = true;
                }
            }

            // One icon per spacing step until the end point is reached or passed; the last icon's
            // end can overshoot the wire end.
            while ((upWire && startPosition.y < endPosition.y) || (sideWire && leftWire && startPosition.x > endPosition.x) || (sideWire && rightWire && startPosition.x < endPosition.x))
            {
                GameObject icon = ObjectPool.instance.GetObjectForType("CurrentIcon", false);
                icon.transform.position = startPosition;
                icon.transform.rotation = this.transform.rotation;
                icon.SendMessage("setStartPoint", startPosition);
                icon.SendMessage("setSpeedMultiplier", iconSpeedMultiplier);
                if (upWire)
                {
                    startPosition += new Vector3(0, adjustedSpacing, 0);
                    icon.SendMessage("setDirection", "UP");
                    icon.SendMessage("setEndPoint", startPosition);
                }
                else if (sideWire && leftWire)
                {
                    startPosition += new Vector3(adjustedSpacing * -1, 0, 0);
                    icon.SendMessage("setDirection", "LEFT");
                    icon.SendMessage("setEndPoint", startPosition);
                }
                else if (sideWire && rightWire)
                {
                    startPosition += new Vector3(adjustedSpacing, 0, 0);
                    icon.SendMessage("setDirection", "RIGHT");
                    icon.SendMessage("setEndPoint", startPosition);
                }
                // Parented to the wire, so icons move with it and its rotation.
                icon.transform.parent = gameObject.transform;
				icon.SendMessage("setWire", gameObject);
                if (this.scaleUp)
                {
                    icon.SendMessage("scaleUp");
                }
                icon.SendMessage("move");
                if (mainMenuWire)
                {
                    icon.SendMessage("setMain");
                }
                this.currentIcons.Add(icon);
            }
        }
    }

    /// <summary>
    /// Removes the current animation of the wire.
    /// </summary>
    private void removeCurrentAnimation()
    {
        if (this.startPoint != null)
        {
            // Every icon goes back to the pool and the list is emptied, so the next setOn starts
            // fresh.
            foreach (GameObject icon in this.currentIcons)
            {
                icon.SendMessage("stop");
                icon.SetActive(false);
                ObjectPool.instance.PoolObject(icon);
            }
            this.currentIcons.Clear();
        }
    }

	/// <summary>
	/// Gets the starting point position.
	/// </summary>
	/// <returns>The start point.</returns>
	public Vector3 getStartPoint()
	{
		return this.startPoint.transform.position;
	}
}
