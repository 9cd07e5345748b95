// Stand-in for the ad SDK wrapper admobdemo: no ad is ever loaded here. SureLoadADvid stays false, so
// callers take their no-video path; showing a video, an interstitial or a banner only logs the request.
using UnityEngine;

public static class admobdemo
{
    public static bool IsNoNet;
    public static bool SureLoadADvid;

    public static void showInterstitial() { Debug.Log("admob: interstitial asked for, none loaded"); }
    public static void showbanner() { Debug.Log("admob: banner asked for, none loaded"); }
    public static void hidebanner() { Debug.Log("admob: hide banner"); }
    public static void showRewardVideo() { Debug.Log("admob: reward video asked for, none loaded"); }
}
