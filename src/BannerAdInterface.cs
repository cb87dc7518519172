/*
 * Base type for network banner wrappers. BannerAd calls OnAwake, OnStart and OnDestroy on it, and
 * learns load results through the two stored callback delegates.
 */
using System;

public abstract class BannerAdInterface
{

    public delegate void OnBannerAdFailedToLoad();
    public delegate void OnBannerAdLoaded();
    protected OnBannerAdFailedToLoad onBannerAdFailedToLoad;
    protected OnBannerAdLoaded onBannerAdLoaded;
    protected String bannerUnitId;
    public abstract void OnAwake();
    public abstract void OnStart();
    public abstract void OnDestroy();
}
