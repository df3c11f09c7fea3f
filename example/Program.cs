// The start: does the engine's part, then presses each button named on the command line.
using System;
using InitScriptName;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds per simulated frame, shared with the tests; 0.02 s means 50 frames per simulated
    /// second.
    /// </summary>
    public const float FrameTime = 0.02f;

    // The scene, with the Inspector's values; returns the managers' object.
    public static GameObject BuildScene()
    {
        GameObject splashScreen = new GameObject("SplashScreen");
        splashScreen.AddComponent<Image>();
        new GameObject("Logo", splashScreen).AddComponent<Image>();
        splashScreen.SetActive(false);

        GameObject managers = new GameObject("Managers");
        Technical technical = managers.AddComponent<Technical>();
        technical.SplashScreen = splashScreen;
        technical.splashAppearingTime = 0.5f;
        technical.splashShowingTime = 1f;
        AdsManager ads = managers.AddComponent<AdsManager>();
        ads.bannerId = "banner-unit";
        ads.interstitialId = "interstitial-unit";
        ads.rewardedId = "rewarded-unit";
        NativeManager native = managers.AddComponent<NativeManager>();
        native.linkOnGameAndroid = "market://details?id=com.example.game";
        native.linkOnGameIos = "https://apps.apple.com/app/id0000000000";
        managers.AddComponent<InitScript>();
        return managers;
    }

    public static void Main(string[] args)
    {
        GameObject splashScreen = BuildScene().GetComponent<Technical>().SplashScreen;
        // A do-while because the splash is still inactive before the first frame runs Start; the
        // loop stops after the first frame that ends with the splash inactive.
        do Engine.PlayFrames(1, FrameTime);
        while (splashScreen.activeSelf);

        foreach (string button in args)
        {
            (typeof(AdsManager).GetMethod(button) ?? typeof(NativeManager).GetMethod(button)).Invoke(null, null);
            // Three frames let coroutines run and a shown alert read its tap before the next
            // button.
            Engine.PlayFrames(3, FrameTime);
        }

        Console.WriteLine($"Lives: {InitScript.Instance.Lives}, gems: {InitScript.Instance.Gems}");
    }
}
