/*
 * Loads sensitivity, volume, mid-air collisions and difficulty from PlayerPrefs into the settings
 * controls in Start, and the public handlers write each changed value straight back. Difficulty is
 * saved as the int value of the Difficulty enum, and the three difficulty toggles act as one
 * choice. Booleans are kept as the ints 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour {
    //preference strings
    public const string CONTROL_SENSITIVITY_PREF = "control sensitivity";
    public const string SOUND_VOLUME_PREF = "sound volume";
    public const string MID_AIR_COLLISIONS_PREF = "mid air collisions";
    
    public const string DIFFICULY_PREF = "difficulty";
    
    public const string MAX_BASES_PREF = "max bases";
    
    public const string LITE_VERSION_PREF = "lite version";
    
    public const string HIGH_SCORE_EASY_PREF = "high score easy";
    public const string HIGH_SCORE_DEFAULT_PREF = "high score default";
    public const string HIGH_SCORE_DIFFICULT_PREF = "high score difficult";
    
    
    
    //ui components
    public Slider controlSlider;
    public Slider volumeSlider;

    public Toggle collisionToggle;
    
    public Toggle easyDifficulty;
    public Toggle mediumDifficulty;
    public Toggle hardDifficulty;
    
    private Difficulty currentDifficulty = Difficulty.medium; //set to 1, which is the default value
    
    // Use this for initialization
    void Start() {

        // If a saved int matches none of easy, medium or hard, all three toggles start off.
        int difficulty = PlayerPrefs.GetInt(DIFFICULY_PREF, 1);
        
        currentDifficulty = (Difficulty) difficulty;
        
        bool easy = (currentDifficulty == Difficulty.easy);
        bool medium = (currentDifficulty == Difficulty.medium);
        bool hard = (currentDifficulty == Difficulty.hard);
        
        // Assigning isOn or value raises any onValueChanged listeners, so Start should only write
        // back the values it has just read.
        easyDifficulty.isOn = easy;
        mediumDifficulty.isOn = medium;
        hardDifficulty.isOn = hard;
        
        
        controlSlider.value = PlayerPrefs.GetFloat(CONTROL_SENSITIVITY_PREF, 0.5f);
        volumeSlider.value = PlayerPrefs.GetFloat(SOUND_VOLUME_PREF, 1f);
        // Passes false, overriding getBoolPref's own default of true, so collisions start off when
        // nothing is saved.
        collisionToggle.isOn = getBoolPref(MID_AIR_COLLISIONS_PREF, false);
    }
    

    //executed when sliders get updated
    public void OnChangeControlSensitivity(float value) {
        setPref(CONTROL_SENSITIVITY_PREF, value);
    }
    
    public void OnChangeSoundVolume(float value) {
        setPref(SOUND_VOLUME_PREF, value);
    }

    public void onToggleCollisions(bool state) {
        setPref(MID_AIR_COLLISIONS_PREF, state);
    }

    public void onToggleEasyDifficulty(bool state) {
        // A toggle turning off is ignored, so switching difficulty saves only once, from the
        // toggle that turned on.
        if (state) {
            setDifficulty(Difficulty.easy);
        }
    }
    
    public void onToggleMediumDifficulty(bool state) {
        if (state) {
            setDifficulty(Difficulty.medium);
        }
    }

    public void onToggleHardDifficulty(bool state) {
        if (state) {
            setDifficulty(Difficulty.hard);
        }

    }


    private void setDifficulty(Difficulty difficulty) {
        currentDifficulty = difficulty;
        // Saved as the enum's int, the form Start casts back.
        setPref(DIFFICULY_PREF, (int) difficulty);
    }
    
    



    
    //preference write functions    
    private void setPref(string key, int value) {
        PlayerPrefs.SetInt(key, value);
    }
    
    private void setPref(string key, float value) {
        PlayerPrefs.SetFloat(key, value);
    }
    
    private void setPref(string key, string value) {
        PlayerPrefs.SetString(key, value);
    }

    private void setPref(string key, bool value) {
        // Saves true as 1 and false as 0.
        PlayerPrefs.SetInt(key, System.Convert.ToInt32(value));
    }


    //preference read functions
    private bool getBoolPref(string key, bool defaultValue = true) {
        // Any nonzero saved int reads as true, and a missing key reads as the default, stored as 0
        // or 1.
        return System.Convert.ToBoolean(PlayerPrefs.GetInt(key, System.Convert.ToInt32(defaultValue)));
    }

}
