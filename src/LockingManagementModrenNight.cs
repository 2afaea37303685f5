/*
 * Level selection for the modern night mode. Each frame, Update sets every button's unlocked or
 * locked object from the PlayerPrefs key "MMLN" plus index+2, so button 0 reads MMLN2. LoadLevel1
 * stores the level in the static LevelNumberMMN, shows the splash, records the mode and shows ads
 * after half a second. LoadScene places an AdMob native banner, saves the scene name and loads
 * Inventory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LockingManagementModrenNight : MonoBehaviour {
    bool togleAchievement;
    public GameObject[] LevelsNo;
    public GameObject[] LevelLocked;

    public GameObject LoadingSplash;
    // Use this for initialization

    public static int LevelNumberMMN = 1;
    void Start () {
        togleAchievement = true;
        if (LoadingSplash)
        {
            LoadingSplash.gameObject.SetActive(false);
        }
        
    }
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < LevelsNo.Length; i++) {
			if (PlayerPrefs.GetInt ("MMLN" + (i + 2)) == 1) {
				LevelsNo [i].gameObject.SetActive (true);
                LevelLocked[i].gameObject.SetActive(false);
			} else {
				LevelsNo [i].gameObject.SetActive (false);
                LevelLocked[i].gameObject.SetActive(true);
            }
		}
    }

    public void LoadLevel1(int lvl)
    {
        LevelNumberMMN = lvl;
        StartCoroutine("ShowAds");
        LoadingSplash.gameObject.SetActive(true);
        PlayerPrefs.SetString("mode", "modernNight");
    }

    public void LoadScene(string scene)
    {
        // The banner name Native3 must match the one MenuManager.Start removes, or the banner
        // stays up in the menu.
        admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(600, 170), admob.AdPosition.BOTTOM_CENTER, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID_3", "Native3");
        PlayerPrefs.SetString("scene", scene);
        SceneManager.LoadSceneAsync("Inventory");

    }
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.5f);

        AdsManager.Instance.ShowUnityAddAndAdmob();
    }
}
