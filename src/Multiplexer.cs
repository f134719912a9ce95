/*
 * Acts as a two-way selector. checkState reads the third input as the select line and copies the
 * second input's state to the output when it is on, or the first input's when it is off. It also
 * swaps the sprite to show which side is chosen. initialize caches the three input components and
 * the renderer, and checkState reruns it if any input cache is still null.
 */
using UnityEngine;

public class Multiplexer : Gate
{
	/// <summary>
	/// Gets or sets the input three.
	/// </summary>
	/// <value>The input three.</value>
	public GameObject inputThree;

	private BasePoweredCompontent stateOne;
	
	private BasePoweredCompontent stateTwo;
	
	private BasePoweredCompontent stateThree;

    public Sprite leftSprite;

    public Sprite rightSprite;

    private SpriteRenderer renderer;

    void Start()
	{
		initialize();
	}

    private void initialize()
    {
        stateOne = inputOne.GetComponent<BasePoweredCompontent>();
        stateTwo = inputTwo.GetComponent<BasePoweredCompontent>();
        stateThree = inputThree.GetComponent<BasePoweredCompontent>();
        renderer = gameObject.GetComponent<SpriteRenderer>();
    }

	/// <summary>
	/// Checks the state of the multiplexer.
	/// </summary>
	public override void checkState()
	{
        if (stateOne == null || stateTwo == null || stateThree == null)
        {
            initialize();
        }

		// Example: third on and second off gives the right sprite and an off output, whatever the
		// first input is.
		if (stateThree.getState())
		{
            renderer.sprite = rightSprite;
			if (stateTwo.getState())
			{
				isOn = true;
				output.SendMessage("setOn");
			}
			else
			{
				isOn = false;
				output.SendMessage("setOff");
			}
		}
		else
		{
            renderer.sprite = leftSprite;
			if (stateOne.getState())
			{
				isOn = true;
				output.SendMessage("setOn");
			}
			else
			{
				isOn = false;
				output.SendMessage("setOff");
			}
		}
	}

	/// <summary>
	/// Gets the inputs.
	/// </summary>
	/// <returns>The inputs.</returns>
	public override GameObject[] getInputs()
	{
		// The select input comes last, after the two data inputs.
		return new GameObject[]{ inputOne, inputTwo, inputThree };
	}
}
