// Stand-in for the ad service (UnityEngine.Advertisements): no ads are fetched or shown. The host
// says whether an ad is loaded and how the next video ends; Show prints its placement and hands
// that result to the callback on the next frame, as a real video ends after Show returns.
using System;
using UnityStandIn;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => Engine.AdReady;

        public static void Show() => Show("default");

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print("Advertisement.Show: " + placementId);
            var result = Engine.AdResult;
            if (options?.resultCallback != null) Engine.NextFrame(() => options.resultCallback(result));
        }
    }
}
