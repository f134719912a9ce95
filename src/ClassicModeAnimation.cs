using UnityEngine;

/// <summary>
/// Lights wires one at a time in order, 1.5 s each, with a gap before the cycle restarts.
/// </summary>
public class ClassicModeAnimation : MonoBehaviour {
	
	/// <summary>
	/// The wires.
	/// </summary>
	public GameObject[] wires;

	/// <summary>
	/// The elapsed time.
	/// </summary>
	private float elapsedTime;

	/// <summary>
	/// The wire number.
	/// </summary>
	private int wireNum;

	/// <summary>
	/// Whether or not the animation is running.
	/// </summary>
	private bool animationRunning;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		if (animationRunning)
		{
			if (elapsedTime > 1.5f)
			{
				// Turns off the previously lit wire before lighting the next.
				if (wireNum != 0)
				{
					wires[wireNum - 1].SendMessage("setOff");
				}
				
				if (wireNum < wires.Length)
				{
					wires[wireNum].SendMessage("setOn");
					wireNum++;
				}
				else
				{
					// After the last wire, one interval passes with nothing lit before restarting.
					wireNum = 0;
				}
				
				elapsedTime = 0;
			}
			elapsedTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Stops the animation.
	/// </summary>
	private void stopAnimation()
	{
		foreach (GameObject wire in this.wires)
		{
			wire.SendMessage("setOff");
		}
		animationRunning = false;
	}

	/// <summary>
	/// Starts the animation.
	/// </summary>
	private void startAnimation()
	{
		elapsedTime = 0;
		animationRunning = true;
		wireNum = 0;
	}
}
