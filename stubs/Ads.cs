// Stand-ins for the ad services, which are not rebuilt here and reach no network: AdMob's interstitial
// and Unity Ads' rewarded video. They print what a device would show.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine("(interstitial " + adUnitId + " requested)");
        }

        public bool IsLoaded() => loaded;
        public void Show() => Console.WriteLine("(interstitial " + adUnitId + " shows)");
        public void Destroy() => loaded = false;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// How every rewarded video ends; only tests set it.
        /// </summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        /// <summary>
        /// Whether the placement has a video once initialized; only tests set it.
        /// </summary>
        public static bool ready = true;
        public static bool IsReady(string placementId) => isInitialized && ready;

        /// <summary>
        /// The video plays through the current frame; its result arrives in the next one.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("(rewarded video " + placementId + " shows)");
            Engine.nextFrame.Add(() => options.resultCallback(result));
        }
    }
}
