// Stands in for the Android services plugin's billing, AdMob ads, native dialogs, share sheet and
// Firebase analytics. No store, ad network or device is reached: each call prints one line saying
// what it was asked, and a purchase is never paid.
using System;
using UnityEngine;

namespace SA.Common.Pattern { }
namespace SA.Android.App { }
namespace SA.Android.Sharing { }
namespace SA.Android.Utilities.JSON { }

public static class GPaymnetManagerExample
{
    public static void init() => Console.WriteLine("Billing: connected to the store");
}

public class AndroidInAppPurchaseManager
{
    public static AndroidInAppPurchaseManager Instance { get; } = new AndroidInAppPurchaseManager();

    /// <summary>Answers unpaid: nothing is bought and nothing is saved.</summary>
    public void Purchase(string SKU) => Console.WriteLine("Billing: purchase of " + SKU + " not completed: unpaid");
}

public class AndroidAdMobController
{
    public static AndroidAdMobController Instance { get; } = new AndroidAdMobController();

    public void LoadRewardedVideo() => Console.WriteLine("AdMob: rewarded video loaded");
    public void ShowRewardedVideo() => Console.WriteLine("AdMob: rewarded video shown");
}

public class AndroidAdMobBannerInterstitial
{
    public static AndroidAdMobBannerInterstitial Instance { get; } = new AndroidAdMobBannerInterstitial();

    public void ShowBanner() => Console.WriteLine("AdMob: banner shown");
}

public static class AndroidMessage
{
    public static void Create(string title, string message) => Console.WriteLine("Dialog: " + title + " " + message);
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern) =>
        Console.WriteLine("Share (" + caption + "): " + message + " [image " + texture.width + "x" + texture.height + "]");
}

namespace SA.AndroidNative.Firebase
{
    public static class Analytics
    {
        public static void Init() => Console.WriteLine("Firebase Analytics: started");
    }
}
