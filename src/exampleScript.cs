//The example class demonstrates on how to use all the available functions of PELDERIX.

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button handlers for ads, purchases, feedback and rating; it also receives the purchase result
/// callbacks as the IGSSInAppPurchases listener.
/// </summary>
public class  exampleScript : MonoBehaviour, IGSSInAppPurchases {

    private bool purchaseSuccess;

    /// <summary>
    /// The rewarded video handler is added here and removed in OnDestroy, so the event never calls
    /// a destroyed example.
    /// </summary>
    void Start() {

        //onRewardedVideoAdCompletedEvent event gets called when Rewarded Video  ADs gets Completely visible to the user, use this to softcurrency or anything related
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;

    }

    void OnDestroy() {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
    }

    //*call this function on unity button press to trigger purchase.
    public void purchaseIAppItem() {
        // The SKU must match a product set up in the store; the result comes back through
        // PurchaseSuccessful or PurchaseFailed with this object as the listener.
        PELDERIXInAppPurchases.PurchaseItem("com.pelderix.fighter.captain.flyingrobot.games.double_health", this);
    }

    //*call this function on unity button press to show a Banner Ad
    public void showBanner() {
        Debug.Log("Showing Banner.");
        ConsoliPELDERIXUtills.showBanner();
    }

    //*call this function on unity button press to hide a Banner Ad
    public void hideBanner() {
        Debug.Log("Hiding Banner.");
        ConsoliPELDERIXUtills.hideBanner();
    }

    //*call this function on unity button press to show an Exit Ad
    public void showExitAd() {
        
        // Logs the screen name right after requesting the exit ad, so analytics records the
        // attempt even if no ad is shown.
        ConsoliPELDERIXUtills.showExitAd();
        ConsoliPELDERIXUtills.logScreen("showExitAd");
    }

    //*call this function on unity button press to show Reward Video Ad. onRewardedVideoAdCompletedEvent will be called when the Video is Completed. Use that function to softcurrecy
    public void showRewardedVideo() {
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    //*call this function on unity button press to show in-game Ad
    public void showPauseAd() {
        // The number passed to showAd selects the ad placement; each button here uses its own
        // number.
        ConsoliPELDERIXUtills.showAd(3);
    }

    //*call this function on unity button press to show Level End/Start Ad
    public void showGamePlayAd() {
        ConsoliPELDERIXUtills.showAd(2);
    }

    //*call this function on unity button press to show Main Menu Ad
    public void showMainMenu() {
        ConsoliPELDERIXUtills.showAd(1);
    }

    //*call this function on unity button press to log Analytics events
    public void logEvent() {
        ConsoliPELDERIXUtills.logScreen("testScene");
    }

    //*call this function on unity button press to send Feedback
    public void sendFeedbackEmail() {
        ConsoliPELDERIXUtills.sendFeedbackEmail();
    }

    //*call this function on unity button press to rate the App
    public void rateApp() {
        ConsoliPELDERIXUtills.openRateApp();
    }

    //*call this function on unity button press to show Level Selection Ad
    public void showLevelSelectionAd() {
        ConsoliPELDERIXUtills.showAd(5);
    }

    /// <summary>
    /// Called back by the purchase flow; purchaseSuccess is only ever set to true here and nothing
    /// in this class reads it.
    /// </summary>
    public void PurchaseSuccessful(string sku) {

        purchaseSuccess = true;
        Debug.Log("Purchase Success with SKU::" + sku);

    }
    public void PurchaseFailed(string sku) {
        Debug.Log("Purchase Cancelled with SKU::" + sku);
    }

    /// <summary>
    /// Runs each time the rewarded video completes, so grant the reward here rather than in
    /// showRewardedVideo.
    /// </summary>
    public void onRewardedVideoAdCompleted() {
        Debug.Log("Rewarded Video Ad Shown...User shall be reawarded Here.");
    }

    public void signinSuccess() {
        Debug.Log("Google Game Center SIgned in Success Client.");
    }

    public void signinFail() {
        Debug.Log("Google Game Center SIgned in FAIL Client.");
    }
}
