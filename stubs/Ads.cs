// Plain stand-ins for the Unity Ads SDK and the AdMob plugin: ad services are not rebuilt. They
// keep what is loaded and shown, print it, and answer as a viewer who watches to the end.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// Always true in this stub, whatever the placement; Unity Ads answers false until an ad
        /// for the placement has loaded.
        /// </summary>
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            // Calls resultCallback at once with Finished; Unity Ads first shows the ad and can
            // also report Failed or Skipped.
            Console.WriteLine("Unity Ads: " + placementId + " watched to the end");
            options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public enum AdSize
    {
        SmartBanner,
    }

    public static class AdmobEvent
    {
        public const string onRewardedVideoStarted = "onRewardedVideoStarted";
        public const string onRewarded = "onRewarded";
        public const string onAdClosed = "onAdClosed";
    }

    public class Admob
    {
        static Admob instance;
        readonly HashSet<string> banners = new HashSet<string>();
        bool interstitialReady, rewardedVideoReady;

        public event AdmobEventHandler rewardedVideoEventHandler;

        public static Admob Instance()
        {
            return instance ?? (instance = new Admob());
        }

        public void initAdmob(string bannerID, string fullID)
        {
            Console.WriteLine("AdMob: ready for banner " + bannerID + " and interstitial " + fullID);
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            banners.Add(instanceName);
            Console.WriteLine("AdMob: banner " + instanceName + " shown at position " + position);
        }

        public void removeBanner(string instanceName)
        {
            Console.WriteLine(banners.Remove(instanceName) ? "AdMob: banner " + instanceName + " removed" : "AdMob: no banner " + instanceName);
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void loadInterstitial()
        {
            interstitialReady = true;
            Console.WriteLine("AdMob: interstitial loaded");
        }

        public void showInterstitial()
        {
            interstitialReady = false;
            Console.WriteLine("AdMob: interstitial shown");
        }

        public bool isRewardedVideoReady()
        {
            return rewardedVideoReady;
        }

        public void loadRewardedVideo(string id)
        {
            rewardedVideoReady = true;
            Console.WriteLine("AdMob: rewarded video " + id + " loaded");
        }

        public void showRewardedVideo()
        {
            rewardedVideoReady = false;
            Console.WriteLine("AdMob: rewarded video watched to the end");
            foreach (string eventName in new[] { AdmobEvent.onRewardedVideoStarted, AdmobEvent.onRewarded, AdmobEvent.onAdClosed })
                rewardedVideoEventHandler?.Invoke(eventName, "");
        }
    }
}
