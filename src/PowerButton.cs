using UnityEngine;

/// <summary>
/// Player-pressed source that drives every object in outputArray on or off; a lock freezes it until
/// deactivate restores its initial state.
/// </summary>
public class PowerButton : BasePoweredCompontent
{
    /// <summary>
    /// The off state sprite.
    /// </summary>
    public Sprite offSprite;

    /// <summary>
    /// The pushed state sprite.
    /// </summary>
    public Sprite pushedSprite;

    /// <summary>
    /// The onstate sprite.
    /// </summary>
    public Sprite onSprite;

    /// <summary>
    /// The sound for clicking the button
    /// </summary>
    private AudioSource clickSound;

    /// <summary>
    /// The component it is connected to.
    /// </summary>
    public GameObject[] outputArray;

    /// <summary>
    /// The value of the isLocked variable.
    /// </summary>
    private bool isLocked;

    /// <summary>
    /// Variable for sprite renderer
    /// </summary>
    private SpriteRenderer objectRenderer;

	/// <summary>
	/// Move counter object
	/// </summary>
	private GameObject moveCounter;
	
	/// <summary>
	/// The initial state for the power button when the level is started.
	/// </summary>
	private bool initialState;

    // Use this for initialization
    void Start()
    {
        this.objectRenderer = gameObject.GetComponent<SpriteRenderer>();
        this.changeSprite();
        // Pushes the starting state to every output before the event is raised, so listeners see
        // powered wires.
        this.changeOutputs(true);
		// Remembered so deactivate can restore the level's starting state.
		this.initialState = this.isOn;
		if (this.isOn)
		{
			// Only a button that starts on announces itself; outputArray must have at least one
			// entry here.
			PressData pressData = new PressData(true);
			pressData.addOuputWire(this.outputArray[0]);
			EventManager.triggerEvent(EventType.ButtonPressed, pressData);
		}
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	
	/// <summary>
	/// Sets the state when created.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public void setStartState(bool state)
	{
		if (!state)
		{
			this.objectRenderer.sprite = this.offSprite;
			this.isOn = false;
		}
		else
		{
			this.objectRenderer.sprite = this.onSprite;
			this.isOn = true;
		}
		// Overrides the state captured in Start, so a later deactivate returns to this value.
		this.initialState = state;
		this.changeOutputs(true);
		PressData pressData = new PressData(true);
		pressData.addOuputWire(this.outputArray[0]);
		// Raised even for an off state, unlike Start.
		EventManager.triggerEvent(EventType.ButtonPressed, pressData);
	}

    /// <summary>
    /// Performs the action associated with this button.
    /// </summary>
    private void changeState()
    {
        if (!isLocked)
        {
            if (this.isOn)
            {
                this.objectRenderer.sprite = this.offSprite;
                isOn = false;
            }
            else
            {
                this.objectRenderer.sprite = this.onSprite;
                isOn = true;
            }
            this.changeOutputs(false);
        }
    }

    /// <summary>
    /// Called when the mouse button is released over the button.
    /// </summary>
    void OnMouseUp()
    {
        // changeState does nothing when locked, and the same lock check guards scoring and events
        // below, so a locked press counts no move.
        this.changeState();
        if (!this.isLocked)
        {
            // Each unlocked press counts as one move for scoring.
            GameScores.addButtonPush();
            PressData pressData = new PressData();
            pressData.addOuputWire(this.outputArray[0]);
            EventManager.triggerEvent(EventType.ButtonPressed, pressData);
            EventManager.triggerEvent(EventType.MoveMade);
        }
    }

    /// <summary>
    /// Changes the sprite on the button.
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
    /// Changes the state of the output of the gate.
    /// </summary>
	/// <param name="init">Whether or not the method is being run in initialization.</param>
    private void changeOutputs(bool init)
    {
		// Every entry must carry a receiver for setOn and setOff; SendMessage with no receiver
		// logs an error by default.
		foreach (GameObject outputObject in this.outputArray)
		{
			if (this.isOn)
			{
	            outputObject.SendMessage("setOn");
			}
			else
			{
				outputObject.SendMessage("setOff");
			}
		}
    }

    /// <summary>
    /// Deactivates the button state.
    /// </summary>
    private void deactivate()
    {
		// Resets to the level's starting state rather than to off.
		this.isOn = this.initialState;
        this.changeSprite();
        isLocked = false;
		this.changeOutputs(false);
    }

    /// <summary>
    /// Locks the state of this button.
    /// </summary>
    private void setLock()
    {
        isLocked = true;
    }
}
