/*
 * Tests that build the example scene afresh for each test, step it with Engine.PlayFrames and
 * check the text the stubs print, along with the player's counts. The constructor sends console
 * output and errors into one StringWriter, resets the shared rewarded video and then builds the
 * scene. Dispose destroys the four singletons' objects so that the next scene's scripts can take
 * over Instance. TakeOutput reads and empties the writer, so an assertion sees only what the
 * latest steps printed.
 */
using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using InitScriptName;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The scripts keep static singletons: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    private readonly GameObject splashScreen;

    public JobTests()
    {
        Console.SetOut(output);
        Console.SetError(output);
        // The shared video outlives each scene: clear what earlier ones left.
        typeof(RewardBasedVideoAd).GetField("OnAdRewarded", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(RewardBasedVideoAd.Instance, null);
        // A null id unloads the video, so no test starts with an ad already loaded.
        RewardBasedVideoAd.Instance.LoadAd(null, null);
        splashScreen = Program.BuildScene().GetComponent<Technical>().SplashScreen;
    }

    public void Dispose()
    {
        foreach (MonoBehaviour instance in new MonoBehaviour[] { Technical.Instance, AdsManager.Instance, NativeManager.Instance, InitScript.Instance })
            Object.Destroy(instance.gameObject);
    }

    private static void Play(int frames) => Engine.PlayFrames(frames, Program.FrameTime);

    private string TakeOutput()
    {
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    [Fact]
    public void SplashFadesTheLogosInAndOutThenShowsOneInterstitial()
    {
        // Index 1 is the Logo: the splash's own Image comes first, then its children's in order,
        // so the second logo added next is index 2.
        Image root = splashScreen.GetComponent<Image>(), logo = splashScreen.GetComponentsInChildren<Image>()[1];
        new GameObject("Second logo", splashScreen).AddComponent<Image>();
        Play(1);
        Assert.True(splashScreen.activeSelf);
        // After one 0.02 s frame the logo's fade must have started but only just.
        Assert.InRange(logo.color.a, 0.01f, 0.1f);
        Play(40);
        Assert.Equal(1f, logo.color.a);
        Assert.DoesNotContain("Interstitial", output.ToString());
        // By now 111 frames, or 2.22 s, have run, so the splash must be hidden again, with the
        // logo transparent and the root Image still opaque.
        Play(70);
        Assert.Equal((false, 0f, 1f), (splashScreen.activeSelf, logo.color.a, root.color.a));
        // Splitting on the message gives one more piece than it has occurrences, so subtracting 1
        // yields the count.
        Assert.Equal(1, output.ToString().Split("Interstitial interstitial-unit shown").Length - 1);
    }

    [Fact]
    public void ChangeColorGoesAndReturnsThenEndsUnlessTheGraphicIsDestroyed()
    {
        Image image = new GameObject("Button").AddComponent<Image>();
        Image destroyed = new GameObject("Gone").AddComponent<Image>();
        bool ended = false, destroyedEnded = false;
        Technical.ChangeColor(image, new Color(0, 0, 0, 1), new Color(1, 1, 1, 1), 0.1f, true, 0.1f, () => ended = true);
        Technical.ChangeColor(destroyed, new Color(0, 0, 0, 1), new Color(1, 1, 1, 1), 0.1f, eventEnd: () => destroyedEnded = true);
        Play(2);
        Object.Destroy(destroyed.gameObject);
        Play(5);
        Assert.Equal(1f, image.color.r, 3);
        Assert.False(ended);
        Play(20);
        Assert.Equal(0f, image.color.r, 3);
        Assert.Equal((true, false), (ended, destroyedEnded));
    }

    [Fact]
    public void SingletonKeepsTheFirstInstanceDestroysCloneAndLetsADestroyedOneBeReplaced()
    {
        AssertSingleton(() => Technical.Instance);
        AssertSingleton(() => AdsManager.Instance);
        AssertSingleton(() => NativeManager.Instance);
        AssertSingleton(() => InitScript.Instance);
    }

    private void AssertSingleton<T>(Func<T> instance) where T : MonoBehaviour, new()
    {
        T first = instance();
        GameObject clone = new GameObject("Clone of " + typeof(T).Name);
        // AddComponent runs Awake at once, so the clone has already been refused before the next
        // line.
        clone.AddComponent<T>();
        Assert.Same(first, instance());
        Assert.False(clone);
        Assert.Contains("Error: Instansing of the second singleton: Clone of " + typeof(T).Name, output.ToString());
        // Destroys only the component, which is enough for the implicit bool check to treat the
        // instance as gone.
        Object.Destroy(first);
        Assert.Same(new GameObject("Replacement").AddComponent<T>(), instance());
    }

    [Fact]
    public void StartShowsTheTopBannerAndLoadsTheOtherAds()
    {
        // One frame is needed for Start; the constructor only ran Awake.
        Play(1);
        Assert.Contains("Banner banner-unit shown at the Top", TakeOutput());
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
    }

    [Fact]
    public void BannerButtonsShowAndHideTheBanner()
    {
        Play(1);
        TakeOutput();
        AdsManager.ShowBannerBottom();
        AdsManager.HideBanners();
        Assert.Equal("Banner banner-unit shown at the Top\nBanner banner-unit hidden\n", TakeOutput());
    }

    [Fact]
    public void InterstitialIsShownOnceAndReloadedButNeverShownIfItDoesNotLoad()
    {
        Play(1);
        AdsManager.ShowInterstitial();
        AdsManager.ShowInterstitial();
        // Three shows are expected from four calls: the ad loaded with the old id still shows once
        // after the id is emptied, and any later load with an empty id never succeeds in the stub.
        AdsManager.Instance.interstitialId = "";
        AdsManager.ShowInterstitial();
        AdsManager.ShowInterstitial();
        Play(10);
        Assert.Equal(3, TakeOutput().Split("Interstitial interstitial-unit shown").Length - 1);
    }

    [Theory]
    [InlineData(nameof(AdsManager.ShowRewardedAdLife))]
    [InlineData(nameof(AdsManager.ShowRewardedAdCoins))]
    public void RewardedVideoGivesALifeAndAGemAndIsLoadedAgain(string button)
    {
        Play(1);
        typeof(AdsManager).GetMethod(button).Invoke(null, null);
        Assert.Contains("Rewarded video rewarded-unit shown", output.ToString());
        Assert.Equal((1, 1, true), (InitScript.Instance.Lives, InitScript.Instance.Gems, RewardBasedVideoAd.Instance.IsLoaded()));
    }

    [Fact]
    public void RewardedVideoThatIsNotLoadedIsNotShownButLoadedAgain()
    {
        // With an empty id during the first frame, the load that Start makes fails; restoring the
        // id lets the later reload succeed.
        AdsManager.Instance.rewardedId = "";
        Play(1);
        AdsManager.Instance.rewardedId = "rewarded-unit";
        AdsManager.ShowRewardedAdLife();
        Assert.DoesNotContain("Rewarded video", output.ToString());
        Assert.Equal((0, true), (InitScript.Instance.Lives, RewardBasedVideoAd.Instance.IsLoaded()));
    }

    [Theory]
    [InlineData("0", RuntimePlatform.LinuxPlayer, "Opened URL: market://details?id=com.example.game\n")]
    [InlineData("0", RuntimePlatform.IPhonePlayer, "Opened URL: https://apps.apple.com/app/id0000000000\n")]
    [InlineData("1", RuntimePlatform.LinuxPlayer, "")]
    public void RateNowOpensThePlatformsStoreAndLaterNothing(string tap, RuntimePlatform platform, string opened)
    {
        Application.platform = platform;
        // The stub alert reads its tap from Console.In one frame after it is shown, so the answer
        // is queued here and the second Play(1) delivers it.
        Console.SetIn(new StringReader(tap));
        Play(1);
        TakeOutput();
        NativeManager.AskToRate();
        Assert.Matches("^Alert \"Rate the game\": .* \\[0] Rate now \\[1] Later\n$", TakeOutput());
        Play(1);
        Assert.Equal(opened, TakeOutput());
    }

    [Fact]
    public void AddLifeAndAddGemsAddToThePlayersCounts()
    {
        // Each new scene's InitScript starts at zero, so the totals equal the amounts added.
        InitScript.Instance.AddLife(2);
        InitScript.Instance.AddGems(3);
        Assert.Equal((2, 3), (InitScript.Instance.Lives, InitScript.Instance.Gems));
    }
}
