/*
 * Boot scene script. Start initializes Unity Ads when supported, starts the StartApp wrapper and
 * loads an ad, then resets the time scale. The Load coroutine waits one second and loads MainMenu
 * asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LoadSplash : MonoBehaviour {

	// Use this for initialization
	void Start () {

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
        Time.timeScale = 1;
        // Started by name, so the coroutine method must keep the name Load.
        StartCoroutine("Load");

    }

    // Update is called once per frame
    void Update () {
	}

    IEnumerator Load()
    {
        yield return new WaitForSeconds(1.0f);
            Debug.Log("run");
            SceneManager.LoadSceneAsync("MainMenu");
       
    }


}
