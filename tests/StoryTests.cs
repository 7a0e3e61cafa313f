/*
 * Drives the Story and Cridets scenes with scripted input and exact frame counts, and checks what
 * the player sees and where play goes next. Each test starts a scene and seeds the saved
 * LevelCompleted value. It then runs command scripts and asserts on the story text box, the output
 * log, the saved progress or the current scene, so that timing changes in those scenes show up as
 * failures here.
 */
using UnityEngine;
using Xunit;

/// <summary>The story dialogue and the credits.</summary>
public class StoryTests : HostTest
{
    [Fact]
    public void EachFireShowsTheNextLineTypedAndTheLastLineLoadsTheLevel()
    {
        Start("Story");
        PlayerPrefs.SetInt("LevelCompleted", 1);
        // A MainFire press at frame 30 leaves the box empty. Only a second press, followed by
        // seven frames, starts typing the first line word by word.
        Run("frames 29\npress MainFire\nframes 1");
        Assert.Equal("", Text("Story/StoryTellerTextBox"));

        Run("frames 1\npress MainFire\nframes 7");
        Assert.Equal("The", Text("Story/StoryTellerTextBox"));
        Run("frames 100");
        Assert.Equal("The city fell to the machines.", Text("Story/StoryTellerTextBox"));

        // ScondrayFire does not advance past the last line, even after 40 frames. The next
        // MainFire loads the level after the saved progress, which is Level2 for a value of 1.
        Run("press ScondrayFire\nframes 40");
        Assert.DoesNotContain("Level2", Output.ToString());
        Run("press MainFire\nframes 1");
        Assert.Contains("Level2", Output.ToString());
        Assert.True(Active("Story/pnlLoading"));
    }

    [Theory]
    [InlineData(3, "Level3")]
    [InlineData(0, "Level1")]
    public void CancelSkipsToTheLevelThatTheProgressNames(int completed, string level)
    {
        Start("Story");
        PlayerPrefs.SetInt("LevelCompleted", completed);
        // Cancel skips the remaining lines, and the saved progress is left unchanged: 3 leads to
        // Level3 and 0 leads to Level1.
        Run("frames 30\npress Cancel\nframes 2");
        Assert.Contains(level, Output.ToString());
        Assert.Equal(completed, PlayerPrefs.GetInt("LevelCompleted"));
    }

    [Fact]
    public void StoryPastTheLastLevelResetsProgressAndRollsTheCredits()
    {
        Start("Story");
        PlayerPrefs.SetInt("LevelCompleted", 4);
        // A progress value of 4 is reset to 0, and the credits scene loads within six frames.
        Run("frames 30\npress Cancel\nframes 6");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal("Cridets", Scene);
    }

    [Fact]
    public void CreditsClimbMoveTheIconShowTheExitAndGoBackToTheMenu()
    {
        Start("Cridets");
        Run("frames 12");
        var icon = Find("Cridets/BioGearIcon").GetComponent<Animator>();
        Assert.True(icon.IsTriggerSet("CornerMove"));
        Run("objects Cridets");
        Assert.Contains("TheMovingPanl (0.00, 6.00, 0.00)", Output.ToString());

        // Counting from the scene start, CenterMove is unset after 2618 frames (12 + 2606) and set
        // on frame 2619.
        Run("frames 2606");
        Assert.False(icon.IsTriggerSet("CenterMove"));
        Run("frames 1");
        Assert.True(icon.IsTriggerSet("CenterMove"));

        // The panel reaches y 8922 after 3283 frames in all. The exit button appears one frame
        // later.
        Run("frames 664");
        Assert.Equal(8922f, Find("Cridets/TheMovingPanl").transform.position.y);
        Assert.False(Active("Cridets/ExitButton"));
        Run("frames 1");
        Assert.True(Active("Cridets/ExitButton"));

        Run("click Cridets openWebsite\nclick Cridets butExitClick\nframes 4");
        Assert.Contains("Open URL: https://gamestudio.example/index", Output.ToString());
        Assert.Equal("MainMun", Scene);
    }
}
