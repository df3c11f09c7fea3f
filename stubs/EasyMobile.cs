// Stand-in for the Easy Mobile native alert: a tap is a button index read on the next frame.
using System;
using System.Collections;
using UnityEngine;

namespace EasyMobile;

public class MobileNativeAlert
{
    public event Action<int> OnComplete;

    internal IEnumerator WaitForTap()
    {
        yield return null;
        if (int.TryParse(Console.In.ReadLine(), out int button)) OnComplete?.Invoke(button);
    }
}

public static class MobileNativeUI
{
    public static MobileNativeAlert ShowTwoButtonAlert(string title, string message, string button1, string button2)
    {
        Console.WriteLine($"Alert \"{title}\": {message} [0] {button1} [1] {button2}");
        MobileNativeAlert alert = new MobileNativeAlert();
        Engine.Run(null, alert.WaitForTap());
        return alert;
    }
}
