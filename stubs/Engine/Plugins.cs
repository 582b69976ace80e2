// Stand-in for the Prime31 Etcetera alert plug-in and the maker's AdManager: the alert's answer comes from the host; ads only print.
using System;

public static class EtceteraAndroidManager
{
    public static event Action<string> alertButtonClickedEvent;

    /// <summary>Host call: the device alert was answered with this button's label.</summary>
    public static void AlertButtonClicked(string label) { alertButtonClickedEvent?.Invoke(label); }
}

/// <summary>Ads and the device alert are not rebuilt: each call prints what it would show.</summary>
public static class AdManager
{
    public static bool Esc;

    public static void LoadGame() { Console.WriteLine("Ad: load game"); }

    public static void Banner(bool show) { Console.WriteLine("Ad: banner " + (show ? "shown" : "hidden")); }

    public static void FreeGame() { Console.WriteLine("Ad: free game"); }

    public static void GameOver() { Console.WriteLine("Ad: game over"); }

    public static void BuyConsume(string title, string message, string[] buttons, string item)
    {
        Console.WriteLine("Alert: " + title + " - " + message + " [" + string.Join("/", buttons) + "]");
    }
}
