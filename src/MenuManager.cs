/*
 * Main menu controller. Start sets up StartApp ads, resets time, places two AdMob native banners
 * in the top corners and removes the Native3 banner and the default banner. Update opens the quit
 * prompt when Escape is held and mutes audio; yes quits, and No unmutes and shows a StartApp ad.
 * ShowRewardedAd plays a Unity Ads rewarded video, and HandleShowResult adds 200 to the score only
 * when the video finished.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuManager : MonoBehaviour {
    public GameObject escape;
    public GameObject setting;
    public GameObject Level;
    public GameObject chekConnection;
    // Use this for initialization
    void Start () {
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
		Time.timeScale = 1;
        
        admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(300, 80), admob.AdPosition.TOP_LEFT, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID_1", "Native1");
        admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(300, 80), admob.AdPosition.TOP_RIGHT, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID_2", "Native2");
        admob.Admob.Instance().removeNativeBanner("Native3");
        admob.Admob.Instance().removeBanner("defaultBanner");

    }
	
	// Update is called once per frame
	void Update () {
        // GetKey is true on every frame the key is held, so this block runs again for as long as
        // Escape stays down.
        if (ControlFreak2.CF2Input.GetKey(KeyCode.Escape))
        {
            escape.gameObject.SetActive(true);
            setting.gameObject.SetActive(false);
            // Mutes only when both SoundOn and MusicOn are exactly "True". No uses the same test
            // to unmute, so the two stay paired.
            if (PlayerPrefs.GetString("SoundOn").Equals("True") && PlayerPrefs.GetString("MusicOn").Equals("True"))
            {
                AudioSource[] gos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
                foreach (AudioSource go in gos)
                    go.mute = true;
            }
        }
	}

	public void Showroom()
	{
		Application.LoadLevel ("Inventory");
	}
	public void yes()
	{
		Application.Quit();
	}

	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}

	public void Rateus()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.safarihunting");
	}


	public void No()
	{
        if (PlayerPrefs.GetString("SoundOn").Equals("True") && PlayerPrefs.GetString("MusicOn").Equals("True"))
        {
            AudioSource[] gos = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource go in gos)
                go.mute = false;
        }
        // Loading after showing keeps an ad ready for the next call.
        StartApp.StartAppWrapper.showAd();
		StartApp.StartAppWrapper.loadAd();

    }

    public void ShowStartApp()
    {
        StartApp.StartAppWrapper.showAd();
        StartApp.StartAppWrapper.loadAd();
    }

    public void ShowRewardedAd()
    {
        // When no ad is ready in that zone, the connection-check panel is shown instead of the
        // video.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideoZone", options);
        }
        else
        {
            chekConnection.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// Only Finished gives a reward, through ScoreManager.AddScore, which also saves the score.
    /// Skipped and failed results are only logged.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    { 
        switch (result)
        {
            case ShowResult.Finished:

                Debug.Log("The ad was successfully shown.");
                ScoreManager.Instance.AddScore(200);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
