/*
 * Manages the sound and music settings, stored as the strings "True" or "False" under SoundOn and
 * MusicOn. Start normalizes both keys, writing "True" for anything except "False" (including a
 * missing key), and saves them. Update then applies them every frame: SoundOn enables or disables
 * every AudioListener, and MusicOn plays or pauses this object's AudioSource, with the matching
 * on/off buttons shown. SoundOnOff and MusicOnOff flip the stored string and the buttons, and
 * Update applies the audio change on the next frame.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

    public GameObject SoundOn;
    public GameObject SoundOff;

    public GameObject MusicOn;
    public GameObject MusicOff;
    // Use this for initialization
    void Start () {
        // Playback starts in every case. If music is off, the next Update pauses it.
        GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetString("MusicOn").Equals("False"))
        {
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
        }
        else
        {

            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.GetString("SoundOn").Equals("False"))
        {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else
        {

            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }

    }

    // Update is called once per frame
    void Update () {
        // With every listener disabled nothing is heard, whatever the AudioSources do. GameMaster1
        // re-enables the listeners before it changes scenes.
        if (PlayerPrefs.GetString("SoundOn").Equals("True"))
        {
            SoundOn.gameObject.SetActive(true);
            SoundOff.gameObject.SetActive(false);
            AudioListener[] gos = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
            foreach (AudioListener go in gos)
                go.enabled = true;
        }
        else if (PlayerPrefs.GetString("SoundOn").Equals("False"))
        {
            SoundOn.gameObject.SetActive(false);
            SoundOff.gameObject.SetActive(true);

            AudioListener[] gos = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
            foreach (AudioListener go in gos)
                go.enabled = false;
        }


        if (PlayerPrefs.GetString("MusicOn").Equals("True"))
        {
            MusicOn.gameObject.SetActive(true);
            MusicOff.gameObject.SetActive(false);

            // The isPlaying check keeps Play from being called again on every frame.
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }

        }
        else if (PlayerPrefs.GetString("MusicOn").Equals("False"))
        {
            MusicOn.gameObject.SetActive(false);
            MusicOff.gameObject.SetActive(true);
            if (GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Pause();
            }
        }

    }

    /// <summary>
    /// Only the exact strings "True" and "False" are handled. Any other value leaves the buttons
    /// and the preference unchanged.
    /// </summary>
    public void SoundOnOff()
    {
        if (PlayerPrefs.GetString("SoundOn").Equals("True"))
        {
            SoundOn.gameObject.SetActive(false);
            SoundOff.gameObject.SetActive(true);
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetString("SoundOn").Equals("False"))
        {
            SoundOn.gameObject.SetActive(true);
            SoundOff.gameObject.SetActive(false);
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Same toggle as SoundOnOff for the MusicOn key. Update then pauses or plays the track.
    /// </summary>
    public void MusicOnOff()
    {
        if (PlayerPrefs.GetString("MusicOn").Equals("True"))
        {
            MusicOn.gameObject.SetActive(false);
            MusicOff.gameObject.SetActive(true);
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetString("MusicOn").Equals("False"))
        {
            MusicOn.gameObject.SetActive(true);
            MusicOff.gameObject.SetActive(false);
            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();
        }
    }
}
