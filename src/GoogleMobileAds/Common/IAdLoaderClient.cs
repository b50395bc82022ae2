/*
 * Contract for a native ad loader: LoadAd sends a request, and the outcome arrives through one of
 * the two events.
 */
namespace GoogleMobileAds.Common {
    using System;

    using GoogleMobileAds.Api;

    public interface IAdLoaderClient {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
