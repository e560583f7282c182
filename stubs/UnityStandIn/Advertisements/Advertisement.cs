// Stand-in for the Unity Ads rewarded-video service (no ad network here): the ad is shown and finishes,
// then its result goes to the caller's callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[Ads] " + placementId + " shown and finished");
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
