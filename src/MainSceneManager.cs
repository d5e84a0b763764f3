/*
 * Keeps the screen awake and loads scenes by build index, or quits. Both loaders reset
 * Time.timeScale to 1 so a paused game does not stay paused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSceneManager : MonoBehaviour
{
 

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    public void SceneLoader( int sceneIndex)
    {
        SceneManager.LoadScene(sceneIndex);
        Time.timeScale =  1;
    }

    public void GoToMainScene()
    {
        SceneManager.LoadSceneAsync(0);
        Time.timeScale =  1;
    }

    public void ExitGame()
    {
        Application.Quit();
    }



}
