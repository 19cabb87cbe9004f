// Stand-in for the ad SDK's bidding types that src/RTBManager.cs uses. There is no ad server here: a
// request marks that scene's ad type requested and, at the engine's next frame, answers failed through its
// fail event, leaving the state Failed. CALogManager writes lines; the answers reach ConsoliAds.Instance
// (stubs/ConsoliAds.cs).
using UnityEngine;

public enum RequestState { Idle, Requested, Completed, Failed }
public enum RequestedAdType { InterstitialAd, RewardedVideoAd }

public class CAScene { }

public delegate void RTBSuccess(RequestedAdType adType, int sceneIndex, CAScene newScene, bool isFirstCall);
public delegate void RTBFail(RequestedAdType adType, int sceneIndex, bool isFirstCall);

public class RTBScene
{
    readonly RequestState[] states = new RequestState[2];
    public event RTBSuccess onGetRTBInterstitialSuccess, onGetRTBRewardedVideoSuccess;
    public event RTBFail onGetRTBInterstitialFail, onGetRTBRewardedVideoFail;

    public RequestState GetSceneState(RequestedAdType adType) => states[(int)adType];

    public void getRTBAdNetwork(int sceneIndex, int sceneID, RequestedAdType adType, bool isFirstCall, bool userConsent)
    {
        states[(int)adType] = RequestState.Requested;
        Engine.Later(() =>
        {
            states[(int)adType] = RequestState.Failed;
            (adType == RequestedAdType.InterstitialAd ? onGetRTBInterstitialFail : onGetRTBRewardedVideoFail)?.Invoke(adType, sceneIndex, isFirstCall);
        });
    }
}

public class CALogManager
{
    public static readonly CALogManager Instance = new CALogManager();
    public void Log(string message) => Debug.Log("CALog: " + message);
}
