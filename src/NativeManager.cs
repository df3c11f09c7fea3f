/*
 * Shows a native rating prompt and, when "Rate now" is chosen, opens the iPhone store link, or the
 * Android one on any other platform. The static callback reads the links through Instance, so
 * Awake must have run first.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using EasyMobile;


public class NativeManager : MonoBehaviour
{
    #region Variable
    public static NativeManager Instance { get; private set; }

    public string linkOnGameAndroid;
    public string linkOnGameIos;

    #endregion
    
    #region Unity callback

    void Awake()
    {
        // The first instance to wake becomes Instance; later ones are passed to
        // Technical.SingletonCloneCreated.
        if (!Instance)
            Instance = this;
        else
            Technical.SingletonCloneCreated(this);
    }

    #endregion


    #region Public Method

    public static void AskToRate()
    {
        MobileNativeAlert alert = MobileNativeUI.ShowTwoButtonAlert("Rate the game", "Hello! I hope you really like our game! Could you rate us?", "Rate now", "Later");
        if (alert != null)
            alert.OnComplete += OpenGameLink;
    }

    static void OpenGameLink(int idButton)
    {
        switch (idButton)
        {
            // Index 0 is "Rate now"; 1 is "Later" and does nothing.
            case 0:
                Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? Instance.linkOnGameIos : Instance.linkOnGameAndroid);
                break;
            case 1:
               
                break;
        }
    }

    #endregion
}
