/*
 * Keeps the score behind a lazily found singleton: Instance caches the first ScoreManager found in
 * the scene. Start loads the saved value from the HightScore key. AddScore, MinusScore and Update
 * all write the score to the text and save it, so it is saved on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public int score;
    public Text scoreText;
    private static ScoreManager _Instance;
    public static ScoreManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<ScoreManager>();
            }
            return _Instance;
        }
    }
    // Use this for initialization
    void Start()
    {
        score = PlayerPrefs.GetInt("HightScore");
    }

    // Update is called once per frame
    void Update()
    {

        UpdateScore();

    }

    public void AddScore(int newScoreValue)
    {
        score += newScoreValue;
        UpdateScore();
    }
    public void MinusScore(int newvalue)
    {
        // No lower limit is applied, so a negative result is shown and saved as it is.
        score -= newvalue;
        UpdateScore();

    }

    void UpdateScore ()
    {
        scoreText.text = score.ToString();
        
            PlayerPrefs.SetInt("HightScore", score);
            PlayerPrefs.Save();
        
    }
}
