/*
 * Adapts a Google Mobile Ads interstitial to InterstitialAdInterface. RequestInterstitial creates
 * and loads a new ad only when showing is enabled, and the SDK events go to the owner's callbacks.
 * ShowInterstitial either shows a loaded ad or sets showInterstitialWhenLoaded. HandleOnAdLoaded
 * checks that flag, so a show asked for too early runs as soon as the load completes.
 */
using System;
using UnityEngine;
using GaldeTia;
using GoogleMobileAds.Api;

public class AdmobInterstitial : InterstitialAdInterface {

    private InterstitialAd interstitial;

    public AdmobInterstitial(
        string adUnitId,
        bool showInterstitial,
        OnAdClosed onAdClosed,
        OnAdFailedToLoad onAdFailedToLoad,
        OnAdLoaded onAdLoaded) {

        this.onAdClosed = onAdClosed;
        this.onAdLoaded = onAdLoaded;
        this.onAdFailedToLoad = onAdFailedToLoad;
        this.adUnitId = adUnitId;
        this.showInterstitial = showInterstitial;
    }

    /// <summary>
    /// Each call replaces the previous ad object with a new one. With showing disabled nothing is
    /// created, so interstitial stays null.
    /// </summary>
    public override void RequestInterstitial() {
        Debug.Log("unity --> Admob Request Interstitial");
        if (showInterstitial) {
            interstitial = new InterstitialAd(adUnitId);
            interstitial.OnAdLoaded += HandleOnAdLoaded;
            interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            interstitial.OnAdClosed += HandleOnAdClosed;
            interstitial.OnAdOpening += HandleOnAdOpened;

            AdRequest request = new AdRequest.Builder()
                    .AddTestDevice("D0877C4BE53578C9BAEF35BFFCBC3D67")
                    .Build();
            interstitial.LoadAd(request);
        }
    }

    public override void ShowInterstitial()
    {
        if (showInterstitial) {
            Debug.Log("unity --> Admob >>>>>>> ShowInterstitial");
            if (interstitial.IsLoaded()) {
                Debug.Log("unity --> Admob >>>>>>> ShowInterstitial >>> Loaded");
                interstitial.Show();
                showInterstitialWhenLoaded = false;
            } else {
                Debug.Log("unity --> Admob >>>>>>> ShowInterstitial >>> NOT Loaded");
                showInterstitialWhenLoaded = true;
            }
        } else {
            // With showing disabled, the closed callback fires at once, so the caller carries on
            // as if an ad had been seen and dismissed.
            onAdClosed();
        }
    }

    public override void OnDestroy() {
        if (interstitial != null) {
            interstitial.Destroy();
        }
    }

    private void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("unity --> Admob HandleAdLoaded event received");

        if (onAdLoaded != null) {
            onAdLoaded();
        }

        // This completes a show that ShowInterstitial deferred. On this second call
        // ShowInterstitial finds the ad loaded and clears the flag.
        if (showInterstitialWhenLoaded) {
            Debug.Log("unity --> >>>>>>> Admob ShowInterstitial >>> HandleOnAdLoaded");
            ShowInterstitial();
        }

    }

    private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("unity --> Admob HandleFailedToReceiveAd event received with message: " + args.Message);

        // Unlike the loaded callback, this one is invoked without a null check, so the owner has
        // to supply it.
        onAdFailedToLoad();
    }

    private void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("unity --> Admob HandleAdClosed event received");
        onAdClosed();
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("unity --> Admob HandleOnAdOpened event received");
    }

}
