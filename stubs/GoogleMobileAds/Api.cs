// Stand-in for the Google Mobile Ads SDK, an ad service that is not on these machines. No network:
// a load whose ad unit id is empty fails with an error message, any other id loads, and the result
// is reported from inside LoadAd through the handlers attached.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// This stub only logs the app id; the real SDK starts its own initialization.
        /// </summary>
        public static void Initialize(string appId)
        {
            Debug.Log("[Mobile Ads] initialized with app id " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device id is ignored here, and Build gives an empty request; the real builder
            /// carries the device into the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdPosition position;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            // Here the result is raised before LoadAd returns; the real SDK loads over the network
            // and raises its events later.
            if (string.IsNullOrEmpty(adUnitId))
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
                return;
            }
            Debug.Log("[Mobile Ads] banner " + adUnitId + " shown at the " + position);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            Debug.Log("[Mobile Ads] banner " + adUnitId + " released");
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
                return;
            }
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>A loaded ad shows once, and the player closes it at once.</summary>
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Debug.Log("[Mobile Ads] interstitial " + adUnitId + " shown");
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            Debug.Log("[Mobile Ads] interstitial " + adUnitId + " released");
        }
    }
}
