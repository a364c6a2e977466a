// Stand-in of the ad plugin's banner: it serves no ad and prints what was asked for.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        string adUnitId;
        AdSize adSize;
        AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
            Debug.Log("banner " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " " + position);
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("banner request loaded for " + adUnitId + ": no ad served");
        }
    }
}
