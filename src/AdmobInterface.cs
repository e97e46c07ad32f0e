/*
 * Keeps one AdMob wrapper alive across scene loads and offers banner, interstitial and
 * rewarded-video calls to the rest of the game. Start claims the static instance, initialises
 * AdMob with the banner and interstitial IDs and shows the banner; any later copy destroys its own
 * object. When AdMob has no rewarded video ready, the request falls back to Unity Ads through ADS.
 * AdMob lifecycle events arrive in onRewardedVideoEvent, which grants the revive only if a reward
 * event came before the close.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdmobInterface : MonoBehaviour
{
    public enum BannerPosition
    {
        ABSOLUTE,
        TOP_LEFT,
        TOP_CENTER,
        TOP_RIGHT,
        MIDDLE_LEFT,
        MIDDLE_CENTER,
        MIDDLE_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT,
    }
    //Instance
    public static AdmobInterface instance;
    public string bannerID;
    public BannerPosition bannerPosition;
    public string fullID;
    //Admob Component
    private admob.Admob ad;
    public string videoID; //激励视频ID 

    private Coroutine maskCoroutine;
    private GameObject loadingMask;
    private bool isFinished;
    void Start()
    {
        //确保代码挂在一个物体
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // initAdmob must run before ShowBanner, because ShowBanner uses the ad field that
            // initAdmob assigns.
            initAdmob();
            ShowBanner();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

    }
    //初始化广告
    void initAdmob()
    {
        ad = admob.Admob.Instance();
        //挂载激励视频生命周期通知函数
        ad.rewardedVideoEventHandler += onRewardedVideoEvent;
        //初始化传入bannerID和插屏ID
        ad.initAdmob(bannerID, fullID);
    }


    public void ShowInterstitialIE()
    {
        // When no interstitial is ready, this call shows nothing and only starts a load, so a
        // later call can show it.
        if (ad.isInterstitialReady())
            ad.showInterstitial();
        else
            ad.loadInterstitial();
    }

    public void ShowBanner()
    {
        // The enum is passed as its int value, so the order of the BannerPosition members matters;
        // ABSOLUTE is 0.
        ad.showBannerRelative(admob.AdSize.SmartBanner, (int)bannerPosition, 0, bannerID);
    }

    //销毁放置在某个节点下的广告
    public void RemoveBanner()
    {
        ad.removeBanner(bannerID);
    }

    //广告加载遮罩层
    public GameObject LoadingMask
    {
        get
        {
            return loadingMask;
        }
    }

    /// <summary>
    /// 展示激励视频
    /// </summary>
    public void showRewardedVideo()
    {
        if (maskCoroutine != null) StopCoroutine(maskCoroutine);
        maskCoroutine = StartCoroutine(ShowMask());
        if (ad.isRewardedVideoReady())
        {
            Debug.Log("googleRe");
            //是否可以展示激励视频，视频需在AdMob后台配置
            ad.showRewardedVideo();
        }
        else
        {
            Debug.Log("UnityADS");
            //没有可展示的激励视频，需重新加载，并改用Unity的视频
            ad.loadRewardedVideo(videoID);
            ADS.Instance.ShowRewardedAd();
        }
    }

    IEnumerator ShowMask()
    {
        yield return new WaitForSeconds(4);
    }

    //执行生命周期方法
    void onRewardedVideoEvent(string eventName, string msg)
    {
        //视频广告播放结束回调函数监听
        if (eventName.Equals(admob.AdmobEvent.onRewarded))
        {
            isFinished = true;
        }

        //视频广告关闭回调函数监听
        if (eventName.Equals(admob.AdmobEvent.onAdClosed))
        {
            if (isFinished)
            {
                GameManager.GetReWard();
            }
        }

        //视频广告开始播放回调函数监听
        if (eventName.Equals(admob.AdmobEvent.onRewardedVideoStarted))
        {
            // The flag is cleared at the start of each video, so a close with no reward event in
            // between grants nothing.
            isFinished = false;
            if (maskCoroutine != null)
                StopCoroutine(maskCoroutine);
            if (LoadingMask != null)
                LoadingMask.SetActive(false);
        }
    }
}
