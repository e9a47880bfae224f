// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), called members only. There is no
// ad network here: Show prints a line and reports the ad watched to the end, unless a test sets
// standInResult.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult standInResult = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad: Unity Ads " + placementId + " (stand-in, nothing shown): " + standInResult);
            showOptions.resultCallback?.Invoke(standInResult);
        }
    }
}
