/*
 * Forces nightmare draws on the title and night scenes and checks each event type, the level
 * chain, the activity and staring deaths, the hidden cameras and the sequences they play. Draw
 * sets the nightmare runner so that the next draw comes a second later and is certain.
 * lockNightmare fixes the event type and the hallucinate and major chances pick the level. Tests
 * then poll for the event's log line before acting, because its effects only start once the draw
 * fires. Several tests switch lockNightmare to 14 to let an event expire without a new one of the
 * same type replacing it.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 10 and 11: the nightmare events and the nightmare sequences.</summary>
public class NightmareTests
{
    /// <summary>A scene whose next draw, a second away, always creates an event of the locked type.</summary>
    private static Play Draw(int level, int lockType, float hallucinate = 0, float major = 0)
    {
        // The title scene waits 6.5 seconds before its runner is changed, the night only 0.1.
        Play play = new Play(level).Run(level == 0 ? "wait 6.5" : "wait 0.1");
        systemNightmare n = Play.Get<systemNightmare>("_ScriptRunner");
        n.holdTimer = 0;
        n.nightmareRate = 1;
        n.nightmareLikely = 100;
        n.nightmareHallucinate = hallucinate;
        n.nightmareMajor = major;
        // Any earlier setting of lockNightmare is overwritten here, so tests that need another
        // type change it after Draw.
        n.lockNightmare = lockType;
        return play;
    }

    [Fact]
    public void LightEventFlickersTheOfficeLightsAndRestoresThem()
    {
        Play play = Draw(1, 2);
        Assert.True(play.Until(() => play.Logged("GF: Type: light"), 1.1f));
        Assert.True(play.Logged("[sound] _ScriptRunner: lightNoise"));
        play.Run("wait 0.5");
        Assert.InRange(Play.Get<Light>("lightMain").intensity, 0.1f, 0.6f);
        Assert.InRange(Play.Get<Light>("lightAux").intensity, 0.1f, 0.6f);
        // The lights go back to exactly 1.2 for the main light and 0.8 for the aux light.
        Assert.True(play.Until(() => Play.Get<Light>("lightMain").intensity == 1.2f, 3));
        Assert.Equal(0.8f, Play.Get<Light>("lightAux").intensity);
    }

    [Fact]
    public void TitleScreenEventsGlitchTheFigureAndTheMonitor()
    {
        Play play = Draw(0, 11);
        Assert.True(play.Until(() => play.Logged("GF: Type: glitch animatronic"), 1.1f));
        play.Run("wait 0.1");
        Assert.True(Play.Obj("glitchTitle").animation.isPlaying);
        play.Run("wait 5");
        Assert.False(Play.Get<controllerAnimatronicGlitch>("glitchTitle").playAnim);

        play = Draw(0, 7);
        Assert.True(play.Until(() => play.Logged("GF: Type: gf cam glitch"), 1.1f));
        Assert.True(play.Logged("camera track"));
        Assert.True(play.Until(() => play.Logged("GF: Restoring camera texture object 1"), 3.1f));
        // The monitor texture is back to titleMonitor after the glitch.
        Assert.Equal("titleMonitor", Play.Texture("titleMonitor"));
    }

    [Fact]
    public void DrawChainGivesLevelOneTwoOrThree()
    {
        // Chances of 0 and 0 give L1, 100 and 0 give L2, and 100 and 100 give L3, read as the
        // prefix of the tally.
        foreach (var (hallucinate, major, tally) in new[] { (0f, 0f, "(L1)"), (100f, 0f, "(L2)"), (100f, 100f, "(L3)") })
        {
            Play play = Draw(1, 14, hallucinate, major);
            Assert.True(play.Until(() => systemNightmare.nightmareTally != string.Empty, 1.1f));
            Assert.StartsWith(tally, systemNightmare.nightmareTally);
        }
    }

    [Fact]
    public void ActivityCheckKillsAStillPlayerAndPassesAnActiveOne()
    {
        Play play = Draw(1, 99);
        // A one-second death timer keeps the check short; closing both doors is the activity that
        // passes it.
        Play.Get<systemNightmare>("_ScriptRunner").deathTimerStart = 1;
        Assert.True(play.Until(() => play.Logged("GF: Type: gf full apparition"), 1.1f));
        controllerDoor.closeLeftDoor = true;
        controllerDoor.closeRightDoor = true;
        Assert.True(play.Until(() => play.Logged("GF: ACTIVITY PASS!"), 1.1f));
        Assert.Equal(0.35f, Play.Get<systemNightmare>("_ScriptRunner").deathActivityTolerance, 4);
        Assert.Equal(1, systemGame.gameState);

        // Doing nothing this time fails the check, and the golden kill leads to level 4 within 9.1
        // seconds.
        play = Draw(1, 99);
        Play.Get<systemNightmare>("_ScriptRunner").deathTimerStart = 1;
        Assert.True(play.Until(() => systemGame.gameState == 2, 2.2f));
        Assert.True(play.Logged("GF: ACTIVITY DID NOT PASS! GAME OVER!"));
        Assert.True(Play.Shown("animGoldenFreddyKill") && Play.Get<Light>("animGoldenFreddyKill").enabled);
        Assert.True(play.Logged("[sound] animGoldenFreddyKill: goldenScream"));
        Assert.True(play.Until(() => Application.loadedLevel == 4, 9.1f));
    }

    [Fact]
    public void StaringAtThePurpleFigureKillsAndLookingAwaySurvives()
    {
        Play play = Draw(1, 13);
        Assert.True(play.Until(() => play.Logged("GF: Type: purple freddy"), 1.1f));
        Assert.True(Play.Shown("pfMain"));
        Assert.Equal(1.2f, Play.Get<controllerLightEffect>("cameraSurv05").tempIncrease);
        // Watching camera 5 while the purple figure is up ends the game within 5.2 seconds.
        controllerSurveillance.cameraActive = 5;
        Assert.True(play.Until(() => systemGame.gameState == 2, 5.2f));
        Assert.True(play.Logged("GF: Stared at purple too long! GAME OVER!"));

        play = Draw(1, 13);
        Assert.True(play.Until(() => play.Logged("GF: Type: purple freddy"), 1.1f));
        Play.Get<systemNightmare>("_ScriptRunner").lockNightmare = 14;
        // After 18 seconds with a different type locked, the figure is gone and the player alive;
        // locking it again brings it back within 10 seconds.
        play.Run("wait 18");
        Assert.Equal(1, systemGame.gameState);
        Assert.False(Play.Shown("pfMain"));
        Play.Get<systemNightmare>("_ScriptRunner").lockNightmare = 13;
        Assert.True(play.Until(() => Play.Shown("pfMain"), 10));
    }

    [Fact]
    public void HiddenCameraEventShowsTheSwitchThatLockNightmareCamNames()
    {
        Play play = Draw(1, 12);
        // In these tests, 3 here reveals camHit15 and 2 reveals camHit14.
        Play.Get<systemNightmare>("_ScriptRunner").lockNightmareCam = 3;
        play.Run("enter mainReticule switchCamera\npress Space\nexit mainReticule switchCamera");
        Assert.True(play.Until(() => systemNightmare.nightmareCamera == 15, 1.1f));
        play.Run("wait 0.1");
        Assert.True(Play.Shown("camHit15"));
        Assert.False(Play.Shown("camHit13") || Play.Shown("camHit14") || Play.Shown("camHit16"));
        Play.Get<systemNightmare>("_ScriptRunner").lockNightmare = 14;
        play.Run("wait 18");
        Assert.Equal(0, systemNightmare.nightmareCamera);
        Assert.False(Play.Shown("camHit15"));
    }

    [Fact]
    public void ChosenHiddenCameraPlaysItsSequenceAndEndsInItsKillersJumpScare()
    {
        Play play = Draw(1, 12);
        Play.Get<systemNightmare>("_ScriptRunner").lockNightmareCam = 2;
        play.Run("enter mainReticule switchCamera\npress Space\nexit mainReticule switchCamera\nenter mousePlane camHit14\nwait 2\npress Mouse0\nwait 0.1");
        Assert.Equal(14, controllerSurveillance.cameraActive);
        Assert.True(systemGame.lockControls);
        Assert.False(Play.Shown("monitorMap") || Play.Shown("camHit14"));
        // Choosing camera 14 saves nightmareCamera14, the key the ending tests seed to count
        // hidden cameras seen.
        Assert.Equal(1, PlayerPrefs.GetInt("nightmareCamera14", 0));
        Assert.True(play.Logged("[sound] _ScriptRunner: seq00Aud"));
        play.Run("wait 5");
        // The night timer reads 0 while the sequence plays.
        Assert.Equal(0f, systemGame.nightTimer);
        Assert.True(play.Logged("[sound] _ScriptRunner: seq02Aud"));
        Assert.True(play.Until(() => systemGame.gameState == 2, 8));
        Assert.Equal("CAM 14 - IT'S ME", Play.Text("monitorIndicator"));
        Assert.True(Play.Shown("animBonnieKill"));
    }

    [Fact]
    public void SequenceClearsItsListedGroupsAndTheGoldenKillerEndsInTheSpecialGameOver()
    {
        // X starts sequence 0 directly; viewing camera 16 shows its groups, each later one
        // clearing the earlier ones.
        Play play = new Play(1).Run("wait 0.1\npress X\nwait 0.1");
        Assert.Equal(0, systemNightmareSequence._sequenceNumber);
        controllerSurveillance.cameraActive = 16;
        play.Run("wait 4.1");
        Assert.False(Play.Shown("seq16Group00Figure") || Play.Shown("seq16Group01Figure"));
        Assert.True(Play.Shown("seq16Group02Figure"));
        play.Run("wait 6");
        for (int g = 0; g < 5; g++) Assert.False(Play.Shown("seq16Group0" + g + "Figure"));
        Assert.True(Play.Shown("seq16Group05Figure"));
        Assert.True(play.Until(() => systemNightmare.iKilledHim, 2.5f));
        Assert.True(play.Until(() => Application.loadedLevel == 4, 9.1f));
    }

    [Fact]
    public void SplineCameraMovesAlongItsNodesAndStopsAtTheLast()
    {
        Play play = new Play(1).Run("wait 0.1");
        SequenceSplineAnimator spline = Play.Get<SequenceSplineAnimator>("cameraSurv13");
        Transform camera = spline.transform;
        spline.speed = 0.25f;
        play.Run("wait 1");
        Vector3 firstLeg = camera.position;
        Assert.Equal(130f, firstLeg.x, 3);
        // At speed 0.25, one second covers 0.25 × (6 + |(6, −1, 0)|), about 3.02 along z; a second
        // at speed 1 ends on the last node (136, 2, 6).
        Assert.Equal(0.25f * (6 + Mathf.Abs(new Vector3(6, -1, 0).magnitude)), firstLeg.z, 2);
        spline.speed = 1;
        play.Run("wait 1");
        Assert.Equal(136f, camera.position.x, 4);
        Assert.Equal(2f, camera.position.y, 4);
        Assert.Equal(6f, camera.position.z, 4);
    }
}
