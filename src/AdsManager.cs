using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public enum AdType
    {
        UnityAds,
        Admob
    }
    public enum AdResult
    {
        Success,
        Skipped,
        Failed
    };

    static AdsManager instance;

    /// <summary>
    /// Finds an AdsManager in the scene, or creates a new object holding one if none is found.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
                if (instance)
                {
                    return instance;
                }
                else
                {
                    GameObject GO = new GameObject("AdsManager");
                    GO.ResetPosition();
                    instance = GO.AddComponent<AdsManager>();
                }
            }
            return instance;
        }
    }
    
    //Callback method that occurs when add request is complete
    public Action<AdResult> adWatchCallback;

    /// <summary>
    /// The callback is stored and called once the ad is over. Only an unknown ad type fails at
    /// once.
    /// </summary>
    public void RequestAd(Action<AdResult> callback)
    {
        adWatchCallback = callback;
        var adType = GameManager.Instance.gameConfigs.adType;
        switch (adType)
        {
            case (AdType.UnityAds):
                ShowRewardedAd();
                break;
            case (AdType.Admob):
                ShowInterstitialAd();
                break;
            default:
                adWatchCallback(AdResult.Failed);
                break;
        }
    }

    //Unity Ads' rewarded video: only a finished video counts as watched
    public void ShowRewardedAd()
    {
        var options = new ShowOptions();
        options.resultCallback = (result) =>
        {
            switch (result)
            {
                case ShowResult.Finished:
                    adWatchCallback(AdResult.Success);
                    break;
                case ShowResult.Skipped:
                    adWatchCallback(AdResult.Skipped);
                    break;
                case ShowResult.Failed:
                    adWatchCallback(AdResult.Failed);
                    break;
            }
        };
        Advertisement.Show("rewardedVideo", options);
    }

    //AdMob interstitial for this platform's ad unit, shown once loaded
    void ShowInterstitialAd()
    {
        var gameConfigs = GameManager.Instance.gameConfigs;
#if UNITY_IOS
        string adUnitId = gameConfigs.admobIOSInterstitialAdUnityId;
#else
        string adUnitId = gameConfigs.admobAndroidInterstitialAdUnityId;
#endif
        InterstitialAd.Load(adUnitId, new AdRequest(), (ad, error) =>
        {
            if (error != null)
            {
                adWatchCallback(AdResult.Failed);
                return;
            }
            ad.OnAdFullScreenContentClosed += () => adWatchCallback(AdResult.Success);
            ad.Show();
        });
    }

}
