/*
 * Wraps Google Mobile Ads for the game: on Start it builds and loads a top banner, an interstitial
 * and rewarded videos, then shows the banner. Static methods let other code show or hide ads
 * through the single scene object held in Instance. The interstitial is shown by a coroutine that
 * waits for loading and then requests the next one, and rewarded videos are reloaded after each
 * show attempt. Rewards call into InitScript to add one life or one gem.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections;

public class AdsManager : MonoBehaviour

{


    private static BannerView bannerAdTop;
    private static BannerView bannerAdBottom;
    private static InterstitialAd interstitialAd;
    //RewardBasedVideoAd - Video na podarunek
    private static RewardBasedVideoAd rewardVideoLife;
    private static RewardBasedVideoAd rewardVideoCoins;

    public string bannerId;
    public string interstitialId;
    public string rewardedId;


    public static AdsManager Instance { get; private set; }

    private void Awake()
    {
        // Keeps the first instance as the singleton; any later copy is handed to
        // Technical.SingletonCloneCreated.
        if (!Instance)
            Instance = this;
        else
            Technical.SingletonCloneCreated(this);
    }

    /// <summary>
    /// Unity runs Start after Awake, so Instance is already set when the loads begin.
    /// </summary>
    void Start()
    {
        //Banner
        InitializeBannerAd();

        //Interstitial
        InterstitialAdInit();

        //Rewarded
        InitializeRewarded();



        ShowBannerTop();
    }

    void InitializeRewarded()
    {
        rewardVideoLife = RewardBasedVideoAd.Instance;

        // Once subscribed, this handler runs each time the video reports a reward.
        rewardVideoLife.OnAdRewarded += FreeLifeRewarded;

        AdRequest requestLife = new AdRequest.Builder().Build();
        rewardVideoLife.LoadAd(requestLife, rewardedId);

        rewardVideoCoins = RewardBasedVideoAd.Instance;

        rewardVideoCoins.OnAdRewarded += FreeCoinsRewarded;

        AdRequest requestCoins = new AdRequest.Builder().Build();
        rewardVideoCoins.LoadAd(requestCoins, rewardedId);

    }



    void InitializeBannerAd()
    {
        AdRequest request = new AdRequest.Builder().Build();

        bannerAdTop = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Top);
        bannerAdTop.LoadAd(request);
        Debug.Log(13);
    }

    void InterstitialAdInit()
    {
        AdRequest request = new AdRequest.Builder().Build();

        interstitialAd = new InterstitialAd(interstitialId);
        interstitialAd.LoadAd(request);

    }

    //BANNER
    public static void ShowBannerBottom()
    {
        if (bannerAdTop != null)
        {
            bannerAdTop.Show();

        }
    }

    public static void ShowBannerTop()
    {
        if (bannerAdTop != null)
        {
            bannerAdTop.Show();
        }
    }

    public static void HideBanners()
    {
        if (bannerAdTop != null)
        {
            bannerAdTop.Hide();
        }
    }


    //INTERSTISIAL
    public static void ShowInterstitial()
    {
        // Static callers have no MonoBehaviour to host a coroutine, so it runs on Instance, which
        // must be set or this call throws.
        Instance.StartCoroutine(Instance.PreparingShowing());
    }

    IEnumerator PreparingShowing()
    {
        // Checks once per frame until the ad is loaded; if loading never succeeds, the coroutine
        // keeps waiting.
        while(!interstitialAd.IsLoaded())
        {
            yield return null;
        }

        interstitialAd.Show();

        // Requests a new interstitial right after showing, so the next ShowInterstitial call has
        // an ad loading.
        Instance.InterstitialAdInit();

    }



    //REWARDED
    //+1 LIFE
    public static void ShowRewardedAdLife()
    {
        if (rewardVideoLife != null && rewardVideoLife.IsLoaded())
        {
            rewardVideoLife.Show();
        }

        // Requests the next video whether or not one was shown, so a later call may find one
        // ready.
        AdRequest request = new AdRequest.Builder().Build();
        rewardVideoLife.LoadAd(request, Instance.rewardedId);
    }

    public static void ShowRewardedAdCoins()
    {
        if (rewardVideoCoins != null && rewardVideoCoins.IsLoaded())
        {
            rewardVideoCoins.Show();
        }

        AdRequest request = new AdRequest.Builder().Build();
        rewardVideoCoins.LoadAd(request, Instance.rewardedId);
    }


    public void FreeLifeRewarded(object sender, Reward args)
    {
        // Grants one life per reward, reached through InitScript's singleton.
        InitScriptName.InitScript.Instance.AddLife(1);
    }

    public void FreeCoinsRewarded(object sender, Reward args)
    {
        InitScriptName.InitScript.Instance.AddGems(1);
    }
}
