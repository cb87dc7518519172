/*
 * Runs a banner on its GameObject through a waterfall of ad networks. Awake builds the wrapper for
 * the first entry in adsNetwork and loads it, Start and OnDestroy pass on to that wrapper, and a
 * failed load moves to the next network. The switch is queued and run from Update, on Unity's main
 * thread, not inside the network's failure callback. When showAds is off, no wrapper is created
 * and the lifecycle calls are skipped.
 */
using UnityEngine;
using GaldeTia;
using System.Collections.Generic;

public class BannerAd : MonoBehaviour
{

    private BannerAdInterface bannerAdInterface;

    private AdsParams adsParams;
    private int index;

    private GameObject adsGameObject;

    /// <summary>
    /// Static, so one queue is shared by every BannerAd. ExecuteOnMainThread adds to it under the
    /// lock and Update drains it.
    /// </summary>
    private static readonly Queue<System.Action> executeOnMainThreadQueue = new Queue<System.Action>();

    public BannerAd()
    {

    }

    // Use this for initialization
    void Awake()
    {
        adsGameObject = gameObject;

        Debug.Log("unity --> adsParams = " + JsonUtility.ToJson(adsParams));
        index = 0;
        adsParams = AdsHelper.GetAdsParams();
        if (adsParams.showAds)
        {
            GetNextAdNetworkBanner();
            bannerAdInterface.OnAwake();
        }
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("unity --> onStart");

        if (adsParams.showAds)
        {
            bannerAdInterface.OnStart();
        }
    }

    void OnDestroy()
    {
        Debug.Log("unity --> onDestroy");
        if (adsParams.showAds)
        {
            bannerAdInterface.OnDestroy();
        }
    }

    public void ExecuteOnMainThread(System.Action action)
    {
        lock (executeOnMainThreadQueue)
        {
            executeOnMainThreadQueue.Enqueue(action);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Actions run while the lock is held, so other threads calling ExecuteOnMainThread wait
        // until the queue is empty.
        lock (executeOnMainThreadQueue)
        {
            while (executeOnMainThreadQueue.Count > 0)
            {
                executeOnMainThreadQueue.Dequeue().Invoke();
            }
        }
    }

    void GetNextAdNetworkBanner()
    {
        Debug.Log("unity --> current ad index = " + index);
        int adNetworkKey = adsParams.adsNetwork[index];

        if (adNetworkKey == (int)Common.AdNetwork.FACEBOOK)
        {
            Debug.Log("unity --> loading facebook banner ad");
            bannerAdInterface = new FacebookBanner(adsGameObject, adsParams.facebook.bannerId, OnBannerAdFailedToLoad, OnBannerAdLoaded);
        }
        else
        {
            Debug.Log("unity --> loading admob banner ad");
            bannerAdInterface = new AdmobBanner(adsParams.admob.bannerId, OnBannerAdFailedToLoad, OnBannerAdLoaded);
        }
    }

    void OnBannerAdFailedToLoad()
    {
        index++;
        // With two networks, the first failure makes index 1, which is below 2, so the second
        // network is tried. A second failure makes index 2, and the banner stays empty.
        if (adsParams.adsNetwork.Length > index)
        {
            ExecuteOnMainThread(
                () =>
                {
                    // The failed wrapper is disposed before the next one is built, then the new
                    // one gets the same OnAwake and OnStart sequence as at startup.
                    bannerAdInterface.OnDestroy();
                    GetNextAdNetworkBanner();
                    bannerAdInterface.OnAwake();
                    bannerAdInterface.OnStart();
                    return;
                }
                );
        }
    }

    void OnBannerAdLoaded()
    {

    }

}
