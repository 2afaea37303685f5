/*
 * Desert level-selection screen. While LevelSelection is active, Update toggles each button's
 * unlocked and locked objects from the PlayerPrefs key "L" plus index+2, so button 0 reads L2.
 * LoadDesertLevel stores the chosen level in the static LevelNumber, saves the mode and scene
 * name, shows the loading splash and starts loading Inventory right away. Start initializes Unity
 * Ads when the platform supports them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LockingManagementDesert : MonoBehaviour {
    public GameObject LevelSelection;
	public GameObject[] LevelsNo;
    public GameObject[] LevelLocked;
    public static int LevelNumber;

    public GameObject LoadingSplash;
    // Use this for initialization
    void Start () {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
        if (LoadingSplash)
        {
            LoadingSplash.gameObject.SetActive(false);
        }

    }
	
	// Update is called once per frame
	void Update () {
		if (LevelSelection.gameObject.activeSelf) {
			for (int i = 0; i < LevelsNo.Length; i++) {
				if (PlayerPrefs.GetInt ("L" + (i + 2)) == 1) {
					LevelsNo [i].gameObject.SetActive (true);
                    LevelLocked[i].gameObject.SetActive (false);
				} else {
					LevelsNo [i].gameObject.SetActive (false);
                    LevelLocked[i].gameObject.SetActive(true);
                }
			}
		}

	}

    public void LoadDesertLevel(int lvl)
    {
        LevelNumber = lvl;
        PlayerPrefs.SetString("mode", "notModern");
        PlayerPrefs.SetString("scene", "Desert");
        StartCoroutine("ShowAds");
        LoadingSplash.gameObject.SetActive(true);
        // Both preferences are written before this call, so they are already saved when the
        // Inventory scene starts loading.
        SceneManager.LoadSceneAsync("Inventory");
    }
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
