/*
 * Keeps one Technical object alive across scene loads, shows a splash screen at startup and runs
 * timed colour fades on UI graphics. Start activates the splash and fades each child image in,
 * holds it, then fades it out; the end callback hides the splash and shows an interstitial ad.
 * Fades run as coroutines on the singleton, so Awake must set Instance before ChangeColor is
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Technical : MonoBehaviour
{
    public static Technical Instance { get; private set; }
    public GameObject SplashScreen;
    public float splashAppearingTime;
    public float splashShowingTime;

    private void Awake()
    {
        // The first instance claims the singleton; any later copy is logged and its whole
        // GameObject is destroyed.
        if (!Instance) Instance = this;
        else SingletonCloneCreated(this);

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        ShowSplashScreen();
    }

    void ShowSplashScreen()
    {
        SplashScreen.SetActive(true);
        foreach (var image in SplashScreen.GetComponentsInChildren<Image>())
        {
            // GetComponentsInChildren also returns the splash root's own Image, so it is skipped
            // and only the child images fade.
            if(image == SplashScreen.GetComponent<Image>()) continue;
            ChangeColor(component: image, colorStart: new Color(1, 1, 1, 0), colorFinish: new Color(1, 1, 1, 1),
                        time: splashAppearingTime, isReturnColor: true,
                        pause: splashShowingTime, eventEnd: ()=>
                        {
                            // Every logo ends its fade: only the first to end hides the splash.
                            if (!SplashScreen.activeSelf) return;
                            SplashScreen.SetActive(false);
                            AdsManager.ShowInterstitial();
                        });
        }
    }
    
    public delegate void AnimationEndEvent();
    public static void ChangeColor<T>(T component, Color colorStart, Color colorFinish, float time = 1, bool isReturnColor = false, float pause = 0, AnimationEndEvent eventEnd = null) where T: Graphic
    {
        Instance.StartCoroutine(SmoothColor(component, colorStart, colorFinish, time, isReturnColor, pause, eventEnd));
    }
    
    private static IEnumerator SmoothColor<T>(T component, Color colorStart, Color colorFinish, float time, bool isReturnColor = false, float pause = 0, AnimationEndEvent eventEnd = null)where T: Graphic
    {
        float progress = 0;
        float secs = 0f;
        // Each frame adds deltaTime/time to progress: with time 2 at 60 fps it grows by about
        // 0.0083 and reaches 1 after about 120 frames. Lerp clamps progress at 1. If the component
        // is destroyed, the coroutine stops without calling eventEnd.
        while (secs <= time)
        {
            if (component)
            {
                secs += Time.deltaTime;
                progress += Time.deltaTime / time;
                component.color = Color.Lerp(colorStart, colorFinish, progress);
                yield return null;
            }
            else yield break;
        }

        if (isReturnColor)
        {
            // The hold is counted down in frame time before the reverse fade starts.
            while (pause > 0)
            {
                pause -= Time.deltaTime;
                yield return null;
            }

            progress = 0;
            secs = 0;
            while (secs <= time)
            {
                if (component)
                {
                    secs += Time.deltaTime;
                    progress += Time.deltaTime / time;
                    component.color = Color.Lerp(colorFinish, colorStart, progress);
                    yield return null;
                }
                else yield break;
            }
        }

        if (eventEnd != null) eventEnd();
    }
    
    public static void SingletonCloneCreated(MonoBehaviour singletonSecond)
    {
        Debug.LogError("Instansing of the second singleton: " + singletonSecond.name);
        Destroy(singletonSecond.gameObject);
    }
}
