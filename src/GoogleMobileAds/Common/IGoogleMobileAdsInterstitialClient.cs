using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines the interface for Google Mobile Ads interstitial client.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates an interstitial ad.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads the request.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// To Check whether ad is loaded or not. 
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
