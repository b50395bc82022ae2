/*
 * Platform contract for Native Express ads that mirrors IBannerClient, with the same five events,
 * two creation overloads, and load, show, hide and destroy calls.
 */
namespace GoogleMobileAds.Common {
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Apart from the method names, the members match IBannerClient one for one: creation takes an
    /// ad unit id and an AdSize, and LoadAd takes the same AdRequest type as the other ad clients.
    /// </summary>
    public interface INativeExpressAdClient {
        #region NativeExpressAdView callback methods

        // These methods are platform specific.

        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when the ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Called when the user is about to return to the application after clicking
        // on an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion

        #region NativeExpressAdView client methods

        // Creates a NativeExpressAdView with the specified AdSize and position on the
        // screen.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a NativeExpressAdView with the specified width, height, and x, y coordinates.
        // Coordinates are measured in pixels and with respect to the top-left of the
        // screen.
        // Note that advertisements may not be fully onscreen if the x and y
        // coordinates are too large.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads a Native Express ad.
        void LoadAd(AdRequest request);

        // Displays the Native Express ad on the screen.
        void ShowNativeExpressAdView();

        // Hides the Native Express ad on the screen.
        void HideNativeExpressAdView();

        // Destroys the NativeExpressAdView.
        void DestroyNativeExpressAdView();
        #endregion
    }
}
