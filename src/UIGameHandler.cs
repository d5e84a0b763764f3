/*
 * Holds lives, Hcoins and wave, shows them in text fields, and controls game time. Start sets the
 * initial values, prepares the plots, shows the wave banner and starts an FPS readout. Each lost
 * life shakes the camera and flashes the beehive; zero lives freezes time and opens the game over
 * UI. Time scale is a pause factor times a speed factor, set by numbered codes.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIGameHandler : MonoBehaviour
{
    [Header("Instances")]
    [SerializeField] private CameraManager cameraManager;

    [Header("TM")]
    [SerializeField] private TextMeshProUGUI lives_TM;
    [SerializeField] private TextMeshProUGUI Hcoins_TM;
    [SerializeField] private TextMeshProUGUI wave_TM;
    [SerializeField] private TextMeshProUGUI waveNumberTM;
    [SerializeField] private TextMeshProUGUI FPS_TM;

    [Header("Blocks")]
    [SerializeField] private GameObject Ground_Block;
    [SerializeField] private GameObject Dark_BG;

    [Header("Objects")]
    [SerializeField] private GameObject WAVE_PANEL;
    [SerializeField] private GameObject buildTowers_obj;
    [SerializeField] private GameObject gameOverUI_obj;
    [SerializeField] private GameObject plotGreen_obj;
    [SerializeField] private GameObject edit_obj;
    [SerializeField] private GameObject BeehiveNormal_obj;

    [Header("Values")]
    [SerializeField] public int lives;
    [SerializeField] public int Hcoins;
    [SerializeField] public int wave;
    /// <summary>
    /// Pause factor, 0 or 1, multiplied by timeSpeed for Time.timeScale.
    /// </summary>
    [SerializeField] public int timeScaler;
    [SerializeField] public int timeSpeed;
        /// <summary>
        /// Remembers the last explicit pause or resume so code 5 can restore it.
        /// </summary>
        bool isPaused;

    private SpriteRenderer Beehive_SR;
    private Animator Beehive_anim;
    private void Start()
    {
        Beehive_SR = BeehiveNormal_obj.GetComponent<SpriteRenderer>();
        Beehive_anim = BeehiveNormal_obj.GetComponent<Animator>();
        timeScaler = 1;
        timeSpeed = 1;
        SetupValues();
        SetupBuildTowers();
        SetupPlotGreen();
        StartCoroutine(DisplayWave());
        StartCoroutine(UpdateFPS());
    }

    private void SetupValues()
    {
        lives = 10;
        lives_TM.text = lives.ToString();
        Hcoins = 10000;
        Hcoins_TM.text = Hcoins.ToString();
        wave = 1;
        wave_TM.text = wave.ToString("D2");
    }

    public void UpdateHcoinsTM()
    {
        Hcoins_TM.text = Hcoins.ToString();
    }

    public void CheckGameOver()
    {
        lives--;
        lives_TM.text = lives.ToString();

        // Only an exact drop to zero triggers game over; the hit feedback below still runs on that
        // call.
        if (lives == 0)
        {
            GameOverSetup();
        }

        StartCoroutine(HitBeehive());
    }

    IEnumerator HitBeehive()
    {
        cameraManager.ShakeCamera(0.01f, 0.05f, 5, true);
        Beehive_anim.Play("Beehive_Hit_Animator");
        Beehive_SR.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        Beehive_SR.color = Color.white;
    }

    private void GameOverSetup()
    {
        // A time scale of 0 stops scaled time for the whole game, including WaitForSeconds waits.
        Time.timeScale = 0f;
        Ground_Block.SetActive(true);
        Dark_BG.SetActive(true);
        edit_obj.SetActive(false);
        gameOverUI_obj.SetActive(true);
        cameraManager.enabled = false;
    }

    public void PlayADS()
    {
        Debug.Log("ADS are being Displayed!");
    }

    public void SetTime(int time)
    {
        if (time == 0) { timeScaler = 0; isPaused = true; }
        if (time == 1) { timeScaler = 1; isPaused = false; }
        if (time == 2) { timeSpeed = 1; }
        if (time == 3) { timeSpeed = 2; }
        // Code 4 zeroes time without touching isPaused, so a later code 5 returns to whatever 0 or
        // 1 last set.
        if (time == 4) { timeScaler = 0; }
        if (time == 5) 
        { 
            if(isPaused == true) { timeScaler = 0; } 
            else { timeScaler = 1; } 
        }

        // Resumed at double speed gives 1 × 2 = 2; paused gives 0 whatever the speed.
        Time.timeScale = timeScaler * timeSpeed;
    }

    public void EnablePauseMenuBlock()
    {
        Ground_Block.SetActive(true);
    }

    public void DisablePauseMenuBlock()
    {
        Ground_Block.SetActive(false);
    }

    private void SetupBuildTowers()
    {
        buildTowers_obj.GetComponent<BuildTower>().SetupPlots();
    }

    private void SetupPlotGreen()
    { 
        plotGreen_obj.SetActive(true); 
        // Turning it on and straight off runs Awake and OnEnable the first time, then leaves it
        // hidden.
        plotGreen_obj.SetActive(false);
    }

    private IEnumerator DisplayWave()
    {
        waveNumberTM.text = "WAVE " + wave.ToString("D2");
        // The ground block stays active for the 3.25 seconds the wave panel shows.
        Ground_Block.SetActive(true);
        WAVE_PANEL.SetActive(true);

        yield return new WaitForSeconds(3.25f);
        Ground_Block.SetActive(false);
        WAVE_PANEL.SetActive(false);
    }

    private IEnumerator UpdateFPS()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so while time scale is 0 the readout stops
            // refreshing.
            yield return new WaitForSeconds(0.1f);

            float fps = 1.0f / Time.unscaledDeltaTime;

            FPS_TM.text = fps.ToString("00");
        }
    }
}
