/*
 * Shows the loading screen and loads the scene at build index LevelManager.map in the background.
 * Until loading is done, it spins the screen's second child around its first child each frame.
 * Time.timeScale is reset to 1 because the spin is scaled by Time.deltaTime, which is 0 while the
 * game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AsyncLoader : MonoBehaviour
{
    [SerializeField] private LevelManager levelManager;
    [SerializeField] private int rotationSpeed;
    [SerializeField] private Transform LOADING_SCREEN;
    Transform bee, midPos;
    void Start()
    {
        SelectScene();   
    }

    private void SelectScene()
    {
        midPos = LOADING_SCREEN.GetChild(0);
        bee = LOADING_SCREEN.GetChild(1);
        LOADING_SCREEN.gameObject.SetActive(true);
        StartCoroutine(LoadLevelAsync(levelManager.map));
        Time.timeScale = 1;
    }

    IEnumerator LoadLevelAsync(int sceneLevel)
    {
       AsyncOperation loadOperation =  SceneManager.LoadSceneAsync(sceneLevel);

       while(!loadOperation.isDone)
       {
           bee.RotateAround(midPos.position, Vector3.forward, rotationSpeed * Time.deltaTime);
           yield return null;
       }

    }
}
