/*
 * Drives the in-level UI as a small state machine: the string PanelName picks which of four panels
 * Update shows each frame, and the button handlers change only that string, the time scale and
 * audio muting. During play, Update counts TimeLeft down and refreshes the timer and damage texts,
 * while the pause state shows the score from ScoreManager. Entering game-over or level-complete
 * slows time to 0.2 and mutes every AudioSource once, guarded by togle, which Resume sets back to
 * true. Completing a level writes a PlayerPrefs flag that the Mountain level selection reads, and
 * Next advances LockingManagementMountain.LevelNumberM before reloading the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ControlFreak2;

public class GameMaster1 : MonoBehaviour
{
    public GameObject GamePlayPanel;
    public GameObject PausePanel;
    public GameObject GameOverPanel;
    public GameObject LevelCompletPanel;
    public GameObject LoadingSplash;
    /// <summary>
    /// Current UI state. Update compares it with the four case labels exactly, so any other value
    /// leaves the panels as they are.
    /// </summary>
    public string PanelName;

    public Text TimerTex;
    /// <summary>
    /// Seconds remaining. Awake sets it to 1000, and only the gameplay state subtracts frame time
    /// from it.
    /// </summary>
    public float TimeLeft;

    public Text damageText;
    public Text scoreText;

    /// <summary>
    /// Shown in damageText every gameplay frame. Awake starts it at 100.
    /// </summary>
    public float damage;

    public float PlayerHealth;

    public float health;

    /// <summary>
    /// True until the one-time mute for an end state has run. Start and Resume set it back to true.
    /// </summary>
    public bool togle;
    /// <summary>
    /// Copied from LockingManagementMountain.LevelNumberM in Start and used as the index for the
    /// completion unlock.
    /// </summary>
    public int level;
    /// <summary>
    /// Only the exact string "True" starts the music, so a missing MusicOn key stops it. The time
    /// scale is reset because an earlier scene may have left it slowed or frozen.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetString("MusicOn").Equals("True"))
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }

        TimeLeft = 1000.0f;
        damage = 100;
        Time.timeScale = 1;
       
    }
    // Use this for initialization
    void Start()
    {
        level = LockingManagementMountain.LevelNumberM;
        PanelName = "GamePlayPanel";
        LoadingSplash.gameObject.SetActive(false);
        togle = true;

    }

    // Update is called once per frame
    void Update()
    {

        // Runs every frame, so each state reapplies its panel visibility, and the end states also
        // reapply the 0.2 time scale every frame.
        switch (PanelName)
        {

            case "GamePlayPanel":
                GamePlayPanel.gameObject.SetActive(true);
                PausePanel.gameObject.SetActive(false);
                GameOverPanel.gameObject.SetActive(false);
                LevelCompletPanel.gameObject.SetActive(false);

                TimeLeft -= Time.deltaTime;
                // Example: TimeLeft 75.4 gives min 1 and Sec 15, shown as "01:15".
                float wholeSeconds = Mathf.Round(TimeLeft);
                float min = Mathf.Floor(wholeSeconds / 60);
                float Sec = wholeSeconds % 60;
                TimerTex.text = string.Format("{0:00}:{1:00}", min, Sec);

                damageText.text = damage.ToString();

                break;
            case "PausePanel":
                GamePlayPanel.gameObject.SetActive(false);
                PausePanel.gameObject.SetActive(true);
                GameOverPanel.gameObject.SetActive(false);
                LevelCompletPanel.gameObject.SetActive(false);
                scoreText.text = ScoreManager.Instance.score.ToString();
                break;

            case "GameOverPanel":
                GamePlayPanel.gameObject.SetActive(false);
                PausePanel.gameObject.SetActive(false);
                GameOverPanel.gameObject.SetActive(true);
                LevelCompletPanel.gameObject.SetActive(false);
                Time.timeScale = 0.2f;

                // The guard limits the mute to once per entry, so FindObjectsOfType does not run
                // every frame.
                if (togle)
                {
                    AudioSource[] gos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
                    foreach (AudioSource go in gos)
                        go.mute = true;
                    togle = false;
                }

                break;

            case "LevelCompletPanel":
                GamePlayPanel.gameObject.SetActive(false);
                PausePanel.gameObject.SetActive(false);
                GameOverPanel.gameObject.SetActive(false);
                LevelCompletPanel.gameObject.SetActive(true);
                Time.timeScale = 0.2f;
                if (togle)
                {
                    AudioSource[] gos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
                    foreach (AudioSource go in gos)
                        go.mute = true ;
                    togle = false;
                }
                // Only a level from 0 to 27 matches, and it sets "ML" plus level+1. For example,
                // level 3 writes ML4, which LockingManagementMountain reads for button index 2 (ML
                // + 2+2), unlocking that button. This runs every frame in this state and rewrites
                // the same key.
                for (int i = 0; i < 28; i++)
                {
                    if (i == level)
                        PlayerPrefs.SetInt("ML" + (i + 1), 1);
                }
                break;
        }
    }

    /// <summary>
    /// Mutes all audio and slows time to 0.2 rather than stopping it, then leaves the panel change
    /// to Update through PanelName.
    /// </summary>
    public void PausedHere()
    {
        AudioSource[] gos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource go in gos)
            go.mute = true;
        Time.timeScale = 0.2f;
        PanelName = "PausePanel";
    }
    /// <summary>
    /// Freezes time completely and mutes every AudioSource. SettingBackClicked undoes both.
    /// </summary>
    public void SettingClicked()
    {
        Time.timeScale = 0;
        AudioSource[] gos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource go in gos)
            go.mute = true;

        if (PausePanel.gameObject.activeSelf == false && GameOverPanel.gameObject.activeSelf == false)
        {
        }

    }

    public void SettingBackClicked()
    {
        Time.timeScale = 1;
        AudioSource[] gos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource go in gos)
            go.mute = false;
    }

    /// <summary>
    /// Unmutes everything and restores normal time. PanelName goes back to gameplay only when
    /// PausePanel is active, so from an end state the end panel stays up. Resetting togle lets the
    /// next end state mute again.
    /// </summary>
    public void Resume()
    {
        AudioSource[] gos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource go in gos)
            go.mute = false;
        if (PausePanel.activeSelf == true)
        {
            PanelName = "GamePlayPanel";
        }
        Time.timeScale = 1;
        togle = true;
    }

    /// <summary>
    /// Re-enables every AudioListener, restores time and reloads the active scene by build index,
    /// replacing it.
    /// </summary>
    public void Restart()
    {
        AudioListener[] gos = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
        foreach (AudioListener go in gos)
            go.enabled = true;
        Time.timeScale = 1;

        int scene = SceneManager.GetActiveScene().buildIndex;

        SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);

    }

    /// <summary>
    /// Same audio and time reset as Restart, then loads the scene named MainMenu.
    /// </summary>
    public void MenuBack()
    {
        AudioListener[] gos = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
        foreach (AudioListener go in gos)
            go.enabled = true;
        Time.timeScale = 1;
        SceneManager.LoadSceneAsync("MainMenu");
    }


    /// <summary>
    /// The shared Mountain level number is incremented before the reload, so the reloaded scene's
    /// Start reads the next level.
    /// </summary>
    public void Next()
    {
        LockingManagementMountain.LevelNumberM = LockingManagementMountain.LevelNumberM + 1;
        int scene = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
        Time.timeScale = 1;
    }
    public void RateUS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stuntdrive");
    }

    /// <summary>
    /// Restores only the time scale. Panels and mute state are left unchanged.
    /// </summary>
    public void Continue()
    {
        Time.timeScale = 1;
    }
    /// <summary>
    /// After two seconds of scaled time, switches to the level-complete state, and the next Update
    /// shows that panel.
    /// </summary>
    private IEnumerator WaitFroWhile()
    {
        yield return new WaitForSeconds(2);
        PanelName = "LevelCompletPanel";
    }

    /// <summary>
    /// After two seconds of scaled time, switches to the game-over state.
    /// </summary>
    private IEnumerator WaitFroWhileOver()
    {
        yield return new WaitForSeconds(2);
        PanelName = "GameOverPanel";
    }

    private void ShowAds()
    {
    }
}
