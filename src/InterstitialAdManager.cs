/*
 * Loads and shows one interstitial through a waterfall of Audience Network and Google Mobile Ads
 * wrappers, tried in adsNetwork order. A failed load destroys the current wrapper and requests
 * from the next one. adLoaded, adLoadingFinished and a pending-show flag let ShowInterstitial be
 * called before, during or after loading. Its owner has to call Update, because network switches
 * are queued there.
 */
using System;
using UnityEngine;
using GaldeTia;
using System.Collections.Generic;

public class InterstitialAdManager
{

    private InterstitialAdInterface interstitialAdInterface;

    private AdsParams adsParams;
    /// <summary>
    /// Position in adsNetwork of the network being tried. It resets to 0 after a load and after
    /// every network has failed.
    /// </summary>
    private int index;

    private GameObject adsGameObject;

    private int adUnitKey;
    private bool showInterstitial;
    /// <summary>
    /// Set when ShowInterstitial is called while loading is still under way. OnAdLoaded then shows
    /// the ad, or OnAdFailedToLoad reports closed once no network is left.
    /// </summary>
    private bool showInterstitialWhenLoaded;
    private bool adLoaded;
    /// <summary>
    /// Set when the last network fails. The next ShowInterstitial consumes it and reports closed.
    /// </summary>
    private bool adLoadingFinished;


    /// <summary>
    /// Static, so all managers share one queue, and whichever owner calls Update drains it.
    /// </summary>
    private static readonly Queue<System.Action> executeOnMainThreadQueue = new Queue<System.Action>();

    public delegate void OnInterstitialAdClosed();

    protected OnInterstitialAdClosed onInterstitialAdClosed;


    public delegate void OnInterstitialAdFailedToLoad();

    protected OnInterstitialAdFailedToLoad onInterstitialAdFailedToLoad;

    public InterstitialAdManager(GameObject gameObject, int adUnitKey, bool showInterstitial, OnInterstitialAdClosed onInterstitialAdClosed, OnInterstitialAdFailedToLoad onInterstitialAdFailedToLoad)
    {
        this.adsGameObject = gameObject;

        this.adUnitKey = adUnitKey;
        this.showInterstitial = showInterstitial;

        this.onInterstitialAdClosed = onInterstitialAdClosed;
        this.onInterstitialAdFailedToLoad = onInterstitialAdFailedToLoad;

        index = 0;
        adsParams = AdsHelper.GetAdsParams();
    }

    public void RequestInterstitial()
    {
        GetNextAdNetworkInterstitial();
        interstitialAdInterface.RequestInterstitial();
    }

    void GetNextAdNetworkInterstitial()
    {
        Debug.Log("unity --> GetNextAdNetworkInterstitial current ad index = " + index);
        // Any key other than FACEBOOK selects AdMob. The game-over unit key picks the game-over
        // id, and every other unit uses the level id.
        int adNetworkKey = adsParams.adsNetwork[index];
        if (adNetworkKey == (int)Common.AdNetwork.FACEBOOK)
        {
            string adUnitId;
            if (adUnitKey == (int)Common.AdUnit.GAMEOVERINTERSTITIAL)
            {
                adUnitId = adsParams.facebook.gameOverInterstitialId;
            }
            else
            {
                adUnitId = adsParams.facebook.levelInterstitialId;
            }
            Debug.Log("unity --> loading facebook interstitial ad = " + adUnitId);
            interstitialAdInterface = new FacebookInterstitial(
                                                    adsGameObject,
                                                    adUnitId,
                                                    showInterstitial,
                                                    OnAdClosed,
                                                    OnAdFailedToLoad,
                                                    OnAdLoaded);
        }
        else
        {
            string adUnitId;
            if (adUnitKey == (int)Common.AdUnit.GAMEOVERINTERSTITIAL)
            {
                adUnitId = adsParams.admob.gameOverInterstitialId;
            }
            else
            {
                adUnitId = adsParams.admob.levelInterstitialId;
            }
            Debug.Log("unity --> loading admob interstitial ad = " + adUnitId);
            interstitialAdInterface = new AdmobInterstitial(
                                                    adUnitId,
                                                    showInterstitial,
                                                    OnAdClosed,
                                                    OnAdFailedToLoad,
                                                    OnAdLoaded);
        }
    }

