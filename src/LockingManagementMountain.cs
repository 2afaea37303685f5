/*
 * Mountain level-selection screen. While LevelSelection is active, Update toggles each button's
 * unlocked and locked objects from the PlayerPrefs key "ML" plus index+2, so button 0 reads ML2.
 * These keys are written by GameMaster1 when a level is completed. LoadMountainLevel stores the
 * level in the static LevelNumberM, which GameMaster1 reads, then saves the scene and mode, shows
 * the splash and loads Inventory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LockingManagementMountain : MonoBehaviour {
    public GameObject LevelSelection;
	public GameObject[] LevelsNo;
    public GameObject[] LevelLocked;
    /// <summary>
    /// Shared with GameMaster1, which reads it in Start and increments it in Next, so it carries
    /// the level across scene loads.
    /// </summary>
    public static int LevelNumberM;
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
				if (PlayerPrefs.GetInt ("ML" + (i + 2)) == 1) {
					LevelsNo [i].gameObject.SetActive (true);
                    LevelLocked[i].gameObject.SetActive (false);
				} else {
					LevelsNo [i].gameObject.SetActive (false);
                    LevelLocked[i].gameObject.SetActive (true);

                }
			}
		}
    }

    public void LoadMountainLevel(int lvl)
    {
        LevelNumberM = lvl;
        StartCoroutine("ShowAds");
        PlayerPrefs.SetString("scene", "Mountain");
        PlayerPrefs.SetString("mode", "notModern");
        LoadingSplash.gameObject.SetActive(true);
        Application.LoadLevel("Inventory");
    }
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
