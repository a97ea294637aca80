/*
 * Loads scenes by build index, quits the app and keeps the screen from sleeping. SceneLoader and
 * GoToForestScene reset Time.timeScale to 1 so a paused game resumes; the two main-scene loaders
 * leave it as it is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSceneManager : MonoBehaviour
{
    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    public void SceneLoader(int sceneIndex)
    {
        SceneManager.LoadScene(sceneIndex);
        Time.timeScale = 1;
    }

    public void GoToMainScene()
    {
        SceneManager.LoadSceneAsync(0);
    }
    public void GoToForestScene()
    {
        SceneManager.LoadSceneAsync(1);
        Time.timeScale = 1;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void ReturnToMainScene()
    {
        SceneManager.LoadSceneAsync(0);
    }
    public void Testing()
    {
        Debug.Log("clicked!");
    }
}
