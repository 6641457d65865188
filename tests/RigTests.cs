/*
 * Checks the stereo camera rig on the title scene, the title and office ambience scripts, and VR
 * mode, with each test starting from a fresh Play. The plain, Mid and Low name suffixes mark the
 * three quality tiers: quality 0 shows Low and the default "2x" shows Mid. The asserted tier
 * therefore reveals the current quality. Stereo settings are changed with Shift plus digit and
 * arrow keys, and a chosen mode is saved to preferences and read back by the next Play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13, 15 and 16: the stereo rig, the ambience scripts and VR mode.</summary>
public class RigTests
{
    /// <summary>
    /// The cameras are listed in left/right pairs per tier, so CamerasOn returns them in this fixed
    /// order and whole arrays can be compared with Assert.Equal.
    /// </summary>
    private static readonly string[] Cameras = { "cameraLeft", "cameraRight", "cameraLeftMid", "cameraRightMid", "cameraLeftLow", "cameraRightLow" };

    private static string[] CamerasOn() { return Cameras.Where(c => Play.Obj(c).camera.enabled).ToArray(); }

    private static string[] ScreensOn()
    {
        // Screen names are built per tier and then per base name, giving sHsbsL, …, sMono,
        // sHsbsLMid, and so on. The order of the shown screens is fixed by this loop, not by the
        // scene.
        return new[] { "", "Mid", "Low" }.SelectMany(t => new[] { "sHsbsL", "sHsbsR", "sOuL", "sOuR", "sAnL", "sAnR", "sMono" }.Select(s => s + t))
            .Where(Play.Shown).ToArray();
    }

    [Fact]
    public void ShiftDigitsPickTheStereoModeWhichIsSavedAndReadAtTheNextStart()
    {
        // Shift+4 selects anaglyph at the default 2x quality. Only the Mid camera pair and Mid
        // anaglyph screens are active, and "ana" is saved under cameraMode.
        Play play = new Play(0).Run("wait 0.1\nhold LeftShift\npress Alpha4\nwait 0.1");
        Assert.Equal("Anaglyph (Sep:50% Conv:0 deg)", Play.Text("stereoIndicator"));
        Assert.Equal("2x (SS 2400x1350, FXAA)", Play.Text("qualityIndicator"));
        Assert.Equal(new[] { "cameraLeftMid", "cameraRightMid" }, CamerasOn());
        Assert.Equal(new[] { "sAnLMid", "sAnRMid" }, ScreensOn());
        Assert.Equal("ana", PlayerPrefs.GetString("cameraMode", ""));
        // Three seconds after Shift is released, the indicator and quality label are hidden.
        play.Run("release LeftShift\nwait 3.1");
        Assert.False(Play.Shown("stereoIndicator") || Play.Shown("qualityLabel"));
        // Alpha9 without Shift leaves the stereo settings alone. The active render texture is
        // expected to be the external plane's target.
        play.Run("press Alpha9\nwait 0.02");
        Assert.Same(RenderTexture.active, Play.Get<controllerStereoExternal>("stereoExternalPlane").rt);

        // Play deletes all preferences before setup runs, so only these values are present at
        // start. The saved "vsbs" mode at quality 2 shows the unsuffixed over/under pair, and the
        // indicator stays hidden.
        new Play(0, setup: () => { PlayerPrefs.SetString("cameraMode", "vsbs"); PlayerPrefs.SetInt("qualityLevel", 2); }).Run("wait 0.1");
        Assert.Equal(new[] { "sOuL", "sOuR" }, ScreensOn());
        Assert.False(Play.Shown("stereoIndicator"));
        // An empty saved mode falls back to mono at the default Mid tier.
        new Play(0, setup: () => PlayerPrefs.SetString("cameraMode", "")).Run("wait 0.1");
        Assert.Equal(new[] { "sMonoMid" }, ScreensOn());
    }

    [Fact]
    public void AnaglyphFallsBackToMonoAtQualityZero()
    {
        // From the default quality, two Shift+9 presses reach 0. Anaglyph then falls back to mono
        // with the single left Low camera, and the indicator reads "Off".
        Play play = new Play(0).Run("wait 0.1\nhold LeftShift\npress Alpha4\npress Alpha9\npress Alpha9\nwait 0.1");
        Assert.Equal(0, controllerStereoCamera.qualityLevel);
        Assert.Equal(new[] { "cameraLeftLow" }, CamerasOn());
        Assert.Equal(new[] { "sMonoLow" }, ScreensOn());
        Assert.Equal("Off", Play.Text("stereoIndicator"));
        Assert.Equal("mono", Play.Get<controllerStereoCamera>("_stereoCamera").curCamMode);
    }

    [Fact]
    public void SeparationAndConvergenceStayWithinBoundsAndMoveTheEyesAndScreens()
    {
        Play play = new Play(0).Run("wait 0.1\nhold LeftShift");
        controllerStereoCamera rig = Play.Get<controllerStereoCamera>("_stereoCamera");
        // Twelve Up presses stop at the 100 cap, where the left eye sits at x -0.1. Twenty-five
        // Down presses stop at the floor of 5.
        for (int i = 0; i < 12; i++) play.Run("press UpArrow");
        Assert.Equal(100f, rig.separation);
        Assert.Equal(-0.1f, Play.Obj("cameraLeft").transform.localPosition.x, 4);
        for (int i = 0; i < 25; i++) play.Run("press DownArrow");
        Assert.Equal(5f, rig.separation);
        // Holding Right at convergence 0 leaves it at 0. Holding Left for 4.5 s stops at 2.
        play.Run("hold RightArrow\nwait 0.5\nrelease RightArrow");
        Assert.Equal(0f, rig.convergence);
        play.Run("hold LeftArrow\nwait 4.5\nrelease LeftArrow\nwait 0.02");
        Assert.Equal(2f, rig.convergence);
        // At separation 5 the eyes sit at ±0.005 in every tier. The side-by-side screen is offset
        // by 0.005 × (1 − 2 / 3) at convergence 2.
        Assert.Equal(-0.005f, Play.Obj("cameraLeftMid").transform.localPosition.x, 5);
        Assert.Equal(0.005f, Play.Obj("cameraRightLow").transform.localPosition.x, 5);
        Assert.Equal(0.005f * (1 - 2f / 3), Play.Obj("sHsbsL").renderer.material.GetTextureOffset("_MainTex").x, 5);
        Assert.Equal("Off", Play.Text("stereoIndicator"));
        // The default mode is mono, so the indicator reads "Off" until Shift+3 picks half
        // over/under. The current separation and convergence then appear in the text.
        play.Run("press Alpha3\nwait 0.02");
        Assert.Equal("Half Over/Under (Sep:5% Conv:2 deg)", Play.Text("stereoIndicator"));
    }

    [Fact]
    public void TitleAmbiencePlaysItsClipsInOrderFadesItsPlaneAndBurstsTheConfetti()
    {
        // The fade plane is hidden at 0.3 s and partly faded in by 0.8 s, before the intro is
        // logged. It is fully opaque by 2.8 s, by which point the intro has played, and clear
        // again by 6.8 s.
        Play play = new Play(0).Run("wait 0.3");
        Assert.False(Play.Shown("titleFade"));
        play.Run("wait 0.5");
        Assert.True(Play.Shown("titleFade"));
        Assert.InRange(Play.Obj("titleFade").renderer.material.color.a, 0.05f, 0.3f);
        Assert.False(play.Logged("titleIntro"));
        play.Run("wait 2");
        Assert.Equal(1f, Play.Obj("titleFade").renderer.material.color.a);
        Assert.True(play.Logged("[sound] titleMusic: titleIntro"));
        play.Run("wait 4");
        Assert.Equal(0f, Play.Obj("titleFade").renderer.material.color.a);
        Assert.True(Play.Get<ParticleSystem>("gameWinConfetti04b").bursts == 1);
        Vector3 balloon = Play.Obj("balloon").transform.position;
        // The balloon's printed position is compared to show it has moved from (1, 1, 2), with a
        // bounded random height.
        Assert.NotEqual(new Vector3(1, 1, 2).ToString(), balloon.ToString());
        Assert.InRange(balloon.y, 0.6f, 1.4f);
        play.Run("wait 20");
        string log = play.Log.ToString();
        // The three title clips must be logged in this order, and the last one is left playing on
        // loop.
        int intro = log.IndexOf("titleMusic: titleIntro"), theme = log.IndexOf("titleMusic: titleTheme"), ambience = log.IndexOf("titleMusic: titleAmbience");
        Assert.True(intro >= 0 && intro < theme && theme < ambience);
        Assert.True(Play.Obj("titleMusic").audio.isPlaying && Play.Obj("titleMusic").audio.loop);

        // With firstLoad cleared before start, the first-load plane is absent and the intro is
        // logged within 0.6 s.
        play = new Play(0, setup: () => systemGame.firstLoad = false).Run("wait 0.6");
        Assert.Null(Play.Obj("titleFirstLoadPlane"));
        Assert.True(play.Logged("[sound] titleMusic: titleIntro"));
    }

    [Fact]
    public void OfficeAmbienceSpinsPinsAnimatesFlickersAndJitters()
    {
        Play play = new Play(1).Run("wait 0.1");
        controllerLightEffect effect = Play.Get<controllerLightEffect>("cameraSurv05");
        // The flicker and noise boosts are set by hand after start. Within 2.5 s the light boost
        // returns to 0, the flicker stops and the noise alpha decays below 0.5.
        effect.tempIncrease = 1;
        effect.tempIncreaseFor = 1;
        effect.lightFxStopDelay = 2;
        Play.Get<Light>("cameraSurv05").enabled = true;
        controllerVideoNoise noise = Play.Get<controllerVideoNoise>("officeTr");
        noise.tempAlphaIncrease = 0.5f;
        play.Run("wait 0.5");
        Assert.InRange(Play.Get<Light>("cameraSurv05").intensity, 1, 6);
        Assert.InRange(Play.Obj("officeTr").renderer.material.color.a, 0.5f, 0.6f);
        Assert.NotEqual(0f, Play.Obj("officeTr").renderer.material.GetTextureOffset("_MainTex").y);
        play.Run("wait 2");
        Assert.Equal(0f, effect.tempIncrease);
        Assert.False(effect.lightFlicker);
        Assert.True(noise.tempAlphaIncrease < 0.5f);
        Assert.NotEqual(0f, Play.Obj("fan").transform.eulerAngles.y);
        // The cupcake and poster are expected at fixed local positions. The fan's rotation and the
        // stage figure's two clips show the other ambience scripts running.
        Assert.Equal(2.5f, Play.Obj("deskCupcake").transform.localPosition.z);
        Assert.Equal(1.3f, Play.Obj("deskPoster").transform.localPosition.y);
        Assert.True(play.Logged("[sound] stageFigure: stepClip"));
        play.Run("wait 7");
        Assert.True(play.Logged("[sound] stageFigure: origClip"));
    }

    [Fact]
    public void VirtualRealityDropsTheStereoRigHoldsTheTitleAndKillsBeforeTheHeadset()
    {
        // In VR the stereo rig and its cameras are never created.
        Play play = new Play(0, vr: true).Run("wait 0.1");
        Assert.Null(Play.Obj("_stereoCamera"));
        Assert.Null(Play.Obj("cameraLeftMid"));
        // One second after Space the fade is still hidden. A second Space about four seconds later
        // shows it within 0.6 s.
        play.Run("press Space\nwait 1");
        Assert.False(Play.Shown("titleFade"));
        play.Run("wait 3\npress Space\nwait 0.6");
        Assert.True(Play.Shown("titleFade"));
        // Clicking loads level 1, which logs the carried-over VR flag and replaces the monitor
        // with monitorVR at x -0.4, z 2.2.
        play.Run("wait 8\npress Mouse0\nwait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(play.Logged("Carry-over VR Flag"));
        Assert.Null(Play.Obj("monitor"));
        Assert.Equal(-0.4f, Play.Obj("monitorVR").transform.localPosition.x, 4);
        Assert.Equal(2.2f, Play.Obj("monitorVR").transform.localPosition.z, 4);
        Assert.True(play.Logged("NSEQ: Cam Switch name changed to camHit13"));
        Play.Get<systemAnimatronics>("_ScriptRunner").stupidChangeLikely = 0;
        AnimatronicTests.Route("animBonnie", 0, 7);
        AnimatronicTests.Route("animBonnie", 7, 7).stKillOdds = 5;
        // Until polls the state for up to 40 game seconds, frame by frame. The kill that ends the
        // game must show the VR variant parented to the headset's centre eye.
        Assert.True(play.Until(() => systemGame.gameState == 2, 40));
        Assert.True(Play.Shown("animBonnieKillVR"));
        Assert.False(Play.Shown("animBonnieKill"));
        Assert.Same(Play.Obj("CenterEyeAnchor").transform, Play.Obj("animBonnieKillVR").transform.parent);
    }

    [Fact]
    public void FirstScenesVirtualRealityFlagHoldsForEveryLaterScene()
    {
        foreach (bool vr in new[] { false, true })
        {
            Play play = new Play(0, vr).Run("wait 0.1");
            // The scene flag is flipped after the first scene starts. Scene 1 must still follow
            // the flag of the first scene in both passes.
            Scenes.VirtualReality = !vr;
            Application.LoadLevel(1);
            play.Run("wait 0.1");
            Assert.Equal(vr, systemGame._isVirtualReality);
            Assert.Equal(vr, Play.Get<systemGame>("_ScriptRunner").isVirtualReality);
            Assert.Equal(vr, Play.Obj("_stereoCamera") == null);
        }
    }
}
