// Stand-in for the Chartboost ad plug-in for Android: no ad network is reached. It keeps whether it
// was started and which interstitials were cached, and logs each interstitial that it would show.
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid
{
    static bool initialized;
    static readonly HashSet<string> cached = new HashSet<string>();

    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
    {
        initialized = true;
    }

    public static void cacheInterstitial(string location)
    {
        if (initialized)
        {
            cached.Add(location);
        }
    }

    public static void showInterstitial(string location)
    {
        Debug.Log(cached.Contains(location) ? "Chartboost: interstitial shown at " + location : "Chartboost: no interstitial cached at " + location);
    }
}
