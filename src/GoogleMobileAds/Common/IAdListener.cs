namespace GoogleMobileAds.Common
{
    using System.Linq;
    using GoogleMobileAds.Api;

    // This interface provides native ad callbacks.
    internal interface IAdListener
    {
        // Called when an ad request successfully loaded an ad.
        void FireAdLoaded();

        // Called when an ad request failed to load an ad.
        void FireAdFailedToLoad(string message);

        // Called when an ad opened an overlay that covers the screen.
        void FireAdOpened();
        
        // Called before the ad's overlay to be destroyed.
        void FireAdClosing();

        // Called when an ad is closed and the overlay is destroyed.
        void FireAdClosed();

        // Called when an ad action causes the application to be paused (e.g. to
        // launch Play store or the device's internet browser).
        void FireAdLeftApplication();
    }

    // This interface contains the methods required for the lifecycle events
    // of a banner ad (e.g. Request, Load, Remove, Destroy).
    internal interface IGoogleMobileAdsBannerClient
    {
        // Create a native banner ad.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Sends a request to Google for a new ad.
        void LoadAd(AdRequest request);

        // Shows this BannerView on top of the provided Activity.
        void ShowBannerView();

        // Hides this BannerView from the screen.
        void HideBannerView();

        // Destroys this BannerView and cleans up any resource associated with it.
        void DestroyBannerView();
    }

    // This interface contains the methods required for the lifecycle events
    // of an interstitial ad
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Checks if an ad is loaded.
        bool IsLoaded();

        // Shows the interstitial ad.
        void ShowInterstitial();

        // Destroys an interstitial ad and cleans up any resource associated with it.
        void DestroyInterstitial();
    }
}
