/*
 * Asset that holds store app ids and ad settings, grouped in the inspector by the header
 * attributes.
 */
using UnityEngine;

public class GameConfigs : ScriptableObject
{
    [Header("App Id in Google Play and App Store")]
    public string iOSAppId;
    public string androidAppId;

    [Space]
    [Header("Ad Settings")]
    public AdsManager.AdType adType;
    public string admobAndroidInterstitialAdUnityId;
    public string admobIOSInterstitialAdUnityId;
}
