/*
 * Button actions: Quit closes the application, and RestartGame clears the saved level progress
 * before loading the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{

    public void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

    public void RestartGame()
    {
        Debug.Log("Quit");
        GameManager.ResetLevelProgress();
        SceneManager.LoadScene("Menu");
    }


}
