/*
 * Jungle level-selection screen. While LevelSelection is active, Update toggles each button's
 * unlocked and locked objects from the PlayerPrefs key "JL" plus index+2, so button 0 reads JL2.
 * LoadJungleLevel stores the level in the static LevelNumberJ, saves the scene and mode, shows the
 * loading splash and loads Inventory. Start initializes Unity Ads when supported.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LockingManagementJungle : MonoBehaviour {
    public GameObject LevelSelection;
	public GameObject[] LevelsNo;
    public GameObject[] LevelLocked;
    public static int LevelNumberJ;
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
				if (PlayerPrefs.GetInt ("JL" + (i + 2)) == 1) {
					LevelsNo [i].gameObject.SetActive (true);
                    LevelLocked[i].gameObject.SetActive (false);
                }
                else
                {
					LevelsNo [i].gameObject.SetActive (false);
                    LevelLocked[i].gameObject.SetActive(true);
                }
			}
		}

    }

    public void LoadJungleLevel(int lvl)
    {
        LevelNumberJ = lvl;
        StartCoroutine("ShowAds");
        PlayerPrefs.SetString("scene", "Jungle");
        PlayerPrefs.SetString("mode", "notModern");

        LoadingSplash.gameObject.SetActive(true);
        // Uses the legacy Application.LoadLevel, which does not load asynchronously like the
        // LoadSceneAsync calls in the other selection screens.
        Application.LoadLevel("Inventory");
    }
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
