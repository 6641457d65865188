/*
 * Plays nights to their end and follows the ending scene back to the title, checking saved
 * PlayerPrefs, textures, labels and difficulty. Prefs are seeded per test: With adds hidden-camera
 * and other keys to a set that marks every fixed difficulty from 0 to 4 as won. The ending texture
 * depends on whether all four hidden cameras 13 to 16 were seen. Tests that play a full night
 * shorten nightDuration and freeze the figures, Foxy and the nightmare draw so that nothing ends
 * the night early.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 12: winning a night, the endings and the return to the title.</summary>
public class EndingTests
{
    /// <summary>
    /// Marks each fixed difficulty, 0 to 4, as won once; the ending only plays when these are
    /// present, as the second half of the bad-ending test shows.
    /// </summary>
    private static readonly (string, int)[] AllFixedWon =
        { ("nightNumberD0", 1), ("nightNumberD1", 1), ("nightNumberD2", 1), ("nightNumberD3", 1), ("nightNumberD4", 1) };

    private static (string, int)[] With(params (string, int)[] more)
    {
        // Concat keeps AllFixedWon first and the extra pairs after it.
        return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(AllFixedWon, more));
    }

    [Fact]
    public void WonNightIsSavedShowsTheGoodEndingAndTheTitleStepsUp()
    {
        Play play = new Play(1, setup: () => systemGame.difficultyLevel = 0,
            prefs: With(("nightmareCamera13", 1), ("nightmareCamera14", 1), ("nightmareCamera15", 1), ("nightmareCamera16", 1)));
        // A 30-second night with nothing moving, so the 30.1-second wait passes the end of the
        // night without a kill.
        play.Run("set _ScriptRunner systemGame.nightDuration 30\nset _ScriptRunner systemAnimatronics.noMoving true\n"
            + "set _ScriptRunner systemFoxy.noMoving true\nset _ScriptRunner systemNightmare.holdTimer 999\nwait 30.1");
        Assert.True(play.Logged("*** The night has ENDED! You probably win!"));
        // The win raises nightNumberD0 from the seeded 1 to 2 and sets nightNumber to 1.
        Assert.Equal(2, PlayerPrefs.GetInt("nightNumberD0", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("nightNumber", 0));
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(play.Logged("Saw all NSEQ! Good ending!"));
        Assert.Equal(1, PlayerPrefs.GetInt("ending01Played", 0));
        play.Run("wait 8.1");
        Assert.True(Play.Shown("ending"));
        Assert.Equal("endingTx1", Play.Texture("ending"));
        Assert.False(Play.Shown("labelTime"));
        // The hidden time label's texture is offset to about −0.26 on y.
        Assert.InRange(Play.Obj("labelTime").renderer.material.GetTextureOffset("_MainTex").y, -0.265f, -0.255f);
        play.Run("wait 3.3");
        Assert.Equal(0f, Play.Obj("ending").animation["endingAnim"].speed);
        // The first Space, while the ending anim holds at speed 0, does not leave level 2; after
        // nine more seconds a second Space returns to the title.
        play.Run("press Space\nwait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        play.Run("wait 9\npress Space\nwait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        // The title steps difficulty from 0 to 1 after the win and shows the alternate texture and
        // confetti.
        Assert.Equal(1, systemGame.difficultyLevel);
        Assert.Equal("altTitleTexture", Play.Texture("titleScreen"));
        Assert.True(Play.Shown("gameWinConfetti01"));
        Assert.Equal("Night #2 (Normal #2)", Play.Text("labelNight"));
        play.Run("wait 2.1\npress Mouse0\nwait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void EndingIsBadWithoutEveryHiddenCameraAndAbsentWithoutEveryDifficulty()
    {
        // Only three of the four hidden cameras are seeded, so the log reports 3/4 and the texture
        // is endingTx0.
        Play play = new Play(2, setup: () => systemGame.wonLastGame = true,
            prefs: With(("nightmareCamera13", 1), ("nightmareCamera14", 1), ("nightmareCamera15", 1)));
        play.Run("wait 8.1");
        Assert.True(play.Logged("Didn't see all NSEQ! Fair/bad ending! (3/4)"));
        Assert.Equal(1, PlayerPrefs.GetInt("ending00Played", 0));
        Assert.Equal("endingTx0", Play.Texture("ending"));

        // With only difficulty 0 won, no ending is shown and the title loads after about 15.1
        // seconds.
        play = new Play(2, setup: () => systemGame.wonLastGame = true, prefs: ("nightNumberD0", 1));
        play.Run("wait 14.9");
        Assert.False(Play.Shown("ending"));
        play.Run("wait 0.2");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CustomNightWithEveryValueAtTwentyCountsAsMaxedOut()
    {
        Play play = new Play(1, setup: () =>
        {
            systemGame.difficultyLevel = 5;
            systemCustomNight.pickupValues = true;
            systemCustomNight.puBoAct = systemCustomNight.puBoAI = systemCustomNight.puChAct = systemCustomNight.puChAI = 20;
            systemCustomNight.puFrAct = systemCustomNight.puFrAI = systemCustomNight.puFxAct = systemCustomNight.puNmAct = 20;
        });
        // A one-second night at difficulty 5 with every value at 20 saves both the D5 and the DMax
        // counts.
        play.Run("set _ScriptRunner systemGame.nightDuration 1\nwait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("nightNumberD5", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("nightNumberDMax", 0));
        Assert.True(play.Logged("*** Also your MAXED OUT night #1 !"));
    }

    [Fact]
    public void TitleStepsTheDifficultyOnlyAfterAWinAndNeverToFiveBeforeTheGameIsFinished()
    {
        // Cases: a win at 2 steps to 3, a loss at 2 stays at 2, and a win at 4 stays at 4 because
        // no fixed-difficulty wins are seeded here.
        foreach (var (level, won, expected) in new[] { (2, true, 3), (2, false, 2), (4, true, 4) })
        {
            Play play = new Play(0, setup: () =>
            {
                systemGame.firstLoad = false;
                systemGame.wonLastGame = won;
                systemGame.difficultyLevel = level;
            });
            play.Run("wait 0.1");
            Assert.Equal(expected, systemGame.difficultyLevel);
        }
    }
}