    public void ShowInterstitial()
    {
        Debug.Log("unity --> ShowInterstitial");
        if (showInterstitial)
        {
            // A loaded ad is shown, a finished round with no ad reports closed, and a load still
            // under way leaves the show pending.
            if (adLoaded)
            {
                Debug.Log("unity --> ShowInterstitial adLoaded");
                interstitialAdInterface.ShowInterstitial();
                adLoaded = false;
                showInterstitialWhenLoaded = false;
            }
            else if (adLoadingFinished)
            {
                adLoadingFinished = false;
                Debug.Log("unity --> all networks failed");
                OnAdClosed();
            }
            else
            {
                Debug.Log("unity --> ShowInterstitial ad not loaded");
                showInterstitialWhenLoaded = true;
            }
        }
        else
        {
            Debug.Log("unity --> ShowInterstitial don't show interstitial");
            OnAdClosed();
        }

    }

    public void OnDestroy()
    {
        interstitialAdInterface.OnDestroy();
    }

    public void OnAdClosed()
    {

        Debug.Log("unity --> onAdClosed");

        if (onInterstitialAdClosed != null) {
            onInterstitialAdClosed();
        }
    }

    public void OnAdLoaded()
    {
        // A success restarts the next waterfall from the first network.
        index = 0;

        Debug.Log("unity --> onAdLoaded");
        adLoaded = true;
        if (showInterstitialWhenLoaded)
        {
            // adLoaded is cleared at once because the pending show uses up this ad.
            interstitialAdInterface.ShowInterstitial();
            adLoaded = false;
            showInterstitialWhenLoaded = false;
        }
    }

    public void OnAdFailedToLoad()
    {
        Debug.Log("unity --> OnAdFailedToLoad");
        // With two entries in adsNetwork, the first failure makes index 1 and queues the switch to
        // the second network. A second failure makes index 2, which is not below 2, so the else
        // branch ends the round.
        index++;
        if (adsParams.adsNetwork.Length > index)
        {
            Debug.Log("unity --> OnAdFailedToLoad --> GetNextAdNetworkInterstitial index = " + index);
            // Queued because this runs from the failing network's callback. The old wrapper is
            // destroyed before the next one is built and requested, on whichever thread calls
            // Update.
            ExecuteOnMainThread(
                () =>
                {
                    Debug.Log("unity --> OnAdFailedToLoad --> ExecuteOnMainThread --> GetNextAdNetworkInterstitial index = " + index);
                    interstitialAdInterface.OnDestroy();
	                GetNextAdNetworkInterstitial();
                    interstitialAdInterface.RequestInterstitial();
                    return;
                }
            );
        }
        else
        {
            index = 0;
            Debug.Log("unity --> OnAdFailedToLoad --> no more ad networks");

            adLoadingFinished = true;

            if (onInterstitialAdFailedToLoad != null) {
                onInterstitialAdFailedToLoad();
            }

            // A show waiting on this load would otherwise never finish, so the owner is told the
            // ad closed and can move on.
            if (showInterstitialWhenLoaded)
            {
                OnAdClosed();
            }
        }
    }

    public void ExecuteOnMainThread(System.Action action)
    {
        lock (executeOnMainThreadQueue)
        {
            executeOnMainThreadQueue.Enqueue(action);
        }
    }

    public void Update()
    {
        lock (executeOnMainThreadQueue)
        {
            while (executeOnMainThreadQueue.Count > 0)
            {
                executeOnMainThreadQueue.Dequeue().Invoke();
            }
        }
    }
}
