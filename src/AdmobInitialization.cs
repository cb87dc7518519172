/*
 * Starts the Google Mobile Ads SDK with the AdMob app id taken from the shared ad settings.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobInitialization {

    public AdmobInitialization() {
    }

    public void Start()
    {
        Debug.Log("Admob initialization");
        MobileAds.Initialize(AdsHelper.GetAdsParams().admob.appId);
    }
}
