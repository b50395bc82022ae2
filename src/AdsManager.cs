/*
 * Holds an interstitial ad and its event handlers. Showing and requesting ads have empty bodies,
 * so only the loaded handler has any effect, and it sets isLoaded.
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
           
    }

    public void ShowAds()
    {
    }

    private void RequestAd()
    {
    }

    /// <summary>
    /// Sets isLoaded to true; nothing in this class reads it.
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
