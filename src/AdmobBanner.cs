/*
 * Wraps a Google Mobile Ads banner behind BannerAdInterface. OnAwake builds and loads the banner,
 * the SDK's load events go to the two callbacks given to the constructor, and OnDestroy tears the
 * view down. BannerAd owns an instance and switches to another network when the failure callback
 * fires.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using GaldeTia;

public class AdmobBanner : BannerAdInterface {

    private BannerView bannerView;

    /// <summary>
    /// Compared with Common.AdsPosition.Top, and any other value puts the banner at the bottom.
    /// RequestBanner reads it once, so it has to be set before OnAwake runs.
    /// </summary>
    public int position;

    public AdmobBanner(string bannerUnitId, OnBannerAdFailedToLoad onBannerAdFailedToLoad, OnBannerAdLoaded onBannerAdLoaded) {
        this.bannerUnitId = bannerUnitId;
        this.onBannerAdFailedToLoad = onBannerAdFailedToLoad;
        this.onBannerAdLoaded = onBannerAdLoaded;
    }

    #region implemented abstract members of BannerAdInterface

    public override void OnAwake() {
        RequestBanner();
    }

    public override void OnStart() {
    }

    public override void OnDestroy()
    {
        // The view is null when OnAwake never ran, so this check lets OnDestroy be called in
        // either case.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    #endregion

    private void RequestBanner()
    {
        AdPosition position;
        if (this.position == (int)Common.AdsPosition.Top) {
            position = AdPosition.Top;
        } else {
            position = AdPosition.Bottom;
        }

        bannerView = new BannerView(bannerUnitId, AdSize.SmartBanner, position);

        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdLoaded += HandleOnAdLoaded;

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("D0877C4BE53578C9BAEF35BFFCBC3D67")
            .Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);

        // BannerAd passes both callbacks, but a null one is skipped here, so the handler only
        // logs.
        if (onBannerAdFailedToLoad != null) {
            onBannerAdFailedToLoad();
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args) {
        MonoBehaviour.print("HandleAdLoaded event received");

        if (onBannerAdLoaded != null) {
            onBannerAdLoaded();
        }
    }
}
