using UnityEngine;
using System.Collections;

/// <summary>
/// Page indicator that highlights one icon and moves the highlight as CameraControl turns pages.
/// </summary>
public class PaginationControl : MonoBehaviour
{
	/// <summary>
	/// The pagination icons.
	/// </summary>
	public GameObject[] paginationIcons;

	/// <summary>
	/// The list of pagination animators.
	/// </summary>
	private ArrayList paginationAnimators;

	/// <summary>
	/// The current page of the pagination.
	/// </summary>
	private int currentPage;
	
	// Use this for initialization
	void Start ()
	{
		this.paginationAnimators = new ArrayList();
		foreach (GameObject paginationIcon in this.paginationIcons)
		{
			this.paginationAnimators.Add(paginationIcon.GetComponent<Animator>());
		}

		// Starts on the first page with the on state entered at once, skipping the fade.
		Animator firstAnimator = (Animator)this.paginationAnimators[this.currentPage];
		firstAnimator.CrossFade("PaginationOn", 0);
		firstAnimator.SetBool("isOn", true);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Moves pagination forward by one page.
	/// </summary>
	public void advancePagination()
	{
		// No bounds check; CameraControl's drag limits keep the index inside paginationIcons.
		this.changePagination(this.currentPage, this.currentPage + 1);
		this.currentPage++;
	}

	/// <summary>
	/// Moves pagination back by one page.
	/// </summary>
	public void reversePagination()
	{
		this.changePagination(this.currentPage, this.currentPage - 1);
		this.currentPage--;
	}

	/// <summary>
	/// Changes the pagination.
	/// </summary>
	/// <param name="oldIndex">Old index pagination.</param>
	/// <param name="newIndex">New index for pagination.</param>
	private void changePagination(int oldIndex, int newIndex)
	{
		Animator oldAnimator = (Animator)this.paginationAnimators[oldIndex];
		Animator newAnimator = (Animator)this.paginationAnimators[newIndex];
		oldAnimator.SetBool("isOn", false);
		newAnimator.SetBool("isOn", true);
	}
}
