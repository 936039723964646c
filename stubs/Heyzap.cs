// Stand-in for the Heyzap SDK, not the SDK: it opens no connection; a fetched tag has one interstitial ready until it is shown.
using System;
using System.Collections.Generic;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int flags)
    {
    }
}

public static class HZInterstitialAd
{
    static readonly HashSet<string> fetched = new HashSet<string>();

    public static void fetch(string tag)
    {
        fetched.Add(tag);
    }

    public static bool isAvailable(string tag)
    {
        return fetched.Contains(tag);
    }

    public static void show(string tag)
    {
        if (fetched.Remove(tag)) Console.WriteLine("ad: Heyzap interstitial");
    }
}
