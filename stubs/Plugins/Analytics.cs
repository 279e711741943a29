// Plain stand-in of the Firebase Analytics and Flurry plug-ins (not the plug-ins): nothing is sent
// anywhere; each event name is recorded in order and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        static FirebaseAnalytics() { UnityHost.Resetting += Events.Clear; }

        public static void LogEvent(string name)
        {
            Events.Add(name);
            Debug.Log("Firebase event: " + name);
        }
    }
}

public class FlurryAnalyticsManager
{
    static readonly FlurryAnalyticsManager instance = new FlurryAnalyticsManager();

    public readonly List<string> Screens = new List<string>();

    FlurryAnalyticsManager() { UnityHost.Resetting += Screens.Clear; }

    public static FlurryAnalyticsManager getInstance() { return instance; }

    public void SendScreeninfo(string screenName)
    {
        Screens.Add(screenName);
        Debug.Log("Flurry screen: " + screenName);
    }
}
