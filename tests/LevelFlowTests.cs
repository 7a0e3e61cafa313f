/*
 * Drives Level1 and TestLevel through scripted presses and frame counts. The tests cover the
 * tutorial help canvas and its skip path, waves whose period and enemy health follow
 * HardnessLevel, the boss and its music, and the stage-completed screen in story and arcade modes.
 * Level or PlayLevel1 take key/value settings, which later assertions read back through
 * PlayerPrefs. CompleteStory is the shared setup for the three story completion tests and leaves
 * the completion screen up for them to act on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tutorial, waves and boss, stage completed.</summary>
public class LevelFlowTests : LevelTest
{
    /// <summary>
    /// Counting the first press, Submits 2 to 13 bring up one defend selector and Submits 14 to 17
    /// add one attack selector. Spawning stays off until the eighteenth Submit closes the help
    /// canvas.
    /// </summary>
    [Fact]
    public void TutorialStepsSpawnTheSelectorsAndTheLastSubmitStartsSpawning()
    {
        Level("Level1");
        Run("frames 1\npress Submit\nframes 40");
        Assert.Equal("Done, Next?", Text("GameHelp/HelpCanvas/NextButton"));
        Assert.Equal("I had enough, Thank you.", Text("GameHelp/HelpCanvas/SkipButton"));
        Assert.Equal("Tip 0.", Text("GameHelp/HelpCanvas/MsgText"));
        for (int i = 2; i <= 13; i++) Run("press Submit\nframes 1");
        Assert.Equal(1, Count("DefendSelector(Clone)"));
        Assert.Equal(0, Count("AttackSelector(Clone)"));
        for (int i = 14; i <= 17; i++) Run("press Submit\nframes 1");
        Assert.Equal(1, Count("AttackSelector(Clone)"));
        Assert.False(LevelCtl.SpownOn);
        Run("press Submit\nframes 1");
        Assert.False(Active("GameHelp/HelpCanvas"));
        Assert.True(LevelCtl.SpownOn);
    }

    /// <summary>
    /// Cancel replaces the tips with a farewell message, relabels Next as OK and hides Skip. A
    /// single Submit on that message starts spawning.
    /// </summary>
    [Fact]
    public void CancelSkipsTheTutorial()
    {
        Level("Level1");
        Run("frames 1\npress Cancel\nframes 80");
        Assert.Equal("No Problem, Good Luck my boy.", Text("GameHelp/HelpCanvas/MsgText"));
        Assert.Equal("OK", Text("GameHelp/HelpCanvas/NextButton"));
        Assert.False(Active("GameHelp/HelpCanvas/SkipButton"));
        Run("press Submit\nframes 1");
        Assert.True(LevelCtl.SpownOn);
    }

    /// <summary>
    /// Each row is a hardness, the frame gap between waves and the GreenGear health; for example,
    /// hardness 3 gives a wave every 16 frames with 15 health. Nothing has spawned one frame before
    /// the period ends, exactly one enemy appears on its last frame, and a second period brings the
    /// count to two.
    /// </summary>
    [Theory]
    [InlineData(0, 100, 5)]
    [InlineData(1, 50, 5)]
    [InlineData(2, 50, 10)]
    [InlineData(3, 16, 15)]
    public void WavesComeOnceAPeriodByHardnessWithExtraHealth(int hardness, int period, int health)
    {
        PlayLevel1(("HardnessLevel", hardness));
        Run($"frames {period - 1}");
        Assert.Equal(0, Count("GreenGear(Clone)"));
        Run("frames 1");
        Assert.Equal(health, All<EnamyContorl>().Single().HelthPoints);
        Run($"frames {period}");
        Assert.Equal(2, Count("GreenGear(Clone)"));
    }

    /// <summary>
    /// The boss is present within fifty frames, with health rising from 100 at hardness 1 to 220 at
    /// hardness 3. The level controller's AudioSource switches to BossMusic, and two hundred more
    /// frames still leave a single boss.
    /// </summary>
    [Theory]
    [InlineData(1, 100)]
    [InlineData(2, 150)]
    [InlineData(3, 220)]
    public void BossComesWithItsMusicWhenTheQueuesAreEmpty(int hardness, int health)
    {
        Level("TestLevel", ("HardnessLevel", hardness));
        Run("frames 50");
        var boss = All<GearBossController>().Single();
        Assert.Equal(health, boss.HelthPoints);
        Assert.Equal("BossMusic", Clip(LevelCtl.GetComponent<AudioSource>()));
        Run("frames 200");
        Assert.Single(All<GearBossController>());
    }

    /// <summary>
    /// Starts from 7 saved AP, waits one frame, sets the score and pushes one Gears drop, then
    /// waits another frame before calling StageCompletedTrigger directly.
    /// </summary>
    void CompleteStory(int score, int hardness, int completed)
    {
        Level("Level1", ("GameMode", "Story"), ("HardnessLevel", hardness), ("LevelCompleted", completed), ("AP", 7));
        Run("frames 1");
        Player.PlayerScore = score;
        Player.CollectedDropsNames.Push("Gears");
        Run("frames 1");
        Player.StageCompletedTrigger();
    }

    /// <summary>
    /// At score 4000 and hardness 2, 26 AP is awarded, so saved AP goes from 7 to 33. Gears and
    /// LevelCompleted each go from 0 to 1, and Submit then requests Level2.
    /// </summary>
    [Fact]
    public void StoryStageCompletedGivesApSavesDropsAndRaisesProgress()
    {
        CompleteStory(4000, 2, 0);
        Assert.True(Player.lblStageCompleted.gameObject.activeSelf);
        Assert.False(Player.Hitable);
        Assert.Equal("26", Player.txtCollectedAP.text);
        Assert.Equal(33, PlayerPrefs.GetInt("AP"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gears"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
        Run("press Submit\nframes 1");
        Assert.Contains("Level2", Output.ToString());
    }

    /// <summary>
    /// At score 1000 and hardness 3 no AP is given. A stored LevelCompleted of 2 is not lowered by
    /// finishing level 1, and PassaiveON asks for the Upgrade scene.
    /// </summary>
    [Fact]
    public void SmallScoresGiveNoApAndProgressNeverGoesDown()
    {
        CompleteStory(1000, 3, 2);
        Assert.Equal("0", Player.txtCollectedAP.text);
        Assert.Equal(7, PlayerPrefs.GetInt("AP"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCompleted"));
        Run("press PassaiveON\nframes 1");
        Assert.Contains("Upgrade", Output.ToString());
    }

    [Fact]
    public void CancelAfterTheStageGoesToTheMenu()
    {
        CompleteStory(2000, 1, 0);
        Run("press Cancel\nframes 5");
        Assert.Equal("MainMun", Scene);
    }

    /// <summary>
    /// In arcade mode the drop is saved at once, no completion label appears, and Level2 is
    /// requested five frames later without any key press.
    /// </summary>
    [Fact]
    public void ArcadeStageCompletedSavesDropsAndGoesOnWithTheSamePlayer()
    {
        Level("Level1", ("GameMode", "ARC"));
        Run("frames 1");
        var player = Player;
        player.CollectedDropsNames.Push("Eye");
        player.PlayerScore = 120;
        player.StageCompletedTrigger();
        Assert.Equal(1, PlayerPrefs.GetInt("Eye"));
        Assert.False(player.lblStageCompleted.gameObject.activeSelf);
        Run("frames 5");
        Assert.Contains("Level2", Output.ToString());
    }
}
