// Plain stand-ins of the ad plug-ins (AppLovin, Chartboost, the AdMob wrapper and the Google
// Mobile Ads types; not the plug-ins): no network and no ad on screen. No ad is ready unless a
// test's own call makes one ready; showing a ready ad records it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppLovin
{
    static string listener;
    static bool interstitialReady;
    static bool videoReady;
    static readonly Queue<string> pending = new Queue<string>();
    static Reporter reporter;

    // What the game asked for and what it showed, in order.
    public static readonly List<string> Requests = new List<string>();
    public static readonly List<string> Shown = new List<string>();

    static AppLovin()
    {
        UnityHost.Resetting += () =>
        {
            listener = null;
            interstitialReady = videoReady = false;
            pending.Clear();
            Requests.Clear();
            Shown.Clear();
        };
    }

    // Test controls: an ad has loaded.
    public static void MakeInterstitialReady() { interstitialReady = true; }
    public static void MakeVideoReady() { videoReady = true; }

    public static void InitializeSdk() { Requests.Add("InitializeSdk"); }
    public static void SetVerboseLoggingOn(string verboseLogging) { }
    public static void SetUnityAdListener(string gameObjectToNotify) { listener = gameObjectToNotify; }
    public static void SetRewardedVideoUsername(string username) { }
    public static void PreloadInterstitial() { Requests.Add("PreloadInterstitial"); }
    public static void LoadRewardedInterstitial() { Requests.Add("LoadRewardedInterstitial"); }
    public static bool HasPreloadedInterstitial() { return interstitialReady; }
    public static bool IsIncentInterstitialReady() { return videoReady; }

    public static void ShowInterstitial()
    {
        if (!interstitialReady)
            return;
        interstitialReady = false;
        Shown.Add("interstitial");
        Report("DISPLAYED");
        Report("HIDDEN");
    }

    public static void ShowRewardedInterstitial()
    {
        if (!videoReady)
            return;
        videoReady = false;
        Shown.Add("rewarded");
        Report("VIDEOBEGAN");
        Report("VIDEOSTOPPED");
    }

    // Events go to the listener object by name, as the plug-in reports them: on a later frame,
    // not inside the call that showed the ad.
    static void Report(string ev)
    {
        if (reporter == null)
        {
            GameObject go = new GameObject("[AppLovin]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            reporter = go.AddComponent<Reporter>();
        }
        pending.Enqueue(ev);
    }

    class Reporter : MonoBehaviour
    {
        void Update()
        {
            while (pending.Count > 0)
            {
                string ev = pending.Dequeue();
                GameObject go = listener == null ? null : GameObject.Find(listener);
                if (go != null)
                    go.SendMessage("onAppLovinEventReceived", ev);
            }
        }
    }
}

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        readonly string location;

        CBLocation(string location) { this.location = location; }

        public static readonly CBLocation GameStart = new CBLocation("Game Start");

        public override string ToString() { return location; }
    }

    public class Chartboost : MonoBehaviour
    {
        static readonly HashSet<CBLocation> ready = new HashSet<CBLocation>();

        public static readonly List<string> Requests = new List<string>();
        public static readonly List<string> Shown = new List<string>();

        static Chartboost()
        {
            UnityHost.Resetting += () =>
            {
                ready.Clear();
                Requests.Clear();
                Shown.Clear();
            };
        }

        // Test control: an interstitial has loaded for this place.
        public static void MakeReady(CBLocation location) { ready.Add(location); }

        public static void cacheInterstitial(CBLocation location) { Requests.Add(location.ToString()); }

        public static bool hasInterstitial(CBLocation location) { return ready.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (ready.Remove(location))
                Shown.Add(location.ToString());
        }
    }
}

// The AdMob wrapper; scenes hold it on the object "AdmobInterstialLoader".
public class AdmobIntersitialLoader : MonoBehaviour
{
    static bool interstitialReady;

    public static bool BannerShown { get; private set; }
    public static int InterstitialsShown { get; private set; }

    static AdmobIntersitialLoader()
    {
        UnityHost.Resetting += () =>
        {
            interstitialReady = BannerShown = false;
            InterstitialsShown = 0;
        };
    }

    // Test control: an interstitial has loaded.
    public static void MakeInterstitialReady() { interstitialReady = true; }

    public static void IsBannerShowing(bool show) { BannerShown = show; }

    public void ShowInterstitial()
    {
        if (!interstitialReady)
            return;
        interstitialReady = false;
        InterstitialsShown++;
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
