// Stand-in for the mobile ads plugin's AdSize and AdRequest, which can't be had here: plain types
// that the banner client takes. No ad service is called.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public int width, height;

		public AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// the standard phone banner
		public static readonly AdSize Banner = new AdSize(320, 50);
	}

	public class AdRequest
	{
	}
}
