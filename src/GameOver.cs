/*
 * Runs the game-over retry flow. Awake builds an InterstitialAdManager for the game-over unit,
 * with showing disabled when either ad flag is off, and Start begins loading it.
 * RetryButtonClicked reloads the scene straight away or shows the interstitial first, depending on
 * a retry counter kept in PlayerPrefs. The reload after the ad is queued and run from Update,
 * which also pumps the manager's own queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GaldeTia;

public class GameOver : MonoBehaviour
{

    private InterstitialAdManager interstitialAd;
    private bool interstitialClosed;
    public GameObject loadingUI;

    private static readonly Queue<System.Action> executeOnMainThreadQueue = new Queue<System.Action>();

    public void Awake()
    {
        Debug.Log("unity --> >>>>>>> GameOver Awake");

        bool showInterstitial = true;
        // The manager is still built with either flag off. Its ShowInterstitial then reports
        // closed immediately, so the retry path still reloads.
        if (!AdsHelper.GetAdsParams().showAds || !AdsHelper.GetAdsParams().showGameOverInterstitial)
        {
            showInterstitial = false;
        }

        interstitialAd = new InterstitialAdManager(
            gameObject,
                                                    (int)Common.AdUnit.GAMEOVERINTERSTITIAL,
                                                    showInterstitial,
                                                    OnGameOverInterstitialAdClosed,
                                                    OnGameOverInterstitialAdFailedToLoad
                                                    );
    }

    public void Start()
    {
        Debug.Log("unity --> >>>>>>> GameOver Start");
        interstitialAd.RequestInterstitial();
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
        lock (executeOnMainThreadQueue)
        {
            while (executeOnMainThreadQueue.Count > 0)
            {
                executeOnMainThreadQueue.Dequeue().Invoke();
            }
        }

        // InterstitialAdManager is not a MonoBehaviour, so its network-switch queue runs only when
        // this call drives it.
        interstitialAd.Update();
    }

    public void RetryButtonClicked()
    {
        Debug.Log("unity --> >>>>>>> RetryButtonClicked const value = " + AdsHelper.GetAdsParams().gameOverInterstitialConst);
        // The count is read before it is incremented and starts at 0 when the key is missing. With
        // gameOverInterstitialConst 3, retries at counts 0, 3 and 6 show the ad and the others
        // reload directly, so the very first retry shows one.
        int interstitialConst = PlayerPrefs.GetInt("prefs_game_over_interstitial_const");
        PlayerPrefs.SetInt("prefs_game_over_interstitial_const", (interstitialConst + 1));

        Debug.Log("unity --> >>>>>>> interstitialConst = " + interstitialConst + " const json value = " + AdsHelper.GetAdsParams().gameOverInterstitialConst);
        if (interstitialConst % AdsHelper.GetAdsParams().gameOverInterstitialConst == 0)
        {
            // The loading UI stays up until the closed callback hides it.
            loadingUI.SetActive(true);
            Debug.Log("unity --> showInterstitial");
            interstitialAd.ShowInterstitial();
        }
        else
        {
            Debug.Log("unity --> reloadLevel");
            ReloadLevel();
        }
    }

    public void OnDestroy()
    {
        interstitialAd.OnDestroy();
    }

    public void ReloadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnGameOverInterstitialAdClosed()
    {
        Debug.Log("unity --> OnInterstitialAdClosed");
        // Queued rather than run directly, because the close may be reported from inside an ad SDK
        // callback. Update drains the queue.
        ExecuteOnMainThread(() =>
        {
            loadingUI.SetActive(false);
            ReloadLevel();
            return;
        });
    }

    public void OnGameOverInterstitialAdFailedToLoad() {
    }
}
