// Stand-in for the Unity Ads SDK, not the SDK: it opens no connection; after Initialize one video is ready, and showing it uses it up.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;

        public static void Initialize(string gameId)
        {
            ready = true;
        }

        public static bool IsReady()
        {
            return ready;
        }

        public static void Show()
        {
            if (ready) Console.WriteLine("ad: Unity Ads video");
            ready = false;
        }
    }
}
