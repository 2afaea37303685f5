/*
 * Keeps a Dropdown in step with the I2 Localization language. Start maps the current language name
 * to an option index from 0 (English) to 10 (Filipino), and languageSelect maps the chosen index
 * back to the name and sets LocalizationManager.CurrentLanguage. Both chains must list the same
 * names in the same order, matching the order of the Dropdown's options.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SelectLanguage : MonoBehaviour {

    /// <summary>
    /// Its options must follow the index order used by both chains below.
    /// </summary>
    public Dropdown D;
    // Use this for initialization
    void Start()
    {
        // A language that is not in this list leaves the dropdown at whatever value it already
        // had.
        if (LocalizationManager.CurrentLanguage == "English")
        {
            this.D.value = 0;
        }
        else if (LocalizationManager.CurrentLanguage == "Spanish")
        {
            this.D.value = 1;
        }
        else if (LocalizationManager.CurrentLanguage == "French")
        {
            this.D.value = 2;
        }
        else if (LocalizationManager.CurrentLanguage == "Portuguese")
        {
            this.D.value = 3;
        }
        else if (LocalizationManager.CurrentLanguage == "Russian")
        {
            this.D.value = 4;
        }
        else if (LocalizationManager.CurrentLanguage == "Thai")
        {
            this.D.value = 5;
        }
        else if (LocalizationManager.CurrentLanguage == "Vietnamese")
        {
            this.D.value = 6;
        }
        else if (LocalizationManager.CurrentLanguage == "Indonesian")
        {
            this.D.value = 7;
        }
        else if (LocalizationManager.CurrentLanguage == "Korean")
        {
            this.D.value = 8;
        }
        else if (LocalizationManager.CurrentLanguage == "Japanese")
        {
            this.D.value = 9;
        }
        else if (LocalizationManager.CurrentLanguage == "Filipino")
        {
            this.D.value = 10;
        }
    }
    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Reads the current dropdown index. An index outside 0 to 10 leaves the language unchanged.
    /// For example, index 3 sets Portuguese, and Start maps Portuguese back to 3, so the two
    /// methods round-trip.
    /// </summary>
    public void languageSelect()
    {
        if (this.D.value == 0)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "English";
  
        }
        else if (this.D.value == 1)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Spanish";
        }
        else if (this.D.value == 2)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "French";
        }
        else if (this.D.value == 3)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Portuguese";
        }
        else if (this.D.value == 4)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Russian";
        }
        else if (this.D.value == 5)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Thai";
        }
        else if (this.D.value == 6)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Vietnamese";
        }
        else if (this.D.value == 7)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Indonesian";
        }
        else if (this.D.value == 8)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Korean";
        }
        else if (this.D.value == 9)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Japanese";
        }
        else if (this.D.value == 10)
        {
            I2.Loc.LocalizationManager.CurrentLanguage = "Filipino";
        }

    }
}
