/*
 * Runs a settings panel for audio volume, difficulty and controller type, backed by PlayerPrefs.
 * Start loads saved values, and the sliders drive an AudioMixer and percent labels. Difficulty and
 * controller type step through fixed ranges and clamp themselves by one recursive call. OK saves
 * to PlayerPrefs and then reuses Cancel, which reloads the saved slider values, clears the parent
 * UI_Contorler's flag and hides the panel. Input buttons read in Update trigger the same commands
 * as the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;

public class SystmSettingContorl : MonoBehaviour {
    public Slider sldMaster;
    public Slider sldMusic;
    public Slider sldSFX;

    public TMP_Text txtMasterValuem;
    public TMP_Text txtMusicValuem;
    public TMP_Text txtSFXValuem;

    public AudioMixer TheAudioMixter;
    public TMP_Text lblDiffecality;
    public TMP_Text lblControllerType;
    /// <summary>
    /// Difficulty index from 0 to 3, default 1 (normal); DisplayHardness pulls any value outside
    /// that range back in.
    /// </summary>
    private int HardnessLevel = 1;
    /// <summary>
    /// Controller type: 0 is keyboard, 1 is joystick, 2 is two players; ChangeControlSetting clamps
    /// it to that range.
    /// </summary>
    private int ControlerTypeID = 0;

    public GameObject pnlJoisticControl;
    public GameObject pnlKeyboardControl;
    public GameObject pnlTwoPlayersContorls;


    // Start is called before the first frame update
    void Start() {
        // Only the master key is checked; the music and SFX keys are read on the assumption that
        // cmdSystemSettingOK saved all three together. Setting a slider's value raises its
        // onValueChanged event.
        if (PlayerPrefs.HasKey("AudioMasterVol")) {
            sldMaster.value = PlayerPrefs.GetFloat("AudioMasterVol");
            sldMusic.value = PlayerPrefs.GetFloat("AudioMusicVol");
            sldSFX.value = PlayerPrefs.GetFloat("AudioSFXVol");

        }
        if (PlayerPrefs.HasKey("HardnessLevel")) {
            HardnessLevel = PlayerPrefs.GetInt("HardnessLevel");
            DisplayHardness();
        }
        if (PlayerPrefs.HasKey("ContorlType")) {
            ControlerTypeID = PlayerPrefs.GetInt("ContorlType");
            ChangeControlSetting();
        }
    }

    // Update is called once per frame
    void Update() {
        // Each check is independent. Submit ends by deactivating this panel, after which Update no
        // longer runs.
        if (Input.GetButtonDown("Submit")) {
            cmdSystemSettingOK();
        }
        if (Input.GetButtonDown("PauseGame")) {
            cmdSystemSettingCancel();
        }
        if (Input.GetButtonDown("Cancel")) {
            cmdSystemSettingReset();
        }
        if (Input.GetButtonDown("PassaiveON")) {
            cmdRiseHardness();
        }
        if (Input.GetButtonDown("ScondrayFire")) {
            cmdReudceHardeness();
        }

    }

    public void MasterAudioChanage() {
        // The label maps the slider value linearly. For example, -80 gives 0.0%, -40 gives
        // -40/80*100+100 = 50.0%, and 0 gives 100.0%. The raw slider value goes to the mixer
        // parameter unchanged.
        txtMasterValuem.text = (sldMaster.value / 80f * 100 + 100).ToString("0.0") + "%";
        TheAudioMixter.SetFloat("MasterValume", sldMaster.value);
    }
    public void MusicAudioChanage() {
        txtMusicValuem.text = (sldMusic.value / 80f * 100 + 100).ToString("0.0") + "%";
        TheAudioMixter.SetFloat("MusicValume", sldMusic.value);
    }
    public void SfxAudioChanage() {
        txtSFXValuem.text = (sldSFX.value / 80f * 100 + 100).ToString("0.0") + "%";
        TheAudioMixter.SetFloat("SFXValume", sldSFX.value);
    }

    public void cmdRiseHardness() {
        HardnessLevel++;
        DisplayHardness();
    }
    public void cmdReudceHardeness() {
        HardnessLevel--;
        DisplayHardness();
    }
    void DisplayHardness() {
        switch (HardnessLevel) {
            case 0:
                lblDiffecality.text = "easy";
                break;
            case 1:
                lblDiffecality.text = "normal";
                break;
            case 2:
                lblDiffecality.text = "hard";
                break;
            case 3:
                lblDiffecality.text = "extrem";
                break;
            default:
                // Out-of-range values come from the step commands or saved prefs. The value is
                // clamped to 0 or 3 and the method recurses once, so stepping up from 3 to 4 ends
                // as 3 showing "extrem".
                if (HardnessLevel > 3)
                    HardnessLevel = 3;
                else
                    HardnessLevel = 0;
                DisplayHardness();
                break;
        }
    }
    public void cmdControllerTypeSelectUp() {
        ControlerTypeID++;
        ChangeControlSetting();
    }
    public void cmdControllerTypeSelectDown() {
        ControlerTypeID--;
        ChangeControlSetting();
    }

    public void ChangeControlSetting() {
        // All three panels are switched off first, so exactly one is active once the switch,
        // including its recursive call, finishes.
        ControllersPnalOFF();
        switch (ControlerTypeID) {
            case 0:
                lblControllerType.text = "Keyboard";
                pnlKeyboardControl.SetActive(true);
                break;
            case 1:
                lblControllerType.text = "Joystick";
                pnlJoisticControl.SetActive(true);
                break;
            case 2:
                lblControllerType.text = "2 Players";
                pnlTwoPlayersContorls.SetActive(true);
                break;
            default:
                // Below 0 clamps to 0 and above 2 clamps to 2, then one recursive call shows that
                // panel. Stepping down from keyboard stays on keyboard.
                if (ControlerTypeID < 0)
                    ControlerTypeID = 0;
                else
                    ControlerTypeID = 2;
                ChangeControlSetting();
                break;
        }
    }

    void ControllersPnalOFF() {
        pnlKeyboardControl.SetActive(false);
        pnlJoisticControl.SetActive(false);
        pnlTwoPlayersContorls.SetActive(false);
    }


    public void cmdSystemSettingOK() {
        PlayerPrefs.SetFloat("AudioMasterVol", sldMaster.value);
        PlayerPrefs.SetFloat("AudioMusicVol", sldMusic.value);
        PlayerPrefs.SetFloat("AudioSFXVol", sldSFX.value);
        PlayerPrefs.SetInt("HardnessLevel", HardnessLevel);
        PlayerPrefs.SetInt("ContorlType", ControlerTypeID);
        // Reusing Cancel after saving reloads the just-saved values into the sliders and closes
        // the panel.
        cmdSystemSettingCancel();
    }
    public void cmdSystemSettingCancel() {
        if (PlayerPrefs.HasKey("AudioMasterVol")) {
            sldMaster.value = PlayerPrefs.GetFloat("AudioMasterVol");
            sldMusic.value = PlayerPrefs.GetFloat("AudioMusicVol");
            sldSFX.value = PlayerPrefs.GetFloat("AudioSFXVol");
        } else {
            // With nothing saved, the sliders go to 0, which the labels show as 100.0%. Only the
            // sliders are reverted here; HardnessLevel and ControlerTypeID keep their current
            // values.
            sldMaster.value = 0;
            sldMusic.value = 0;
            sldSFX.value = 0;
        }
        // Needs a UI_Contorler on a parent object so its panel flag can be cleared; it is looked
        // up while this panel is still active.
        GetComponentInParent<UI_Contorler>().pnlSettingIsShown = false;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Changes only what is on screen; nothing is written to PlayerPrefs until cmdSystemSettingOK
    /// runs.
    /// </summary>
    public void cmdSystemSettingReset() {
        sldMaster.value = 0;
        sldMusic.value = 0;
        sldSFX.value = 0;
        HardnessLevel = 1;
        DisplayHardness();
        ControlerTypeID = 0;
        ChangeControlSetting();
    }
    //Reset the hole game reset button
    public void cmdRefreshGame() {
        cmdSystemSettingReset();
        // Deletes every PlayerPrefs key, not only this panel's, after the on-screen defaults are
        // restored.
        PlayerPrefs.DeleteAll();
    }
}
