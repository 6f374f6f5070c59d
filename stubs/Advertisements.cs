// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready, and showing one only prints that it
// was shown. No ad network is reached.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show()
        {
            Console.WriteLine("Ad shown");
        }
    }
}
