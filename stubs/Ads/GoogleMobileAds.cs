// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), called members only. There is no
// ad network here: an interstitial always loads, and Show prints a line and reports it closed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class LoadAdError
    {
    }

    public class InterstitialAd
    {
        readonly string adUnitId;

        InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event Action OnAdFullScreenContentClosed;

        public static void Load(string adUnitId, AdRequest request, Action<InterstitialAd, LoadAdError> adLoadCallback)
        {
            adLoadCallback(new InterstitialAd(adUnitId), null);
        }

        public void Show()
        {
            Console.WriteLine("Ad: AdMob interstitial '" + adUnitId + "' (stand-in, nothing shown): closed");
            OnAdFullScreenContentClosed?.Invoke();
        }
    }
}
