// Stand-in for the ad SDK wrapper admobdemo: no ad is ever loaded here. SureLoadADvid stays false, so
// callers take their no-video path; showing a video, an interstitial or a banner does nothing.
public static class admobdemo
{
    public static bool IsNoNet;
    public static bool SureLoadADvid;

    public static void showInterstitial() { }
    public static void showbanner() { }
    public static void hidebanner() { }
    public static void showRewardVideo() { }
}
