// Stand-in for the admob plug-in, not the SDK: it opens no connection, keeps whether an interstitial is loaded, and keeps the native banners showing by name.
using System;
using System.Collections.Generic;

namespace admob
{
    public class Admob
    {
        static Admob instance;
        bool interstitialLoaded;

        // The names of the native banners showing, in the order shown.
        public readonly List<string> banners = new List<string>();

        public static Admob Instance()
        {
            return instance ?? (instance = new Admob());
        }

        public void initAdmob(string bannerId, string interstitialId)
        {
        }

        public void loadInterstitial()
        {
            interstitialLoaded = true;
        }

        public bool isInterstitialReady()
        {
            return interstitialLoaded;
        }

        public void showInterstitial()
        {
            if (interstitialLoaded) Console.WriteLine("ad: admob interstitial");
            interstitialLoaded = false;
        }

        public void showNativeBannerRelative(AdSize size, int position, int marginY, string adUnitId, string name)
        {
            banners.Remove(name);
            banners.Add(name);
        }

        public void removeNativeBanner(string name)
        {
            banners.Remove(name);
        }
    }

    public class AdSize
    {
        public int width;
        public int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1;
        public const int TOP_RIGHT = 3;
    }
}
