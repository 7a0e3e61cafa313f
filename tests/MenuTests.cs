/*
 * Exercises the main menu through clicks, key presses and slider sets issued with Run. The tests
 * cover the mode start buttons and the loading panel, story level selection gated by
 * LevelCompleted, and the settings panel with its audio mixer, difficulty and control-type
 * pickers. They also cover the info and exit actions and camera panning. Assertions read
 * PlayerPrefs, the active Scene name, UI texts, active flags and the captured Output log. The
 * settings tests show that values live only in the UI and the mixer until the OK step writes them
 * to PlayerPrefs; PauseGame closes the panel and restores the saved values, and Cancel shows
 * defaults without saving.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, its settings panel and the loading panel.</summary>
public class MenuTests : HostTest
{
    /// <summary>
    /// One click stores GameMode ARC, shows the loading panel and logs a request for Level1 after a
    /// single frame.
    /// </summary>
    [Fact]
    public void ArcadeStartSetsTheModeAndLoadsLevel1ThroughTheLoadingPanel()
    {
        Start();
        Run("click UI cmdArcadeModeStart\nframes 1");
        Assert.Equal("ARC", PlayerPrefs.GetString("GameMode"));
        Assert.True(Active("UI/LoadingScreen"));
        Assert.Contains("Level1", Output.ToString());
    }

    /// <summary>
    /// With no saved progress, ScondrayFire goes straight to the Story scene within five frames,
    /// and LevelCompleted stays 0.
    /// </summary>
    [Fact]
    public void StoryStartWithoutProgressPlaysTheStory()
    {
        Start();
        Run("press ScondrayFire\nframes 5");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal("Story", Scene);
    }

    /// <summary>
    /// With LevelCompleted at 1, the story button opens level selection instead of loading. Level 2
    /// is unlocked, level 3 is not, and the scene stays MainMun.
    /// </summary>
    [Fact]
    public void StoryStartWithProgressOpensTheUnlockedLevels()
    {
        Start();
        PlayerPrefs.SetInt("LevelCompleted", 1);
        Run("click UI cmdStoryModeStart\nframes 1");
        Assert.True(Active("UI/pnlLevelSelection"));
        Assert.True(Active("UI/pnlLevelSelection/cmdLevel2"));
        Assert.False(Active("UI/pnlLevelSelection/cmdLevel3"));
        Assert.Equal("MainMun", Scene);

        Run("click UI cmdLevelSectionClose\nframes 12");
        Assert.False(Active("UI/pnlLevelSelection"));

        // Loading level 1 from the selection plays the Story scene first, and Cancel there moves
        // on to Level1. Progress stays at 1, and no LevelSelected key remains afterwards.
        Run("click UI cmdLevel1_Load\nframes 5");
        Assert.Equal("Story", Scene);
        Run("frames 30\npress Cancel\nframes 6");
        Assert.Equal("Level1", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.False(PlayerPrefs.HasKey("LevelSelected"));
    }

    /// <summary>
    /// GunControl on the menu shows the loading panel and requests the Upgrade scene.
    /// </summary>
    [Fact]
    public void UpgradesPageIsRequestedByItsKey()
    {
        Start();
        Run("press GunControl\nframes 1");
        Assert.True(Active("UI/LoadingScreen"));
        Assert.Contains("Upgrade", Output.ToString());
    }

    /// <summary>
    /// The sliders hold mixer decibels: -40 on master is read back from the MasterValume parameter
    /// and shown as 50.0%, while -80 on SFX shows 0.0%. pnlSettingIsShown is true while the panel
    /// is open.
    /// </summary>
    [Fact]
    public void SettingsSlidersDriveTheMixerAndOkSavesWhatComesBack()
    {
        Start();
        Run("press PauseGame\nframes 2\nset UI/pnlSystemSetting/sldMaster -40\nset UI/pnlSystemSetting/sldSFX -80");
        var mixer = Find("UI/pnlSystemSetting").GetComponent<SystmSettingContorl>().TheAudioMixter;
        Assert.True(mixer.GetFloat("MasterValume", out float master));
        Assert.Equal(-40f, master);
        Assert.Equal("50.0%", Text("UI/pnlSystemSetting/txtMasterValuem"));
        Assert.Equal("0.0%", Text("UI/pnlSystemSetting/txtSFXValuem"));
        Assert.True(Find("UI").GetComponent<UI_Contorler>().pnlSettingIsShown);

        // PassaiveON raises the difficulty and select-up moves the control type up one step;
        // Submit then closes the panel and saves them together with the master volume, giving
        // HardnessLevel 2 and ContorlType 1.
        Run("press PassaiveON\nframes 1\nclick UI/pnlSystemSetting cmdControllerTypeSelectUp\npress Submit\nframes 1");
        Assert.False(Active("UI/pnlSystemSetting"));
        Assert.Equal(-40f, PlayerPrefs.GetFloat("AudioMasterVol"));
        Assert.Equal(2, PlayerPrefs.GetInt("HardnessLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("ContorlType"));

        // After MainMun is loaded again, the reopened panel shows the saved -40, with 2 labelled
        // hard and 1 labelled Joystick; only the joystick controls panel is active.
        Run("scene MainMun\nclick UI cmdSettingOpen\nframes 1");
        Assert.Equal(-40f, Find("UI/pnlSystemSetting/sldMaster").GetComponent<Slider>().value);
        Assert.Equal("hard", Text("UI/pnlSystemSetting/lblDiffecality"));
        Assert.Equal("Joystick", Text("UI/pnlSystemSetting/lblControllerType"));
        Assert.True(Active("UI/pnlSystemSetting/pnlJoisticControl"));
        Assert.False(Active("UI/pnlSystemSetting/pnlKeyboardControl"));
    }

    /// <summary>
    /// Five rises stop at extrem and five select-ups stop at 2 Players. The extra rise is lost to
    /// that clamp, because one ScondrayFire then lowers the difficulty only to hard. Six lowering
    /// steps reach easy and Keyboard, and Keyboard shows only the keyboard controls panel.
    /// </summary>
    [Fact]
    public void DifficultyAndControlTypeAreClampedAtBothEnds()
    {
        Start();
        Run("click UI cmdSettingOpen\nframes 1");
        for (int i = 0; i < 5; i++) Run("click UI/pnlSystemSetting cmdRiseHardness\nclick UI/pnlSystemSetting cmdControllerTypeSelectUp");
        Assert.Equal("extrem", Text("UI/pnlSystemSetting/lblDiffecality"));
        Assert.Equal("2 Players", Text("UI/pnlSystemSetting/lblControllerType"));
        Run("click UI/pnlSystemSetting cmdRiseHardness");
        Run("press ScondrayFire\nframes 1");
        Assert.Equal("hard", Text("UI/pnlSystemSetting/lblDiffecality"));
        for (int i = 0; i < 6; i++) Run("press ScondrayFire\nframes 1\nclick UI/pnlSystemSetting cmdControllerTypeSelectDown");
        Assert.Equal("easy", Text("UI/pnlSystemSetting/lblDiffecality"));
        Assert.Equal("Keyboard", Text("UI/pnlSystemSetting/lblControllerType"));
        Assert.True(Active("UI/pnlSystemSetting/pnlKeyboardControl"));
        Assert.False(Active("UI/pnlSystemSetting/pnlTwoPlayersContorls"));
    }

    /// <summary>
    /// Music at -20 is saved with OK. Moving it to -60 and pressing PauseGame closes the panel,
    /// puts the slider back to -20 and clears pnlSettingIsShown.
    /// </summary>
    [Fact]
    public void CancelRestoresSavedValuesResetShowsDefaultsAndRefreshDeletesEverything()
    {
        Start();
        Run("click UI cmdSettingOpen\nframes 1\nset UI/pnlSystemSetting/sldMusic -20\nclick UI/pnlSystemSetting cmdSystemSettingOK");
        Run("click UI cmdSettingOpen\nframes 1\nset UI/pnlSystemSetting/sldMusic -60\npress PauseGame\nframes 1");
        Assert.False(Active("UI/pnlSystemSetting"));
        Assert.Equal(-20f, Find("UI/pnlSystemSetting/sldMusic").GetComponent<Slider>().value);
        Assert.False(Find("UI").GetComponent<UI_Contorler>().pnlSettingIsShown);

        // Cancel after a hardness rise shows the defaults, 0 dB music and normal, while the saved
        // AudioMusicVol stays at -20.
        Run("click UI cmdSettingOpen\nframes 1\nclick UI/pnlSystemSetting cmdRiseHardness\npress Cancel\nframes 1");
        Assert.Equal(0f, Find("UI/pnlSystemSetting/sldMusic").GetComponent<Slider>().value);
        Assert.Equal("normal", Text("UI/pnlSystemSetting/lblDiffecality"));
        Assert.Equal(-20f, PlayerPrefs.GetFloat("AudioMusicVol"));

        // Progress is seeded so the refresh can be seen removing game progress as well as audio
        // settings.
        PlayerPrefs.SetInt("LevelCompleted", 2);
        Run("click UI/pnlSystemSetting cmdRefreshGame");
        Assert.False(PlayerPrefs.HasKey("AudioMusicVol"));
        Assert.False(PlayerPrefs.HasKey("LevelCompleted"));
    }

    /// <summary>
    /// PassaiveON on the menu logs an Open URL line, and the exit button sets
    /// Application.QuitRequested.
    /// </summary>
    [Fact]
    public void InfoPrintsTheStudioAddressAndExitEndsTheRun()
    {
        Start();
        Run("press PassaiveON\nframes 1");
        Assert.Contains("Open URL: https://studio-site.example/index", Output.ToString());
        Run("click UI cmdExitTheGame");
        Assert.True(Application.QuitRequested);
    }

    /// <summary>
    /// The loading slider rises on each of three frames while MainMun is still the scene; Story
    /// becomes active only on the fourth frame.
    /// </summary>
    [Fact]
    public void LoadingPanelSliderRisesBeforeTheSceneChanges()
    {
        Start();
        Run("click UI cmdStoryModeStart");
        var slider = Find("UI/LoadingScreen/sldLoading").GetComponent<Slider>();
        var seen = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 3; i++) { Run("frames 1"); seen.Add(slider.value); }
        Assert.True(seen[0] > 0 && seen[0] < seen[1] && seen[1] < seen[2]);
        Assert.Equal("MainMun", Scene);
        Run("frames 1");
        Assert.Equal("Story", Scene);
    }

    /// <summary>
    /// An unknown name passed to LoadingScreenStart logs that the scene couldn't be loaded and
    /// leaves MainMun active.
    /// </summary>
    [Fact]
    public void UnknownSceneLogsAnError()
    {
        Start();
        Run("click UI LoadingScreenStart NoSuchScene\nframes 2");
        Assert.Contains("Scene 'NoSuchScene' couldn't be loaded", Output.ToString());
        Assert.Equal("MainMun", Scene);
    }

    /// <summary>
    /// Ten frames of right arrow put the camera at x 4. After two hundred more it sits between 30
    /// and 30.4, so further input no longer moves it. Five frames of left arrow bring it back to
    /// about 28, and Space logs a line reading 0.
    /// </summary>
    [Fact]
    public void CameraPansWithTheArrowsWithinItsClamps()
    {
        Start();
        Run("key RightArrow down\nframes 10");
        Assert.Equal(4f, Find("Main Camera").transform.position.x, 3);
        Run("frames 200");
        Assert.InRange(Find("Main Camera").transform.position.x, 30f, 30.4f);
        Run("key RightArrow up\nkey LeftArrow down\nframes 5\nkey Space down\nframes 1");
        Assert.Equal(28f, Find("Main Camera").transform.position.x, 0);
        Assert.Contains("Log: 0", Output.ToString());
    }
}
