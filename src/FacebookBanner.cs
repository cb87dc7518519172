/*
 * Adapts an Audience Network banner to BannerAdInterface. OnAwake creates a 50-high view tied to
 * the given GameObject, sets its callbacks and loads it. A successful load shows the banner and
 * reports success, and a failure reports to BannerAd's fallback. OnStart does nothing, and
 * OnDestroy disposes the view.
 */
using System;
using UnityEngine;
using GaldeTia;

public class FacebookBanner : BannerAdInterface
{

    private AudienceNetwork.AdView adView;

    private GameObject gameObject;

    public FacebookBanner(
        GameObject gameObject,
        String bannerUnitId,
        OnBannerAdFailedToLoad onBannerAdFailedToLoad,
        OnBannerAdLoaded onBannerAdLoaded)
    {
        this.gameObject = gameObject;
        this.bannerUnitId = bannerUnitId;
        this.onBannerAdFailedToLoad = onBannerAdFailedToLoad;
        this.onBannerAdLoaded = onBannerAdLoaded;
    }

    public override void OnAwake()
    {
        adView = new AudienceNetwork.AdView(bannerUnitId, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
        adView.Register(gameObject);
        adView.AdViewDidLoad = () =>
        {
            Debug.Log("FB Ad view loaded.");

            double screenheight = AudienceNetwork.Utility.AdUtility.convert(Screen.height);

            // The 50 subtracted here matches the BANNER_HEIGHT_50 size the view was created with.
            adView.Show(screenheight - 50);


            if (onBannerAdLoaded != null)
            {
                onBannerAdLoaded();
            }
        };
        // This reaches BannerAd.OnBannerAdFailedToLoad, which queues disposal of this view and the
        // build of the next network's banner.
        adView.AdViewDidFailWithError = (error) =>
        {
            Debug.Log("FB Ad view failed to load with error: " + error);

            if (onBannerAdFailedToLoad != null)
            {
                onBannerAdFailedToLoad();
            }
        };
        adView.AdViewWillLogImpression = () =>
        {
            Debug.Log("FB Ad view logged impression.");
        };
        adView.AdViewDidClick = () =>
        {
            Debug.Log("FB Ad view clicked.");
        };
        adView.LoadAd();
    }

    public override void OnStart()
    {

    }

    public override void OnDestroy()
    {
        if (adView)
        {
            adView.Dispose();
        }

        Debug.Log("FB AdViewTest was destroyed!");
    }
}
