using UnityEngine;

/// <summary>
/// Reads the ads config, Resources/AdsParams, once and hands out the same AdsParams after that.
/// </summary>
public static class AdsHelper {

    private static AdsParams adsParams;

    public static AdsParams GetAdsParams() {
        if (adsParams == null) {
            adsParams = JsonUtility.FromJson<AdsParams>(Resources.Load<TextAsset>("AdsParams").text);
        }
        return adsParams;
    }
}
