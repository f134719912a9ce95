/*
 * Sets its Animator's "on" flag when sent the setDisplay message.
 */
using UnityEngine;

public class RatingIcon : MonoBehaviour {

	private Animator iconAnimator;

	void Start()
	{
		iconAnimator = gameObject.GetComponent<Animator>();
	}

	private void setDisplay(bool state)
	{
		iconAnimator.SetBool ("on", state);
	}
}
