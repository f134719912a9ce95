using UnityEngine;

/// <summary>
/// Routes its single input to outputOne or outputTwo by position; isOnFirst and isOnSecond are
/// always opposite, and clicks are ignored while locked or moving.
/// </summary>
public class TwoWaySwitch : GateBase
{
    /// <summary>
    /// The switch animator.
    /// </summary>
    private Animator switchAnimator;

    /// <summary>
    /// Gets a value indicating whether this instance is on first.
    /// </summary>
    /// <value><c>true</c> if is on first; otherwise, <c>false</c>.</value>
    private bool isOnFirst = true;

    /// <summary>
    /// Gets a value indicating whether this instance is on second.
    /// </summary>
    /// <value><c>true</c> if is on second; otherwise, <c>false</c>.</value>
    private bool isOnSecond = false;

    /// <summary>
    /// Whether or not the switch is moving.
    /// </summary>
    bool moving = false;

    /// <summary>
    /// The time since the switch started moving.
    /// </summary>
    float timeSinceMove = 0f;

    /// <summary>
    /// The amount of time that needs to pass until the object
    /// can register another move.
    /// </summary>
    float waitTime = 0.4f;

	/// <summary>
	/// The input of the switch.
	/// </summary>
	public GameObject input;

	/// <summary>
	/// The state of the input.
	/// </summary>
	private BasePoweredCompontent inputState;

	/// <summary>
	/// First output
	/// </summary>
	public GameObject outputOne;

	/// <summary>
	/// Second output
	/// </summary>
	public GameObject outputTwo;

	/// <summary>
	/// The value of the isLocked variable.
	/// </summary>
	private bool isLocked;

	/// <summary>
	/// The move sound.
	/// </summary>
	private AudioSource moveSound;

    // Use this for initialization
    void Start()
    {
        switchAnimator = gameObject.GetComponent<Animator>();
		inputState = input.GetComponent<BasePoweredCompontent>();
		moveSound = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (moving)
        {
            // The move lock lasts just over waitTime, 0.4 s, measured from the click.
            if (timeSinceMove > waitTime)
            {
                timeSinceMove = 0f;
                moving = false;
            }
            else
            {
                timeSinceMove += Time.deltaTime;
            }

        }
    }

    /// <summary>
    /// OnMouseUp is called when the user has released the mouse button while
    /// over the GUIElement or Collider.
    /// </summary>
    void OnMouseUp()
    {
        // Ignores clicks during the wait after a move, so one animation finishes before the next
        // trigger.
        if (!isLocked && !moving)
        {
            if (isOnFirst)
            {
                switchAnimator.SetTrigger("moveToSecond");
                this.isOnFirst = false;
                this.isOnSecond = true;
            }
            else if (isOnSecond)
            {
                switchAnimator.SetTrigger("moveToFirst");
                this.isOnFirst = true;
                this.isOnSecond = false;
            }
            // The flags flip at once, not when the animation ends, so checkState routes to the new
            // output right away.
            moving = true;

            PressData pressData = new PressData();
            // The event carries the input wire, not either output.
            pressData.addOuputWire(this.input);

            // SwitchPressed is raised before MoveMade.
            EventManager.triggerEvent(EventType.SwitchPressed, pressData);
            EventManager.triggerEvent(EventType.MoveMade, pressData);

            // Each accepted toggle counts as one move for scoring.
            GameScores.addSwitchMove();
        }
    }
	
	/// <summary>
	/// Gets the gameobjects that represent the inputs of the logic gate.
	/// </summary>
	/// <returns>The gameobject inputs.</returns>
	public override GameObject[] getInputs()
	{
		return new GameObject[] { this.input };
	}

	/// <summary>
	/// Gets the gameobjects that represent the outputs of the logic gate.
	/// </summary>
	/// <returns>The output gameobjects.</returns>
	public override GameObject[] getOutputs()
	{
		return new GameObject[] { this.outputOne, this.outputTwo };
	}
	
	/// <summary>
	/// Checks the state of the two way switch.
	/// </summary>
	public override void checkState()
	{
		// Lazy lookup covers checkState being called before Start.
		if (this.inputState == null)
		{
			this.inputState = this.input.GetComponent<BasePoweredCompontent>();
		}
		if (this.inputState.getState())
		{
			if (this.isOnFirst)
			{
				this.outputOne.SendMessage("setOn");
				this.outputTwo.SendMessage("setOff");
			}
			else if (this.isOnSecond)
			{
				this.outputOne.SendMessage("setOff");
				this.outputTwo.SendMessage("setOn");
			}
		}
		else
		{
			// With no input power both outputs go off whichever way the switch points.
			this.outputOne.SendMessage("setOff");
			this.outputTwo.SendMessage("setOff");
		}
	}
	
	/// <summary>
	/// Deactivates the state.
	/// </summary>
	private void deactivate()
	{
		// Only animates back when not already at the first position, so no spare trigger is
		// queued.
		if (this.isOnSecond)
		{
	        this.switchAnimator.SetTrigger("moveToFirst");
		}
        this.isOnFirst = true;
        this.isOnSecond = false;
        this.isLocked = false;
		// Recomputes the outputs at once for the reset position.
		this.checkState();
	}

	/// <summary>
	/// Sets the lock on the current state.
	/// </summary>
	private void setLock()
	{
		this.isLocked = true;
	}
	
	/// <summary>
	/// Toggles the switch.
	/// </summary>
	private void toggleSwitch()
	{
		// Like a click but with no move lock, events or scoring.
		if (this.isOnFirst)
		{
            this.switchAnimator.SetTrigger("moveToSecond");
			this.isOnFirst = false;
			this.isOnSecond = true;
		}
		else if (this.isOnSecond)
		{
            this.switchAnimator.SetTrigger("moveToFirst");
			this.isOnFirst = true;
			this.isOnSecond = false;
		}
	}

	/// <summary>
	/// Changes the position of the switch; does not animate.
	/// </summary>
	private void changeSwitchPosition()
	{
		// Flips the flags without touching the animator, so the drawn switch can disagree with the
		// state.
		if (this.isOnFirst)
		{
			this.isOnFirst = false;
			this.isOnSecond = true;
		}
		else if (this.isOnSecond)
		{
            this.isOnFirst = true;
            this.isOnSecond = false;
		}
	}
}
