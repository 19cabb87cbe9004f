using UnityEngine;

/// <summary>
/// Holds one RTBScene per scene index, so each index tracks its own interstitial and rewarded-video
/// request state.
/// </summary>
public class RTBManager
	{		
		private RTBScene[] sceneList;

		/// <summary>
		/// Initializes a new instance of the <see cref="RTBManager"/> class.
		/// </summary>
		/// <param name="size">Size.</param>
		public RTBManager(int size)
		{
			sceneList = new RTBScene[size];
			for(int i = 0 ; i < size; i++)
			{
				sceneList [i] = new RTBScene();
			}
		}

		/// <summary>
		/// Loads the ad network from API.
		/// </summary>
		/// <param name="sceneIndex">Scene index.</param>
		/// <param name="sceneID">Scene ID.</param>
		/// <param name="requestedAdType">Requested ad type.</param>
		/// <param name="isFirstCall">If set to <c>true</c> is first call.</param>
		/// <param name="userConsent">If set to <c>true</c> user consent.</param>
		public void LoadAdNetworkFromAPI(int sceneIndex, int sceneID, RequestedAdType requestedAdType, bool isFirstCall, bool userConsent)
		{
			// sceneIndex must be between 0 and size - 1, or the array access throws
			// IndexOutOfRangeException.
			RTBScene currentScene = sceneList [sceneIndex];

			// A new bid starts only from Idle, Failed or Completed; any other state leaves the
			// scene untouched.
			switch (currentScene.GetSceneState (requestedAdType)) {
			case RequestState.Idle:
			case RequestState.Failed:
			case RequestState.Completed:
				// The handlers are added on the scene's first request of this ad type only; later
				// requests reuse them.
				bool isFirstRequest = currentScene.GetSceneState (requestedAdType) == RequestState.Idle;
				if (requestedAdType == RequestedAdType.InterstitialAd) {
					currentScene.getRTBAdNetwork (sceneIndex, sceneID, requestedAdType, isFirstCall, userConsent);
					if (isFirstRequest) {
						currentScene.onGetRTBInterstitialSuccess += (RequestedAdType adtype, int index, CAScene NewScene, bool isFirstCallFromAPI) => {
							CALogManager.Instance.Log ("RTBNetworkResponseInterface OnFetchCompletedWithNewScene");
							ConsoliAds.Instance.replaceAndLoadRTBAdNetworkInSceneList (adtype, index, NewScene, isFirstCallFromAPI);
						};
						currentScene.onGetRTBInterstitialFail += ConsoliAds.Instance.UpdateSceneFaildForRTB;
					}
				} else {
					currentScene.getRTBAdNetwork (sceneIndex, sceneID, requestedAdType, isFirstCall, userConsent);
					if (isFirstRequest) {
						currentScene.onGetRTBRewardedVideoSuccess += (RequestedAdType adtype, int index, CAScene NewScene, bool isFirstCallFromAPI) => {
							CALogManager.Instance.Log ("RTBNetworkResponseInterface OnFetchCompletedWithNewScene");
							ConsoliAds.Instance.replaceAndLoadRTBAdNetworkInSceneList (adtype, index, NewScene, isFirstCallFromAPI);
						};
						currentScene.onGetRTBRewardedVideoFail += ConsoliAds.Instance.UpdateSceneFaildForRTB;
					}
				}
				break;
			default:
				break;
			}
		}
	}
