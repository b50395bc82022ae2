namespace GoogleMobileAds.Common {
    using System;
    using GoogleMobileAds.Api;

    /// <summary> IInterstitialClient client for loading IInterstitial. </summary>
    public interface IInterstitialClient {
        #region Interstitial callback methods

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

        // Called when the ad click has caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion

        #region Interstitial client methods

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Returns a bool notifying users if an Interstitial is loaded 
        bool IsLoaded();
        
        // Shows the interstitial on the screen. Only call this method if an ad has
        // successfully loaded. You can use the OnAdLoaded callback to determine when
        // the ad has successfully loaded.
        void ShowInterstitial();

        // Destroys the interstitial.
        void DestroyInterstitial();

        #endregion
    }
}
