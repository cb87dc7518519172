// Stand-in for the Audience Network SDK, an ad service that is not on these machines. No network:
// a load whose placement id is empty fails with an error message, any other id loads, and the
// result is reported from inside LoadAd through the callbacks attached.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }

    public class AdView : IDisposable
    {
        private readonly string placementId;

        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;
        public Action AdViewWillLogImpression;
        public Action AdViewDidClick;

        public AdView(string placementId, AdSize size)
        {
            this.placementId = placementId;
        }

        public static implicit operator bool(AdView adView)
        {
            return adView != null;
        }

        /// <summary>The SDK runs its callbacks on this object's thread; here they already run on the caller's.</summary>
        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            if (string.IsNullOrEmpty(placementId))
            {
                AdViewDidFailWithError?.Invoke("no placement id");
                return;
            }
            AdViewDidLoad?.Invoke();
        }

        public void Show(double y)
        {
            Debug.Log("[Audience Network] banner " + placementId + " shown at y " + y);
            AdViewWillLogImpression?.Invoke();
        }

        public void Dispose()
        {
            Debug.Log("[Audience Network] banner " + placementId + " released");
        }
    }

    public class InterstitialAd : IDisposable
    {
        private readonly string placementId;
        private bool loaded;

        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdWillLogImpression;
        public Action InterstitialAdDidClick;
        public Action InterstitialAdDidClose;

        public InterstitialAd(string placementId)
        {
            this.placementId = placementId;
        }

        /// <summary>The SDK runs its callbacks on this object's thread; here they already run on the caller's.</summary>
        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            if (string.IsNullOrEmpty(placementId))
            {
                InterstitialAdDidFailWithError?.Invoke("no placement id");
                return;
            }
            loaded = true;
            InterstitialAdDidLoad?.Invoke();
        }

        /// <summary>A loaded ad shows once, and the player closes it at once.</summary>
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Debug.Log("[Audience Network] interstitial " + placementId + " shown");
                InterstitialAdWillLogImpression?.Invoke();
                InterstitialAdDidClose?.Invoke();
            }
        }

        public void Dispose()
        {
            Debug.Log("[Audience Network] interstitial " + placementId + " released");
        }
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility
    {
        /// <summary>The stand-in device has 3 screen pixels to a density-independent unit.</summary>
        public static double convert(double pixels)
        {
            return pixels / 3;
        }
    }
}
