/*
 * Adapts an Audience Network interstitial to InterstitialAdInterface. RequestInterstitial creates,
 * registers and loads a new ad whatever showInterstitial says. The loaded callback sets isLoaded
 * and completes any show that was asked for too early. ShowInterstitial shows a loaded ad once,
 * defers the show otherwise, and reports closed at once when showing is disabled.
 */
using System;
using UnityEngine;
using AudienceNetwork;

public class FacebookInterstitial : InterstitialAdInterface {

    private InterstitialAd interstitialAd;
    private GameObject gameObject;
    /// <summary>
    /// The wrapper tracks this itself. The loaded callback sets it and Show clears it, so each load
    /// is shown at most once.
    /// </summary>
    private bool isLoaded;

    public FacebookInterstitial(
        GameObject gameObject,
        String adUnitId,
        bool showInterstitial,
        OnAdClosed onAdClosed,
        OnAdFailedToLoad onAdFailedToLoad,
        OnAdLoaded onAdLoaded) {

        this.gameObject = gameObject;
        this.onAdClosed = onAdClosed;
        this.onAdFailedToLoad = onAdFailedToLoad;
        this.onAdLoaded = onAdLoaded;
        this.adUnitId = adUnitId;
        this.showInterstitial = showInterstitial;
    }

    public override void RequestInterstitial() {
        Debug.Log("unity --> FB Request Interstitial");
        interstitialAd = new InterstitialAd(adUnitId);
        interstitialAd.Register(gameObject);
        interstitialAd.InterstitialAdDidLoad = () =>
        {
            Debug.Log("unity --> FB Interstitial ad loaded.");

            if (onAdLoaded != null) {
                onAdLoaded();
            }
            // Set after onAdLoaded runs, so a show the owner asks for inside that callback is
            // first deferred and then carried out by the check below.
            isLoaded = true;


            if (showInterstitialWhenLoaded) {
                Debug.Log("unity --> FB >>>>>>> ShowInterstitial >>> HandleOnAdLoaded");
                ShowInterstitial();
            }
        };
        interstitialAd.InterstitialAdDidFailWithError = (error) =>
        {
            Debug.Log("unity --> FB Interstitial ad failed to load with error: " + error);

            // Invoked without a null check, so the owner has to supply this callback.
            onAdFailedToLoad();
        };
        interstitialAd.InterstitialAdWillLogImpression = () =>
        {
            Debug.Log("unity --> FB Interstitial ad logged impression.");
        };
        interstitialAd.InterstitialAdDidClick = () =>
        {
            Debug.Log("unity --> FB Interstitial ad clicked.");
        };
        interstitialAd.InterstitialAdDidClose = () =>
        {
            Debug.Log("unity --> FB Interstitial ad closed.");
            onAdClosed();
        };
        interstitialAd.LoadAd();
    }

    public override void ShowInterstitial() {
        if (showInterstitial) {
            Debug.Log("unity --> FB >>>>>>> ShowInterstitial");
            if (isLoaded) {
                Debug.Log("unity --> FB >>>>>>> ShowInterstitial >>> Loaded");
                interstitialAd.Show();
                isLoaded = false;
                showInterstitialWhenLoaded = false;
            } else {
                Debug.Log("unity --> FB >>>>>>> ShowInterstitial >>> NOT Loaded");
                showInterstitialWhenLoaded = true;
            }
        } else {
            // With showing disabled the ad may still have loaded, but closed is reported at once
            // so the caller can continue.
            onAdClosed();
        }
    }

    public override void OnDestroy() {
        if (interstitialAd != null) {
            interstitialAd.Dispose();
        }
        Debug.Log("unity --> FB InterstitialAdTest was destroyed!");
    }
}
