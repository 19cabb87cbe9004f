// Stand-in for the ConsoliAds ad and analytics SDK: no ad is shown; each call writes one line of what it
// would show or log, and a rewarded video counts as watched and raises onRewardedVideoAdCompletedEvent.
// ConsoliAds.Instance also takes the bidding answers that src/RTBManager.cs hands on, a line each.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    internal static void RewardedVideoCompleted() => onRewardedVideoAdCompletedEvent?.Invoke();

    public void replaceAndLoadRTBAdNetworkInSceneList(RequestedAdType adType, int sceneIndex, CAScene newScene, bool isFirstCall) =>
        Debug.Log("ConsoliAds: " + adType + " of scene " + sceneIndex + " loaded");

    public void UpdateSceneFaildForRTB(RequestedAdType adType, int sceneIndex, bool isFirstCall) =>
        Debug.Log("ConsoliAds: " + adType + " of scene " + sceneIndex + " failed");
}

public class ConsoliPELDERIXUtills
{
    public static void showAd(int placement) => Debug.Log("Ad: interstitial at placement " + placement);
    public static void showBanner() => Debug.Log("Ad: banner shown");
    public static void hideBanner() => Debug.Log("Ad: banner hidden");
    public static void showExitAd() => Debug.Log("Ad: exit ad shown");
    public static void logScreen(string screen) => Debug.Log("Analytics: " + screen);
    public static void sendFeedbackEmail() => Debug.Log("Feedback: mail opened");
    public static void openRateApp() => Debug.Log("Rate: store page opened");

    public static void showRewardedVideo()
    {
        Debug.Log("Ad: rewarded video watched");
        ConsoliAds.RewardedVideoCompleted();
    }
}

/// <summary>The same SDK under the name the game's own scripts use.</summary>
public class ConsoliGSSUtills : ConsoliPELDERIXUtills { }
