// Stand-in for the ad service (UnityEngine.Advertisements): no ad network here; the "video" placement is always
// ready and showing it prints that the ad played.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => placementId == "video";
        public static void Show(string placementId) => Console.WriteLine("Ad played: " + placementId);
    }
}
