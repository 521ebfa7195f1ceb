// Stand-in for the ad SDK: a plain stand-in that shows nothing. The rewarded-video callback interface is the
// SDK's; the SDK calls incentivizeUsers when a video has been watched.
using UnityEngine;

namespace GssAdSdk
{
    public static class TenlogixAds
    {
        public static void logScreen(string screenName) { }
        public static void destroyBanners() { }
        public static void getBanner(string screenName, int position, bool show) { }
    }

    public interface IuserInIcentivizedCallback
    {
        void incentivizeUsers();
    }
}

public static class AlternateAdCall
{
    public static void CallInterstitialAd(string placement) { }
}
