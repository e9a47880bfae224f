using System;
using UnityEngine;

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
    /// The callback is stored for later. Only an unknown ad type fails at once; for UnityAds and
    /// Admob nothing here calls it back.
    /// </summary>
    public void RequestAd(Action<AdResult> callback)
    {
        adWatchCallback = callback;
        var adType = GameManager.Instance.gameConfigs.adType;
        switch (adType)
        {
            case (AdType.UnityAds):
                break;
            case (AdType.Admob):
                break;
            default:
                adWatchCallback(AdResult.Failed);
                break;
        }
    }

    public void ShowRewardedAd()
    {
    }

}
