/*
 * Handles the end of a level. CompleteLevel stops the music, shows the completion UI, saves the
 * next build index as progress and opens a rating prompt. EndGame stops the music once and shows
 * the game-over UI after restartDelay seconds. Progress is one PlayerPrefs integer, read and
 * cleared through the static methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    public const string LEVEL_PROGRESS = "level_progress";
    bool gameHasEnded = false;
    public GameObject completeLevelUI;
    public GameObject gameOverUI;


    public float restartDelay = 1f;

    public void CompleteLevel()
    {
        GetComponent<AudioSource>().Stop();
        completeLevelUI.SetActive(true);

        SaveLevelProgress(SceneManager.GetActiveScene().buildIndex + 1);
        ShowRateUsDialog();
    }

    public void EndGame()
    {

        // Runs only once per instance, and never after the level-complete UI is active, so a late
        // EndGame after completion is ignored.
        if (!gameHasEnded && !completeLevelUI.activeSelf)
        {
            gameHasEnded = true;
            GetComponent<AudioSource>().Stop();

            Debug.Log("GAME OVER");


            // Restart is called by name after the delay. With restartDelay 1, the game-over UI
            // appears one second later.
            Invoke("Restart", restartDelay);
        }


    }

    public void NavigateToHomeScreen()
    {
        SceneManager.LoadScene("Menu");
    }

    void Restart()
    {
        gameOverUI.SetActive(true);
    }

    void SaveLevelProgress(int level) {
        PlayerPrefs.SetInt(LEVEL_PROGRESS, level);
    }

    public static int GetLevelProgress()
    {
        if (PlayerPrefs.HasKey(LEVEL_PROGRESS)) {
            return PlayerPrefs.GetInt(LEVEL_PROGRESS);
        }
        // With nothing saved, progress defaults to the level after the active scene. For example,
        // build index 2 gives 3.
        return SceneManager.GetActiveScene().buildIndex + 1;
    }

    public static void ResetLevelProgress() {
        PlayerPrefs.DeleteKey(LEVEL_PROGRESS);
    }

    private void ShowRateUsDialog()
    {
        PaperPlaneTools.RateBox.Instance.Show(LocalizationManager.instance.GetLocalizedValue("rate_title"),
            LocalizationManager.instance.GetLocalizedValue("rate_message"),
            LocalizationManager.instance.GetLocalizedValue("rate_button_title"),
            LocalizationManager.instance.GetLocalizedValue("rate_postpone_button_title"));
    }

}
