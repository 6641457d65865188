/*
 * Drives the night scene through scripted input and timed waits, then checks the animatronic
 * figures, Foxy and the game-over scenes by reading static state, scene objects and the log. Most
 * tests build a fresh Play through Night, which holds off the nightmare draw. Route then rewrites
 * one state's inspector values so that figure goes where the test wants on its next tick. Routes,
 * door and light flags must be set before the wait that lets the figure tick. Checks follow either
 * a fixed Run wait or an Until poll with a time limit, because moves and kills happen on later
 * ticks.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 8 and 9: the animatronics, Foxy and the game-over scenes.</summary>
public class AnimatronicTests
{
    /// <summary>The night scene with the nightmare events held off, so only the figures act.</summary>
    private static Play Night(string before = "")
    {
        // The caller's commands run first and a short wait always ends the script. For example,
        // Night("set _ScriptRunner systemFoxy.conflictAnims\n") runs that set line and then "wait
        // 0.1" before the runner's components are changed below.
        Play play = new Play(1).Run(before + "wait 0.1");
        // A hold timer of 999 keeps the nightmare draw from coming due within these tests; the
        // nightmare tests set it to 0 to get a draw.
        Play.Get<systemNightmare>("_ScriptRunner").holdTimer = 999;
        Play.Get<systemAnimatronics>("_ScriptRunner").stupidChangeLikely = 0;
        return play;
    }

    /// <summary>Inspector values that send a figure from one state straight to another on its next tick.</summary>
    internal static dataAnimatronic Route(string figure, int from, int to)
    {
        // State objects are named figure, "0", then the state number, so this lookup only fits
        // states 0 to 9. For example, Route("animBonnie", 7, 7) edits animBonnie07.
        dataAnimatronic d = Play.Get<dataAnimatronic>(figure + "0" + from);
        d.positionNext = to;
        d.positionNextBrite = 0;
        d.minCycles = 0;
        d.stActivityBias = 100;
        // The state object is returned so callers can set further odds on it, as the door tests do
        // with stKillOdds and stRetreatOdds.
        return d;
    }

    [Fact]
    public void FigureMovesAlongItsPathAndWatchingItRaisesAggressionAndFreezesIt()
    {
        Play play = Night();
        Route("animBonnie", 0, 2);
        // Index 1 of currentStates is Bonnie here; the move from 0 to 2 must land within four
        // seconds.
        Assert.True(play.Until(() => systemAnimatronics.currentStates[1] == 2, 4));
        Assert.True(play.Logged("->STATE 0 to 2 ->DEST animBonnie02Main"));
        Assert.False(Play.Shown("animBonnie00"));
        Assert.True(Play.Shown("animBonnie02"));
        Assert.True(play.Logged("[sound] animBonnie00: animSoundMove"));
        // Passing cameras 01 and 05 sets their killLightFor to about two seconds, checked to one
        // decimal place.
        Assert.Equal(2f, Play.Get<controllerCameraSurveillance>("cameraSurv01").killLightFor, 1);
        Assert.Equal(2f, Play.Get<controllerCameraSurveillance>("cameraSurv05").killLightFor, 1);
        Assert.True(Play.Get<controllerVideoNoise>("cameraSurvPlaneNoiseTrans").tempAlphaIncrease > 0.45f);
        // After the move, a sound from the new spot is logged; the prefix match accepts any clip
        // name.
        play.Run("wait 2.1");
        Assert.True(play.Logged("[sound] animBonnie02: "));
        play.Run("wait 3.5");
        Assert.True(play.Logged("animBonnie state path: 0>2;"));

        // The monitor is raised and camera 5 is then forced directly, so the one-second wait is
        // spent watching Bonnie's new spot.
        play.Run("enter mainReticule switchCamera\npress Space\nwait 0.1");
        controllerSurveillance.cameraActive = 5;
        play.Run("wait 1");
        dataAnimatronic watched = Play.Get<dataAnimatronic>("animBonnie02");
        Assert.True(play.Logged("Bonnie being stared at, doesn't like it one bit!"));
        Assert.True(watched.aggressionLevel > 0);
        // A twitch clip speed of 0 is how the freeze is observed.
        Assert.Equal(0f, Play.Obj("animBonnie02").animation["bonnieTwitch"].speed);
    }

    [Fact]
    public void AtAnOpenDoorTheKillStartsTheJumpScareThenGameOverThenTheTitle()
    {
        Play play = Night();
        // Two routes are needed: 0 to 7 brings Bonnie to the door, and 7 to 7 keeps it there each
        // tick until the kill odds roll.
        Route("animBonnie", 0, 7);
        dataAnimatronic door = Route("animBonnie", 7, 7);
        door.stKillOdds = 5;
        // The kill is a chance per tick, so up to 40 seconds is allowed; a gameState of 2 marks
        // it.
        Assert.True(play.Until(() => systemGame.gameState == 2, 40));
        Assert.True(play.Logged("->Activate kill (animBonnieKill)"));
        play.Run("wait 0.5");
        GameObject kill = Play.Obj("animBonnieKill");
        Assert.True(kill.renderer.enabled);
        Assert.Same(Play.Obj("_stereoCamera").transform, kill.transform.parent);
        Assert.True(Play.Get<Light>("animBonnieKillLight").enabled);
        Assert.True(play.Logged("[sound] animBonnieKill: bonnieScream"));
        // A nonzero head yaw shows the kill head is moving.
        Assert.NotEqual(0f, Play.Obj("animBonnieKillHead").transform.localEulerAngles.y);
        Assert.True(play.Until(() => Application.loadedLevel == 3, 4));
        // The scream is counted once even after the scene change to level 3; the title, level 0,
        // must follow within 8.6 seconds.
        Assert.Equal(1, play.Count("[sound] animBonnieKill: bonnieScream"));
        Assert.True(play.Until(() => Application.loadedLevel == 0, 8.6f));
    }

    [Fact]
    public void ClosedDoorDeniesTheKillAndTheFigureRetreatsOrStays()
    {
        // Two passes: odds of 2 expect a retreat to state 0, and odds of 0 expect Bonnie to stay
        // at 7.
        foreach (float retreatOdds in new[] { 2f, 0f })
        {
            Play play = Night();
            // The door is closed before routing, so the kill roll meets a shut door and is denied.
            controllerDoor.closeLeftDoor = true;
            Route("animBonnie", 0, 7);
            dataAnimatronic door = Route("animBonnie", 7, 7);
            door.stKillOdds = 5;
            door.stRetreatOdds = retreatOdds;
            Assert.True(play.Until(() => play.Logged("**DENIED!"), 40));
            play.Run("wait 0.1");
            Assert.Equal(1, systemGame.gameState);
            Assert.Equal(retreatOdds > 0 ? 0 : 7, systemAnimatronics.currentStates[1]);
            Assert.True(play.Logged(retreatOdds > 0 ? "**DENIED! GO" : "**DENIED! STAY"));
        }
    }

    [Fact]
    public void ShownFigureThatListsTheMoverAsAConflictMakesItAbandon()
    {
        Play play = Night();
        // Chica's state 4 is marked shown. Freddy is routed to state 4, where Chica's conflict
        // list names him, so he abandons, stays at state 0, and animFreddy00 stays visible.
        Play.Get<dataAnimatronic>("animChica04").currentlyShown = true;
        Route("animFreddy", 0, 4);
        play.Run("wait 3.5");
        Assert.True(play.Logged("**animFreddy CONFLICTS animChica ABANDON"));
        Assert.Equal(0, systemAnimatronics.currentStates[2]);
        Assert.True(Play.Shown("animFreddy00"));
    }

    [Fact]
    public void LitDoorKeepsAFigureFromLeavingOrEnteringTheLitSpot()
    {
        Play play = Night();
        controllerLight.leftLightActive = true;
        Route("animBonnie", 0, 6);
        play.Run("wait 3.5");
        // With the left light on, Bonnie cannot enter state 6. The route values persist, so
        // turning the light off lets the same move finish.
        Assert.True(play.Logged("**LL ON, cannot go 6"));
        Assert.Equal(0, systemAnimatronics.currentStates[1]);

        controllerLight.leftLightActive = false;
        play.Run("wait 3.5");
        Assert.Equal(6, systemAnimatronics.currentStates[1]);
        controllerLight.leftLightActive = true;
        // Lit and with the door open, Bonnie also cannot leave 6 for 5.
        Route("animBonnie", 6, 5);
        play.Run("wait 3.5");
        Assert.True(play.Logged("**LL ON LD OPEN, cannot go to 5"));
        Assert.Equal(6, systemAnimatronics.currentStates[1]);
    }

    [Fact]
    public void FoxyAdvancesItsCurtainStagesAndKillsAtTheOpenDoor()
    {
        Play play = Night("set _ScriptRunner systemFoxy.conflictAnims\n");
        systemFoxy foxy = Play.Get<systemFoxy>("_ScriptRunner");
        foxy.waitToStart = 0;
        foxy.waitEachState = 0;
        // Zero waits and a likelihood of 100 let Foxy advance at each check. Stage 1 shows the
        // peek and the second curtain, stage 3 the running clip, and the kill comes within another
        // second.
        foxy.stateChangeLikely = 100;
        Assert.True(play.Until(() => systemFoxy.animState == 1, 3.5f));
        Assert.True(Play.Shown("foxyPeek") && Play.Shown("foxyCurtain01") && !Play.Shown("foxyCurtain00"));
        Assert.True(play.Until(() => systemFoxy.animState == 3, 7));
        Assert.True(Play.Shown("foxyRun") && Play.Obj("foxyRun").animation.isPlaying);
        Assert.True(play.Until(() => systemGame.gameState == 2, 1));
        Assert.True(play.Logged("FOXY Wants to Kill, GO!"));
        play.Run("wait 0.1");
        Assert.True(Play.Shown("foxyKill") && Play.Get<Light>("foxyKillLight").enabled);
        Assert.True(play.Until(() => Application.loadedLevel == 3, 6.1f));
    }

    [Fact]
    public void FoxyKnocksAtTheClosedDoorDrainingPowerThenRetreats()
    {
        Play play = Night();
        systemFoxy foxy = Play.Get<systemFoxy>("_ScriptRunner");
        // With manualMoving set, the three Alpha7 presses below are what bring Foxy to the closed
        // door.
        foxy.manualMoving = true;
        controllerDoor.closeLeftDoor = true;
        play.Run("press Alpha7\npress Alpha7\npress Alpha7");
        Assert.True(play.Until(() => play.Logged("FOXY Wants to Kill, Door CLOSED; Wait!"), 1));
        float before = systemPower.currentPower;
        Assert.True(play.Logged("[sound] foxyKill: audioDoorBang"));
        Assert.True(play.Until(() => systemFoxy.animState == 0, 6.1f));
        // The expected drop is (0.5 + 4 + 3) * 6 = 45 power, compared after rounding to whole
        // numbers.
        Assert.Equal((0.5f + 4 + 3) * 6, before - systemPower.currentPower, 0);
        // After the knock, doorDamage reads 4, which matches the retreat log's next-knock rate.
        Assert.Equal(4f, foxy.doorDamage);
        Assert.True(play.Logged("FOXY Cannot Kill, Retreat; Next Knock 4 power pts per sec"));
        Assert.True(Play.Shown("foxyCurtain00"));
        Assert.Equal(1, systemGame.gameState);
    }

    [Fact]
    public void SpecialGameOverStaysUntilThePlayerQuits()
    {
        // Level 4 is still loaded after 30 seconds; only LeftShift held with Escape asks to quit.
        Play play = new Play(4).Run("wait 30");
        Assert.Equal(4, Application.loadedLevel);
        play.Run("hold LeftShift\npress Escape");
        Assert.True(Application.quitRequested);
    }
}
