using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

//the screen shown when a level is won: it rates the moves, shows a banner and holds replay/next
public class WinScreen : MonoBehaviour {
	//the replay button (a child, so it moves with the screen)
	public GameObject replayButton;
	//the next button (a child, so it moves with the screen)
	public GameObject nextButton;
	//the rating display that rates the moves and shows the stars
	public GameObject ratingDisplay;
	//the ad unit of the banner
	public string adUnitId;
	//the speed the screen slides at
	public float moveSpeed = 12.0f;
	//the position out of view
	private Vector3 startPosition;
	//whether the screen is showing
	private bool displayed;
	//the banner under the screen
	private IGoogleMobileAdsBannerClient banner;

	//on initialization
	void Start () {
		//the screen waits out of view
		startPosition = transform.position;
	}

	//every frame, slide towards where the screen should be
	void Update () {
		//into view at x = 0, or back out
		Vector3 target = startPosition;
		if(displayed){
			target = new Vector3(0, startPosition.y, startPosition.z);
		}
		transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * Time.deltaTime);
	}

	//called by the end sign every frame once the level is won
	void displayEnd(){
		//only the first call after a win shows the screen
		if(displayed){
			return;
		}
		displayed = true;
		//rate the moves and show the stars
		ratingDisplay.SendMessage("displayRating");
		//the banner is made once, then shown again on each win
		if(banner == null){
			banner = new BannerClient();
			banner.CreateBannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd(new AdRequest());
		}
		banner.ShowBannerView();
	}

	//called by the rating display once the stars are shown
	void ratingDone(){
		//the buttons take their resting spot and turn clickable
		replayButton.SendMessage("buttonStopped");
		nextButton.SendMessage("buttonStopped");
	}

	//called by replay: hide the screen, its stars and the banner
	void stopEnd(){
		displayed = false;
		RatingDisplay rating = ratingDisplay.GetComponent<RatingDisplay>();
		rating.icon1.SendMessage("setDisplay", false);
		rating.icon2.SendMessage("setDisplay", false);
		rating.icon3.SendMessage("setDisplay", false);
		banner.HideBannerView();
	}

	//called by next before leaving the level
	void destroyAd(){
		banner.DestroyBannerView();
	}
}
