/*
 * Ad settings that the ad classes read through AdsHelper.GetAdsParams. [Serializable] with public
 * fields lets Unity's JsonUtility map it, as BannerAd does when logging it.
 */
using System;

[Serializable]
public class AdsParams
{
    /// <summary>
    /// Network keys that BannerAd and InterstitialAdManager try in order, starting at index 0,
    /// moving on each time a load fails.
    /// </summary>
    public int[] adsNetwork;
    public bool showAds;
    public bool showLevelInterstitial;
    public int levelInterstitialConst;
    public bool showGameOverInterstitial;
    /// <summary>
    /// GameOver uses this as the divisor that picks which retries show the game-over interstitial.
    /// </summary>
    public int gameOverInterstitialConst;
    public AdNetworkIds admob;
    public AdNetworkIds facebook;
    public bool showGDPR;
    public string GDPRTitle;
    public string GDPRText1;
    public string GDPRText2;
    public string GDPRURL;
    public string GDPRReadPrivacyPolicy;
    public string GDPRAccept;
    public string GDPRCancel;
    public string GDPRAcceptAndContinue;
    public string GDPRCloseApp;
}

[Serializable]
public class AdNetworkIds
{
    public string appId;
    public string levelInterstitialId;
    public string gameOverInterstitialId;
    public string bannerId;
}
