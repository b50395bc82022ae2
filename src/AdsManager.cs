/*
 * Holds an interstitial ad and its event handlers. Start requests an ad; ShowAds shows it once the
 * loaded handler has set isLoaded.
 */
using System;



using GoogleMobileAds.Api;

using UnityEngine;



public class AdsManager : MonoBehaviour

{

    InterstitialAd interstitial;

    public bool isDebugging;
    bool showthead;
    bool isLoaded;
    public GameObject ui_ad;
    public GameObject ui_adUnit;
    private string adUnitId = "";


    // Start is called before the first frame update
    void Start()
    {
        RequestAd();
    }

    public void ShowAds()
    {
        if (isLoaded)
            interstitial.Show();
    }

    private void RequestAd()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Sets isLoaded to true; ShowAds reads it.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        isLoaded = true;
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }
}
