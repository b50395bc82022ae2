/*
 * Platform contract for banner ads. A client creates a view with one of two placement overloads,
 * loads it with an AdRequest, and then shows, hides or destroys it, reporting progress through
 * five events.
 */
namespace GoogleMobileAds.Common {
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Only OnAdFailedToLoad has its own argument type, and the other events pass plain EventArgs.
    /// LoadAd takes the same AdRequest type as the loader, interstitial and Native Express clients.
    /// </summary>
    public interface IBannerClient {
        #region Banner callback methods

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

        #region BannerView client methods

        // Creates a BannerView with the specified width, height, and position on the
        // screen.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a BannerView with the specified width, height, and x, y coordinates.
        // Coordinates are measured in pixels and with respect to the top-left of the
        // screen.
        // Note that advertisements may not be fully onscreen if the x and y
        // coordinates are too large.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows an ad on the screen.
        void ShowBannerView();

        // Hides an ad on the screen.
        void HideBannerView();

        // Destroys the banner.
        void DestroyBannerView();
        #endregion
    }
}
