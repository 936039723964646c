// Stand-in for the StartApp SDK, not the SDK: it opens no connection; loadAd makes one ad ready after init, showAd uses it up, and a splash always shows.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool started;
        static bool loaded;

        public static void init()
        {
            started = true;
        }

        public static void loadAd()
        {
            loaded = started;
        }

        public static void showSplash()
        {
            Console.WriteLine("ad: StartApp splash");
        }

        public static void showAd()
        {
            if (loaded) Console.WriteLine("ad: StartApp interstitial");
            loaded = false;
        }
    }
}
