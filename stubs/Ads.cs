// Stand-ins for the ad services the scripts call: Unity Ads (UnityEngine.Advertisements), StartApp and
// AdMob (admob). No ad network is reached: an ad is loaded by a flag, a show uses it up and prints
// what it shows.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;
        // Set by a test or the host's "set": how the viewer ends the next video.
        public static ShowResult nextResult = ShowResult.Finished;
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            ready = true;
        }

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ready = false;
            Console.WriteLine("Unity Ads: video " + placementId + " " + nextResult);
            showOptions?.resultCallback?.Invoke(nextResult);
        }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static bool adLoaded { get; private set; }
        public static int adsShown { get; private set; }

        public static void init() { }
        public static void loadAd() { adLoaded = true; }

        public static void showAd()
        {
            if (adLoaded)
            {
                adLoaded = false;
                adsShown++;
                Console.WriteLine("StartApp: interstitial shown");
            }
        }
    }
}

namespace admob
{
    public class AdSize
    {
        public AdSize(int width, int height) { }
    }

    public static class AdPosition
    {
        public const int TOP_LEFT = 0, TOP_RIGHT = 1, BOTTOM_CENTER = 2;
    }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        public readonly HashSet<string> banners = new HashSet<string>();

        public static Admob Instance() => instance;

        public void showNativeBannerRelative(AdSize size, int position, int marginY, string unitId, string name)
        {
            banners.Add(name);
            Console.WriteLine("AdMob: banner " + name + " up");
        }

        public void removeNativeBanner(string name) { removeBanner(name); }

        public void removeBanner(string name)
        {
            if (banners.Remove(name))
            {
                Console.WriteLine("AdMob: banner " + name + " down");
            }
        }

        public void showInterstitial() { Console.WriteLine("AdMob: interstitial shown"); }
    }
}
