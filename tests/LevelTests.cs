/*
 * Plays the level through the LevelScene host and checks game over, retry with its game-over ad,
 * level completion, saved progress, the menus and the camera. Each test starts from an empty
 * engine and the config file, which Config edits before the scene is opened.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : LevelTest
{
    /// <summary>
    /// The Audience Network stub logs this when the game-over interstitial shows, so counting it
    /// counts those ads.
    /// </summary>
    private const string GameOverAdShown = "interstitial facebook-game-over-interstitial shown";

    private static GameOver ShowGameOver()
    {
        Level.gameManager.EndGame();
        // RunFrames steps 0.05 s, so the extra 0.2 s makes sure the call due at restartDelay has
        // fired.
        LevelScene.RunFrames(Level.gameManager.restartDelay + 0.2f);
        return Level.gameOver;
    }

    [Fact]
    public void RetryShowsTheGameOverAdEveryConstThRetryAndReloadsTheLevel()
    {
        // With 2, the three retries below show 1, 1 and then 2 ads in all: an ad on the first
        // retry and on the third.
        Config.gameOverInterstitialConst = 2;
        LevelScene.Open();
        GameOver first = ShowGameOver();
        first.RetryButtonClicked();
        Assert.Equal(1, Count(GameOverAdShown));
        Assert.True(first.loadingUI.activeSelf);
        // The ad has closed, but the level is reloaded only when the next frame runs, so the old
        // screen is still current.
        Assert.Same(first, Level.gameOver);
        Engine.RunFrame(LevelScene.FrameTime);
        Assert.False(first.loadingUI.activeSelf);
        Assert.NotSame(first, Level.gameOver);

        GameOver second = ShowGameOver();
        second.RetryButtonClicked();
        // Without an ad this retry reloads the level inside the click, before any frame.
        Assert.NotSame(second, Level.gameOver);
        Assert.Equal(1, Count(GameOverAdShown));

        ShowGameOver().RetryButtonClicked();
        Assert.Equal(2, Count(GameOverAdShown));
    }

    [Fact]
    public void WithTheGameOverAdTurnedOffRetryStillReloads()
    {
        Config.showGameOverInterstitial = false;
        LevelScene.Open();
        GameOver screen = ShowGameOver();
        screen.RetryButtonClicked();
        // Turning the ad off still leaves the reload to the next frame.
        Engine.RunFrame(LevelScene.FrameTime);
        Assert.NotSame(screen, Level.gameOver);
        Assert.Equal(0, Count(GameOverAdShown));
    }

    [Fact]
    public void EndTriggerCompletesTheLevel()
    {
        LevelScene.Open();
        GameManager manager = Level.gameManager;
        Level.endTrigger.SendMessage("OnTriggerEnter");
        Assert.False(manager.GetComponent<AudioSource>().isPlaying);
        Assert.True(manager.completeLevelUI.activeSelf);
        // The level is build index 1 of Menu and Level1, so completing it saves 2.
        Assert.Equal(2, PlayerPrefs.GetInt(GameManager.LEVEL_PROGRESS));
        Assert.Contains("[RateBox] Enjoying the game?: Please take a moment to rate it. [Rate now] [Later]", Log);
    }

    [Fact]
    public void EndGameStopsTheMusicAndShowsGameOverOnceAfterRestartDelay()
    {
        LevelScene.Open();
        GameManager manager = Level.gameManager;
        manager.EndGame();
        // The second call is ignored: the music stops and GAME OVER is printed once.
        manager.EndGame();
        Assert.False(manager.GetComponent<AudioSource>().isPlaying);
        // Just short of restartDelay the screen is still hidden; 0.2 s more passes the delay.
        LevelScene.RunFrames(manager.restartDelay - 0.1f);
        Assert.False(manager.gameOverUI.activeSelf);
        LevelScene.RunFrames(0.2f);
        Assert.True(manager.gameOverUI.activeSelf);
        Assert.Equal(1, Count("GAME OVER"));
    }

    [Fact]
    public void FallAfterLevelCompleteIsNotGameOver()
    {
        LevelScene.Open();
        GameManager manager = Level.gameManager;
        Level.endTrigger.SendMessage("OnTriggerEnter");
        // Once the level is complete, a fall does not lead to game over.
        manager.EndGame();
        LevelScene.RunFrames(manager.restartDelay + 0.2f);
        Assert.False(manager.gameOverUI.activeSelf);
        Assert.Equal(0, Count("GAME OVER"));
    }

    [Fact]
    public void LevelProgressIsTheSavedLevelElseTheOneAfterTheActiveScene()
    {
        LevelScene.Open();
        // Nothing is saved yet, so this is build index 1 plus 1; the saved 5 then wins over it.
        Assert.Equal(2, GameManager.GetLevelProgress());
        PlayerPrefs.SetInt(GameManager.LEVEL_PROGRESS, 5);
        Assert.Equal(5, GameManager.GetLevelProgress());
    }

    [Fact]
    public void MenusLoadTheMenuSceneRestartClearsProgressAndQuitQuits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        LevelScene.Open();
        Level.gameManager.NavigateToHomeScreen();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        // Loading Menu left current null, so the level is loaded again to reach its credits.
        SceneManager.LoadScene(LevelScene.Name);
        PlayerPrefs.SetInt(GameManager.LEVEL_PROGRESS, 5);
        Level.credits.RestartGame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(PlayerPrefs.HasKey(GameManager.LEVEL_PROGRESS));

        SceneManager.LoadScene(LevelScene.Name);
        Level.credits.Quit();
        Assert.True(quit);
    }

    [Fact]
    public void CameraFollowsThePlayerWithItsOffsetAndStaysPutOnNaN()
    {
        LevelScene.Open();
        Level.player.transform.position = new Vector3(1, 0, 4);
        Engine.RunFrame(LevelScene.FrameTime);
        // Player (1, 0, 4) plus offset (0, 2, -5) gives (1, 2, -1).
        Assert.Equal(new Vector3(1, 2, -1), Level.camera.transform.position);
        Level.player.transform.position = new Vector3(2, float.NaN, 5);
        Engine.RunFrame(LevelScene.FrameTime);
        // A NaN in the player's position leaves the camera where it was.
        Assert.Equal(new Vector3(1, 2, -1), Level.camera.transform.position);
    }
}
