// The start: Unity isn't here to load these scripts, so this short host does the engine's part for
// one level scene (on the stand-in engine of stubs/UnityEngine) and turns each word on its command
// line into what the player or the game does.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

bool quit = false;
Application.quitting += () => quit = true;
LevelScene.Open();
LevelScene.RunFrames(0.5f);

foreach (string word in args)
{
    Console.WriteLine("> " + word);
    LevelScene level = LevelScene.current;
    float seconds = 0.5f;
    switch (word)
    {
        case "move":
            for (int frame = 0; frame < 5; frame++)
            {
                level.player.transform.position += new Vector3(0, 0, 1);
                Engine.RunFrame(LevelScene.FrameTime);
            }
            break;
        case "finish":
            level.endTrigger.SendMessage("OnTriggerEnter");
            break;
        case "fall":
            level.gameManager.EndGame();
            seconds += level.gameManager.restartDelay;
            break;
        case "retry":
            // A hidden button can't be pressed.
            if (level.gameOver.gameObject.activeSelf)
            {
                level.gameOver.RetryButtonClicked();
            }
            break;
        case "home":
            level.gameManager.NavigateToHomeScreen();
            break;
        case "restart":
            level.credits.RestartGame();
            break;
        case "quit":
            level.credits.Quit();
            break;
        default:
            Console.WriteLine("unknown word: " + word + " (move, finish, fall, retry, home, restart, quit)");
            break;
    }
    if (!quit && LevelScene.current != null)
    {
        LevelScene.RunFrames(seconds);
    }
    Console.WriteLine(LevelScene.Status());
    if (quit || LevelScene.current == null)
    {
        break;
    }
}

/// <summary>
/// The level scene's objects as its scene would hold them, each script's public fields joined.
/// It is built again each time the level scene is loaded; current is null once another scene is.
/// </summary>
public class LevelScene
{
    public const string Name = "Level1";
    public const float FrameTime = 0.05f;

    public static LevelScene current;

    public readonly GameManager gameManager;
    public readonly GameOver gameOver;
    public readonly GameObject player;
    public readonly GameObject endTrigger;
    public readonly FollowPlayer camera;
    public readonly Credits credits;

    private LevelScene()
    {
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<AdsInitialization>();
        ads.AddComponent<BannerAd>();

        GameObject completeLevelUI = new GameObject("LevelComplete");
        completeLevelUI.SetActive(false);
        GameObject gameOverUI = new GameObject("GameOver");
        gameOverUI.SetActive(false);
        GameObject loadingUI = new GameObject("Loading");
        loadingUI.SetActive(false);
        gameOver = gameOverUI.AddComponent<GameOver>();
        gameOver.loadingUI = loadingUI;

        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<AudioSource>();
        gameManager = manager.AddComponent<GameManager>();
        gameManager.completeLevelUI = completeLevelUI;
        gameManager.gameOverUI = gameOverUI;

        endTrigger = new GameObject("END");
        endTrigger.AddComponent<EndTrigger>().gameManager = gameManager;

        player = new GameObject("Player");
        camera = new GameObject("Main Camera").AddComponent<FollowPlayer>();
        camera.player = player.transform;
        camera.offset = new Vector3(0, 2, -5);

        credits = new GameObject("Credits").AddComponent<Credits>();
    }

    /// <summary>Gives the engine the build's scene list and loads the level.</summary>
    public static void Open()
    {
        SceneManager.SetBuildScenes("Menu", Name);
        SceneManager.sceneLoaded += scene => current = scene.name == Name ? new LevelScene() : null;
        SceneManager.LoadScene(Name);
    }

    public static void RunFrames(float seconds)
    {
        for (float time = 0; time < seconds; time += FrameTime)
        {
            Engine.RunFrame(FrameTime);
        }
    }

    public static string Status()
    {
        string status = "-- scene " + SceneManager.GetActiveScene().name + ", saved level " + GameManager.GetLevelProgress();
        if (current != null)
        {
            status += ", music " + (current.gameManager.GetComponent<AudioSource>().isPlaying ? "playing" : "stopped")
                + ", camera at " + current.camera.transform.position + ", showing:"
                + (current.gameManager.completeLevelUI.activeSelf ? " complete" : "")
                + (current.gameManager.gameOverUI.activeSelf ? " game-over" : "")
                + (current.gameOver.loadingUI.activeSelf ? " loading" : "");
        }
        return status;
    }
}
