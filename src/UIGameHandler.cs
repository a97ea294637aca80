/*
 * Runs the in-game HUD. Start sets lives, coins and wave, and Update copies those public fields
 * into text every frame and starts game over once lives reach zero. SetTime multiplies a pause
 * factor by a speed factor to get Time.timeScale. A coroutine shows the wave banner for a short
 * time behind a blocking overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class UIGameHandler : MonoBehaviour {

    [Header("TM")]
    [SerializeField] private TextMeshProUGUI lives_TM;
    [SerializeField] private TextMeshProUGUI Hcoins_TM;
    [SerializeField] private TextMeshProUGUI wave_TM;
    [SerializeField] private TextMeshProUGUI waveNumberTM;

    [Header("Blocks")]
    [SerializeField] private GameObject pauseMenuBlock_obj;
    [SerializeField] private GameObject gameOverBlock_obj;
    [SerializeField] private GameObject wavePanel_obj;

    [Header("Objects")]
    [SerializeField] private GameObject buildTowers_obj;
    [SerializeField] private GameObject gameOverUI_obj;
    [SerializeField] private GameObject plotGreen_obj;
    [SerializeField] private GameObject leftcloud_obj;
    [SerializeField] private GameObject rightCloud_obj;
    [SerializeField] private GameObject wave_obj;

    [Header("Values")]
    [SerializeField] public int lives;
    [SerializeField] public int Hcoins;
    [SerializeField] public int wave;
    [SerializeField] public int timeScaler;
    [SerializeField] public int timeSpeed;

    /// <summary>
    /// Set once game over runs, so Update stops calling CheckGameOver.
    /// </summary>
    bool isGameOver;
    /// <summary>
    /// Records a user pause, so popups that resume through SetTime(5) leave the game paused.
    /// </summary>
    bool isPaused;

    // Start is called before the first frame update
    void Start()
    {
        timeScaler = 1;
        timeSpeed = 1;
        SetupValues();
        SetupBuildTowers();
        SetupPlotGreen();
        StartCoroutine(DisplayWave());
    }

    // Update is called once per frame
    void Update()
    {
        if(!isGameOver)
        {
            CheckGameOver();
        }

        // Runs even after game over, so values changed by other code still appear on screen.
        UpdateValues();
    }

    void SetupValues()
    {
        lives = 10;
        lives_TM.text = lives.ToString();

        Hcoins = 1000;
        Hcoins_TM.text = Hcoins.ToString();

        wave = 1;
        // "D2" pads to two digits, so wave 1 shows as "01".
        wave_TM.text = wave.ToString("D2");
    }

    void UpdateValues()
    {
        lives_TM.text = lives.ToString();
        Hcoins_TM.text = Hcoins.ToString();
        wave_TM.text = wave.ToString("D2");
    }

    void CheckGameOver()
    {
        // Only a value of exactly zero starts game over; lives below zero do not.
        if(lives == 0)
        {
            GameOverSetup();
        }
    }

    void GameOverSetup()
    {
        isGameOver = true;
        // Stops scaled time, which also stalls coroutines that wait in scaled seconds.
        Time.timeScale = 0f;
        gameOverBlock_obj.SetActive(true);
        gameOverUI_obj.SetActive(true);
    }
    public void PlayADS() {

        Debug.Log("ADS are being Displayed!");

    }

    /// <summary>
    /// Codes 0 and 1 pause and resume for the user, 2 and 3 set normal or double speed, 4 pauses
    /// for popups without marking a user pause, and 5 restores the user's pause state.
    /// </summary>
    public void SetTime(int time)
    {
        if(time == 0)
        {
            timeScaler = 0;
            isPaused = true;
        }
        if(time == 1)
        {
            timeScaler = 1;
            isPaused = false;
        }
        if(time == 2)
        {
            timeSpeed = 1;
        }
        if(time == 3)
        {
            timeSpeed = 2;
        }
        if(time == 4) //for our other pauses
        {
            timeScaler = 0;
        }
        if(time == 5) // for resume using other popups
        {
            if(isPaused)
            {
                timeScaler = 0;
            }
            else
            {
                timeScaler = 1;
            }
        }

        // Example: paused at double speed gives 0*2 = 0, and resuming gives 1*2 = 2.
        Time.timeScale = timeScaler * timeSpeed;
    }

    public void EnablePauseMenuBlock()
    {
        pauseMenuBlock_obj.SetActive(true);
    }

    public void DisablePauseMenuBlock()
    {
        pauseMenuBlock_obj.SetActive(false);
    }

    void SetupBuildTowers()
    {
        // The object ends up inactive, and its Awake runs during the brief activation if it had
        // not run already.
        buildTowers_obj.SetActive(true);
        buildTowers_obj.SetActive(false);
    }
    void SetupPlotGreen()
    {
        plotGreen_obj.SetActive(true);
        plotGreen_obj.SetActive(false);
    }

    IEnumerator DisplayWave()
    {
        waveNumberTM.text = "WAVE " + wave.ToString("D2");
        // Reuses the game-over blocker to cover the screen while the banner shows.
        gameOverBlock_obj.SetActive(true);
        wavePanel_obj.SetActive(true);
        wave_obj.SetActive(true);
        // WaitForSeconds counts scaled time, so at speed 2 the banner lasts one real second and at
        // scale 0 it stays up.
        yield return new WaitForSeconds(2);
        gameOverBlock_obj.SetActive(false);
        wavePanel_obj.SetActive(false);
        wave_obj.SetActive(false);
    }
}
