/*
 * Drives the title scene, level 0, and checks the load delay before input counts, the difficulty
 * stepping with its gate on difficulty 5, the start click that loads the chosen level, and the
 * mouse-sensitivity and quit keys. Preferences passed to Play stand in for progress saved by
 * earlier sessions.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 1: the title screen (systemGame, systemControls, controllerDifficulty, updateLabelNight, confetti).</summary>
public class TitleTests
{
    [Fact]
    public void ClickAfterTheLoadDelayStartsTheNightAndTheClockReachesOneAm()
    {
        // After the 6.5 s load delay, a left click loads level 1 at difficulty 0. After 38 more
        // seconds the clock reaches 1AM and the first night's phone clip has played.
        Play play = new Play(0).Run("wait 6.5\npress Mouse0\nwait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, systemGame.difficultyLevel);
        play.Run("wait 38");
        Assert.Equal(1, systemGame.nightLastHour);
        Assert.True(play.Logged("TIME hour goes to : 1AM"));
        Assert.True(play.Logged("[sound] phone: phoneAudio0101"));
    }

    [Fact]
    public void SpaceAndRightClickStepTheDifficultyAndTheStartingClickDoesNot()
    {
        // A Space press before the load delay ends does not step the difficulty.
        Play play = new Play(0).Run("press Space\nwait 6.5");
        Assert.Equal(0, systemGame.difficultyLevel);
        Assert.Equal("Night #1 (Easy #1)", Play.Text("labelNight"));
        // Space and right click each step once, from 0 to 2, with two step sounds. The starting
        // left click keeps 2.
        play.Run("press Space\nwait 0.1\npress Mouse1\nwait 0.1");
        Assert.Equal(2, systemGame.difficultyLevel);
        Assert.Equal("txDiff2", Play.Texture("difficultySelector"));
        Assert.Equal(2, play.Count("[sound] difficultySelector: difficultyStep"));
        play.Run("press Mouse0\nwait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(2, systemGame.difficultyLevel);
    }

    [Fact]
    public void DifficultyFiveOnlyOnceEveryFixedDifficultyHasAWonNight()
    {
        Play play = new Play(0).Run("wait 6.5");
        // With no won nights, five steps go 0→1→2→3→4, and the step to 5 is denied, wrapping back
        // to 0.
        for (int i = 0; i < 5; i++) play.Run("press Space\nwait 0.1");
        Assert.Equal(0, systemGame.difficultyLevel);
        Assert.True(play.Logged("DIFF: #5 denied, game not finished!"));

        // With a won night stored for each of difficulties 0 to 4, the title opens at 5. Six steps
        // then cycle 5→0→…→5, and starting at 5 loads level 5.
        play = new Play(0, prefs: new[] { ("nightNumberD0", 1), ("nightNumberD1", 1), ("nightNumberD2", 1), ("nightNumberD3", 1), ("nightNumberD4", 1) });
        play.Run("wait 6.5");
        Assert.Equal(5, systemGame.difficultyLevel);
        Assert.True(Play.Shown("gameWinConfetti03"));
        Assert.False(Play.Shown("gameWinConfetti04"));
        for (int i = 0; i < 6; i++) play.Run("press Space\nwait 0.1");
        Assert.Equal(5, systemGame.difficultyLevel);
        Assert.True(play.Logged("DIFF: #5 allowed"));
        play.Run("press Mouse0\nwait 0.1");
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void ShiftPageUpStepsTheSensitivityWithinItsBoundsSavesItAndShiftEscapeQuits()
    {
        // The stored integer 140 becomes a multiplier of 1.4. Three PageUp presses end at 150,
        // which is the saved value and the label text, with a trailing space.
        Play play = new Play(0, prefs: ("mouseMultInt", 140));
        play.Run("wait 0.1");
        Assert.Equal(1.4f, systemGame.mouseMult);
        play.Run("hold LeftShift\npress PageUp\npress PageUp\npress PageUp\nwait 0.1");
        Assert.Equal("150% ", Play.Text("mouseSensLabel"));
        Assert.True(Play.Shown("mouseSensLabel"));
        Assert.Equal(150, PlayerPrefs.GetInt("mouseMultInt", 0));
        // The label hides 1.1 s after Shift is released. Shift+Escape then sets the quit request.
        play.Run("release LeftShift\nwait 1.1");
        Assert.False(Play.Shown("mouseSensLabel"));
        play.Run("hold LeftShift\npress Escape");
        Assert.True(Application.quitRequested);
    }
}
