/*
 * Stand-in for the Google Mobile Ads plugin (not its code): there is no ad network. An ad loads at
 * once and raises its loaded event; Show raises opening, then closed, and a rewarded video also
 * raises OnAdRewarded, as a viewer who watched to the end. What is shown is written to the console.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs { }

    /// <summary>What both kinds of ad share here: loading at once, and showing once loaded.</summary>
    public abstract class StandInAd
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;

        protected void Load()
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        protected void Present(string what, Action watchedToTheEnd)
        {
            if (!loaded) return;
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Console.WriteLine($"[ad] {what} shown");
            watchedToTheEnd?.Invoke();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : StandInAd
    {
        readonly string adUnitId;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load();
        public void Show() => Present($"interstitial for '{adUnitId}'", null);
    }

    public class RewardBasedVideoAd : StandInAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load();
        public void Show() => Present("rewarded video", () => OnAdRewarded?.Invoke(this, new Reward()));
    }
}
