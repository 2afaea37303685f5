/*
 * Level-selection screen for the ancient mode. Each frame, Update shows the unlocked or locked
 * object for every level button from the PlayerPrefs key "AL" plus index+2, so button 0 checks
 * AL2. Picking a level stores it in the static LevelNumberAncient, shows the loading splash,
 * records the mode and shows ads half a second later. LoadScene saves the target scene name and
 * loads Inventory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LockingManagementAncient : MonoBehaviour {
    bool togleAchievement;
	public GameObject[] LevelsNo;
    /// <summary>
    /// Indexed with the same i as LevelsNo, so it needs at least as many entries.
    /// </summary>
    public GameObject[] LevelLocked;

    public GameObject LoadingSplash;
    // Use this for initialization

    public static int LevelNumberAncient = 1;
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
			if (PlayerPrefs.GetInt ("AL" + (i + 2)) == 1) {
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
        LevelNumberAncient = lvl;
        StartCoroutine("ShowAds");
        LoadingSplash.gameObject.SetActive(true);
        PlayerPrefs.SetString("mode", "ancient");
    }

    public void LoadScene(string scene)
    {
        PlayerPrefs.SetString("scene", scene);
        SceneManager.LoadSceneAsync("Inventory");

    }
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.5f);

        AdsManager.Instance.ShowUnityAddAndAdmob();
    }
}
