/*
 * Checks the ads against the stub SDKs' log lines: Mobile Ads start-up, which network supplies the
 * banner, fallback after a failed load, the main-thread queue filled from another thread, and the
 * interstitial manager's waiting shows. Config is the cached AdsParams read from the resource
 * file, so each test edits it before anything reads it.
 */
using System.Threading.Tasks;
using GaldeTia;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests : LevelTest
{
    [Fact]
    public void StartUpInitializesMobileAdsWithTheConfiguredAppId()
    {
        Config.admob.appId = "app-under-test";
        LevelScene.Open();
        Engine.RunFrame(LevelScene.FrameTime);
        Assert.Contains("[Mobile Ads] initialized with app id app-under-test", Log);
    }

    [Fact]
    public void BannerComesFromTheFirstNetworkAndIsReleasedWithTheScene()
    {
        // AdMob is put first, so its successful banner means the fallback never reaches Audience
        // Network.
        Config.adsNetwork = new[] { (int)Common.AdNetwork.ADMOB, (int)Common.AdNetwork.FACEBOOK };
        LevelScene.Open();
        Assert.Contains("[Mobile Ads] banner admob-banner shown at the Bottom", Log);
        // Loading another scene destroys the level's objects, and the banner is released as they
        // go.
        SceneManager.LoadScene("Menu");
        Assert.Contains("[Mobile Ads] banner admob-banner released", Log);
        Assert.DoesNotContain("facebook-banner", Log);
    }

    [Fact]
    public void BannerFallsBackToTheNextNetworkAFrameAfterAFailure()
    {
        Config.facebook.bannerId = "";
        LevelScene.Open();
        Assert.DoesNotContain("admob-banner", Log);
        // The failure is raised inside LoadAd, yet AdMob is tried only once a frame runs the
        // queued work.
        Engine.RunFrame(LevelScene.FrameTime);
        Assert.Contains("[Mobile Ads] banner admob-banner shown", Log);
    }

    [Fact]
    public void FallbacksQueuedFromAnSdkThreadAllRunOnTheMainThread()
    {
        BannerAd banner = new GameObject("Ads").AddComponent<BannerAd>();
        int carriedOut = 0;
        // carriedOut is incremented without a lock, so the exact count shows that every action
        // queued from this task ran once on the frames below, with none lost.
        Task sdk = Task.Run(() =>
        {
            for (int i = 0; i < 1000000; i++)
            {
                banner.ExecuteOnMainThread(() => carriedOut++);
            }
        });
        while (!sdk.IsCompleted)
        {
            Engine.RunFrame(LevelScene.FrameTime);
        }
        // One more frame after the task has finished runs whatever it queued after the loop's last
        // frame.
        Engine.RunFrame(LevelScene.FrameTime);
        sdk.Wait();
        Assert.Equal(1000000, carriedOut);
    }

    [Fact]
    public void NoBannerWhenShowAdsIsFalse()
    {
        Config.showAds = false;
        LevelScene.Open();
        LevelScene.RunFrames(0.5f);
        SceneManager.LoadScene("Menu");
        Assert.DoesNotContain("banner", Log);
    }

    [Fact]
    public void InterstitialTakesTheUnitIdOfTheNextNetworkAndShowsWhenItLoads()
    {
        int closed = 0;
        Config.facebook.levelInterstitialId = "";
        // The manager is built on an object outside any scene, and its Update is called by hand
        // instead of through frames.
        InterstitialAdManager manager = new InterstitialAdManager(new GameObject("Ads"),
            (int)Common.AdUnit.LEVELINTERSTITIAL, true, () => closed++, () => { });
        manager.RequestInterstitial();
        // No network has loaded yet, so the show is held; Update then runs the queued fallback to
        // AdMob, whose load shows the held ad and closes it.
        manager.ShowInterstitial();
        Assert.Equal(0, closed);
        manager.Update();
        Assert.Contains("[Mobile Ads] interstitial admob-level-interstitial shown", Log);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void WhenEveryNetworkFailsAWaitingOrLaterShowIsReleasedAsClosed()
    {
        int closed = 0, failed = 0;
        Config.facebook.gameOverInterstitialId = "";
        Config.admob.gameOverInterstitialId = "";
        InterstitialAdManager manager = new InterstitialAdManager(new GameObject("Ads"),
            (int)Common.AdUnit.GAMEOVERINTERSTITIAL, true, () => closed++, () => failed++);
        manager.RequestInterstitial();
        manager.ShowInterstitial();
        manager.Update();
        Assert.Equal((1, 1), (closed, failed));
        // A show that comes after every network has failed is reported closed at once, without an
        // ad.
        manager.ShowInterstitial();
        Assert.Equal(2, closed);
        // The failed cycle resolves one later show only.
        manager.ShowInterstitial();
        Assert.Equal(2, closed);
    }
}
