/*
 * Base type for network interstitial wrappers. InterstitialAdManager drives RequestInterstitial,
 * ShowInterstitial and OnDestroy and hears back through the three callback delegates.
 */
using System;

public abstract class InterstitialAdInterface {

    public delegate void OnAdClosed();
    public delegate void OnAdFailedToLoad();
    public delegate void OnAdLoaded();

    /// <summary>
    /// Set by a show that was requested before the ad finished loading.
    /// </summary>
    protected bool showInterstitialWhenLoaded;

    protected OnAdClosed onAdClosed;
    protected OnAdLoaded onAdLoaded;
    protected OnAdFailedToLoad onAdFailedToLoad;

    protected String adUnitId;

    protected bool showInterstitial;

    public abstract void RequestInterstitial();
    public abstract void ShowInterstitial();
    public abstract void OnDestroy();
}
