// Stand-in for the mobile ads plugin's banner client, which can't be had here: it calls no ad
// service and only keeps the state it is put in, for a reader (a test, the example) to see.
namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	public class BannerClient : IGoogleMobileAdsBannerClient
	{
		// the last banner created
		public static BannerClient latest;

		public string adUnitId;
		public AdSize adSize;
		public AdPosition position;
		public bool loaded;
		public bool shown;
		public bool destroyed;

		public BannerClient()
		{
			latest = this;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.adSize = adSize;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public void ShowBannerView()
		{
			shown = true;
		}

		public void HideBannerView()
		{
			shown = false;
		}

		public void DestroyBannerView()
		{
			shown = false;
			destroyed = true;
		}
	}
}
