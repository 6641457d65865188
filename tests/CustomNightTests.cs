/*
 * Exercises the custom-night screen (scene 5): held buttons that step a value, the 0 to 20 limits,
 * handing the values to the night, and the customRatio mapping. A button press is scripted as a
 * pointer enter, a mouse hold or press, and an exit on mousePlane, so a held button keeps stepping
 * for as long as the wait lasts.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 2: the custom-night screen (systemCustomNight, controllerCustomSetting, controllerMousePointer).</summary>
public class CustomNightTests
{
    [Fact]
    public void HeldButtonStepsAValueAndStartHandsTheValuesToTheNight()
    {
        // Moving the mouse by 20, 20 leaves the pointer plane at negative local x and y.
        Play play = new Play(5).Run("wait 0.1\nmouse 20 20\nwait 0.02");
        Vector3 pointer = Play.Obj("mousePlane").transform.localPosition;
        Assert.True(pointer.x < 0 && pointer.y < 0);
        play.Run("enter mousePlane btnFreddyActUp\nhold Mouse0\nwait 0.5\nrelease Mouse0\nexit mousePlane btnFreddyActUp\nwait 0.1");
        // A range is used because the step count depends on how many ticks fall inside the
        // half-second hold.
        Assert.InRange(systemCustomNight.puFrAct, 9, 11);
        Assert.Equal(systemCustomNight.puFrAct.ToString(), Play.Text("valueFrAct"));
        play.Run("enter mousePlane btnStart\npress Mouse0\nwait 0.1");
        Assert.True(Play.Shown("loadingLabel"));
        play.Run("wait 0.5");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(5, systemGame.difficultyLevel);
        Assert.True(play.Logged("GAME: Picking up values from selection screen"));
        // The log pairs the picked Freddy value with 6, each out of 20.
        Assert.True(play.Logged("Freddy: " + systemCustomNight.puFrAct + "/20 6/20"));
        Assert.True(play.Logged("Custom Ratio: "));
        Assert.Equal("Night #1 (Custom Night #1)", Play.Text("labelNight"));
    }

    [Fact]
    public void ValuesStayWithinZeroToTwentyAndAllTwentyIsCounted()
    {
        // Holding Down for 1.5 seconds and Up for 2.5 seconds runs past the limits, so the asserts
        // see the clamped 0 and 20.
        Play play = new Play(5).Run("wait 0.1\nenter mousePlane btnBonnieAIDown\nhold Mouse0\nwait 1.5\nrelease Mouse0\nexit mousePlane btnBonnieAIDown");
        play.Run("enter mousePlane btnNightmareActUp\nhold Mouse0\nwait 2.5\nrelease Mouse0\nexit mousePlane btnNightmareActUp\nwait 0.1");
        Assert.Equal(0, systemCustomNight.puBoAI);
        Assert.Equal("0", Play.Text("valueBoAI"));
        Assert.Equal(20, systemCustomNight.puNmAct);
        Assert.Equal("20", Play.Text("valueNmAct"));

        // puNmAct is already 20 from the hold above, so after these lines all eight values are 20
        // and the label gains the All-20 count.
        systemCustomNight.puBoAct = systemCustomNight.puBoAI = systemCustomNight.puChAct = systemCustomNight.puChAI = 20;
        systemCustomNight.puFrAct = systemCustomNight.puFrAI = systemCustomNight.puFxAct = 20;
        play.Run("enter mousePlane btnStart\npress Mouse0\nwait 0.7");
        Assert.Equal("Night #1 (Custom Night #1; All-20 #1)", Play.Text("labelNight"));
    }

    [Fact]
    public void CustomRatioMapsZeroToTwentyOntoItsRangeAndClampsOutsideIt()
    {
        new Play(5).Run("wait 0.1");
        systemGame game = Play.Get<systemGame>("_ScriptRunner");
        // Worked values: 6 is 6/20 = 0.3 of the way, giving 0.3 × 1.6 = 0.48, and 22 − 0.3 × 22 =
        // 15.4 going downward. An input of 25 clamps to the 20 end (1.6), and −3 clamps to the 0
        // end (22).
        Assert.Equal(0.48f, game.customRatio(6, 0, 1.6f, true), 4);
        Assert.Equal(15.4f, game.customRatio(6, 22, 0, false), 4);
        Assert.Equal(1.6f, game.customRatio(25, 0, 1.6f, true), 4);
        Assert.Equal(22f, game.customRatio(-3, 22, 0, false), 4);
    }
}
