using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Does nothing when the video placement isn't ready, and no retry follows.
    /// </summary>
    public static void ShowAd()
    {
        //  Check if the ad is ready 
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }
}
