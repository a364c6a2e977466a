using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests one bottom banner when this object starts and keeps the view in bannerView.
/// </summary>
public class AdMob : MonoBehaviour {
    private BannerView bannerView;

    private void Start() {
        // Create a 320x50 banner at the bottom of the screen.
        bannerView = new BannerView("YOUR_AD_UNIT_ID",
            AdSize.Banner, AdPosition.Bottom);


        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }
}
