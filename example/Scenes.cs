/*
 * Registers one builder per scene name with SceneManager and builds the MainMun, Story and Cridets
 * scenes entirely from code, after Register has run the level and upgrade registrations. Each
 * builder makes GameObjects through Obj, attaches the script components and fills their fields
 * with the children, texts, sliders and panels those scripts use. Loading panels, the settings
 * panel and the level selection are created inactive. Timed behaviour comes from Animator.On and
 * PlayableDirector.Signal, which send a named method to the object's scripts a set number of
 * frames after a trigger, a bool or the start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene builders: each makes, in code, only the objects the scripts look up or bind, with
/// blank placeholder sprites and clips. No engine scene or prefab files are written.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        RegisterLevels();
        RegisterLevels23();
        RegisterUpgrade();
        SceneManager.Register("MainMun", MainMun);
        SceneManager.Register("Story", Story);
        SceneManager.Register("Cridets", Cridets);
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        // Active state is set after parenting, so a panel made with active false also hides every
        // child added to it later, such as the loading slider.
        g.SetActive(active);
        return g;
    }

    static TMP_Text Text(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<TMP_Text>();
        t.text = text;
        return t;
    }

    static GameObject MainCamera(float size)
    {
        var g = Obj("Main Camera");
        // Camera.main looks a camera up by this tag, so scripts that use Camera.main reach this
        // one.
        g.tag = "MainCamera";
        // At z -10 the camera sits in front of objects placed at z 0.
        g.transform.position = new Vector3(0, 0, -10);
        g.AddComponent<Camera>().orthographicSize = size;
        return g;
    }

    /// <summary>An inactive loading panel with its slider.</summary>
    static pnlLoadingController Loading(string name, GameObject parent)
    {
        var panel = Obj(name, parent, false).AddComponent<pnlLoadingController>();
        panel.TheLoadingSlider = Obj("sldLoading", panel.gameObject).AddComponent<Slider>();
        return panel;
    }

    // ---- MainMun ----

    static void MainMun()
    {
        var cam = MainCamera(30).AddComponent<CamerController>();
        cam.speed = 20;
        cam.clampLeft = -30;
        cam.clampRight = 30;

        var ui = Obj("UI").AddComponent<UI_Contorler>();
        ui.theLoadingScreen = Loading("LoadingScreen", ui.gameObject).gameObject;

        var settings = Obj("pnlSystemSetting", ui.gameObject, false).AddComponent<SystmSettingContorl>();
        GameObject s = settings.gameObject;
        // Each slider calls its settings method on every change; the new value itself is not
        // passed, as Volume shows.
        settings.sldMaster = Volume("sldMaster", s, settings.MasterAudioChanage);
        settings.sldMusic = Volume("sldMusic", s, settings.MusicAudioChanage);
        settings.sldSFX = Volume("sldSFX", s, settings.SfxAudioChanage);
        settings.txtMasterValuem = Text("txtMasterValuem", s, "100.0%");
        settings.txtMusicValuem = Text("txtMusicValuem", s, "100.0%");
        settings.txtSFXValuem = Text("txtSFXValuem", s, "100.0%");
        // The mixer is made here rather than loaded; it keeps the float values set on it by name.
        settings.TheAudioMixter = new AudioMixer { name = "MainMixer" };
        settings.lblDiffecality = Text("lblDiffecality", s, "normal");
        settings.lblControllerType = Text("lblControllerType", s, "Keyboard");
        settings.pnlKeyboardControl = Obj("pnlKeyboardControl", s);
        // Only the keyboard panel starts visible, matching the Keyboard label above.
        settings.pnlJoisticControl = Obj("pnlJoisticControl", s, false);
        settings.pnlTwoPlayersContorls = Obj("pnlTwoPlayersContorls", s, false);
        ui.pnlSystemSetting = s;

        var levels = Obj("pnlLevelSelection", ui.gameObject, false).AddComponent<pnlLevelSelection>();
        levels.cmdLevel1 = Obj("cmdLevel1", levels.gameObject);
        levels.cmdLevel2 = Obj("cmdLevel2", levels.gameObject);
        levels.cmdLevel3 = Obj("cmdLevel3", levels.gameObject);
        // Ten unpaused frames after Close is triggered, pnlSelectionHid is sent to the scripts on
        // this panel; frames with timeScale 0 are not counted.
        levels.gameObject.AddComponent<Animator>().On("Close", 10, "pnlSelectionHid");
        ui.pnlLevelSelection = levels.gameObject;
    }

    /// <summary>A mixer slider in decibels, -80..0, wired to the settings method.</summary>
    static Slider Volume(string name, GameObject parent, System.Action changed)
    {
        var slider = Obj(name, parent).AddComponent<Slider>();
        slider.minValue = -80;
        slider.maxValue = 0;
        // The listener drops the slider's float and calls changed with no arguments.
        slider.onValueChanged.AddListener(_ => changed());
        return slider;
    }

    // ---- Story ----

    static void Story()
    {
        var story = Obj("Story").AddComponent<Story_UI_Contorl>();
        // PuseForUserInput reaches the Story script 30 frames after the director starts, and again
        // 30 frames after each later Play.
        story.gameObject.AddComponent<PlayableDirector>().Signal(30, "PuseForUserInput");
        story.StoryText = new[] { "The city fell to the machines.", "Only one flying gun is left.", "Bring back their parts, pilot." };
        story.StoryTellerTextBox = Text("StoryTellerTextBox", story.gameObject);
        story.StoryTellerTextBox.gameObject.AddComponent<AnimationText>();
        story.pnlLoading = Loading("pnlLoading", story.gameObject);
    }

    // ---- Cridets ----

    static void Cridets()
    {
        var credits = Obj("Cridets").AddComponent<CridetContoller>();
        // entry is scheduled when the Animator starts, so startAnimation reaches the credits
        // script on the tenth frame, counting the frame the scene starts in.
        credits.gameObject.AddComponent<Animator>().On("entry", 10, "startAnimation");
        credits.TheMovingPanl = Obj("TheMovingPanl", credits.gameObject);
        // The exit button starts hidden.
        credits.ExitButton = Obj("ExitButton", credits.gameObject, false);
        credits.pnlLoading = Loading("pnlLoading", credits.gameObject).gameObject;
        credits.BioGearIcon = Obj("BioGearIcon", credits.gameObject);
        credits.BioGearIcon.AddComponent<Animator>();
    }
}
