using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows an interstitial between screens: a Unity Ads video when one is ready, else AdMob's.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private static AdsManager _Instance;
    public static AdsManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<AdsManager>();
            }
            return _Instance;
        }
    }

    public void ShowUnityAddAndAdmob()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video", new ShowOptions());
        }
        else
        {
            admob.Admob.Instance().showInterstitial();
        }
    }
}
