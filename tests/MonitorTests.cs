/*
 * Checks the camera monitor in the night scene: raising it, switching feeds by clicking the map,
 * captions, the 3D right-eye planes, the sweeping camera, and mouse look on both the office view
 * and the ending's orbit camera. RaiseMonitor presses Space on the switchCamera reticule; every
 * monitor test starts from it or from that same script. Map clicks are made by hovering a camHit
 * object on mousePlane and pressing Mouse0, and they only count once the monitor has finished
 * rising. Look angles are read from localEulerAngles, which keep values in 0 to 360, so negative
 * pitches and yaws appear shifted by 360.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 7 and 14: the camera monitor, and looking around.</summary>
public class MonitorTests
{
    private static Play RaiseMonitor()
    {
        // The reticule is left again so that later mouse presses are not taken as presses on it.
        return new Play(1).Run("wait 0.1\nenter mainReticule switchCamera\npress Space\nexit mainReticule switchCamera\nwait 0.1");
    }

    [Fact]
    public void MonitorRisesOnTheLastCameraSwitchesOnAClickAndCloses()
    {
        Play play = RaiseMonitor();
        // The first raise selects camera 4.
        Assert.Equal(4, controllerSurveillance.cameraActive);
        Assert.Equal("CAM 04 - Supply Closet", Play.Text("monitorIndicator"));
        Assert.True(Play.Shown("cameraSurvPlane04") && Play.Obj("cameraSurv04").camera.enabled);
        Assert.True(play.Logged("[sound] cameraSurvPlane04: camBackground04"));
        // Hovering camHit05 for 2.5 seconds gives the monitor time to settle at z 1.3 and scale 1
        // before the click.
        play.Run("enter mousePlane camHit05\nwait 2.5");
        Assert.Equal(1.3f, Play.Obj("monitor").transform.localPosition.z, 3);
        Assert.Equal(1f, Play.Obj("monitor").transform.localScale.x, 3);
        play.Run("press Mouse0\nwait 0.1");
        Assert.Equal(5, controllerSurveillance.cameraActive);
        // Camera 5 carries the [3D] prefix and shows its _R plane next to the main one.
        Assert.Equal("[3D] CAM 05 - Backstage", Play.Text("monitorIndicator"));
        Assert.True(Play.Shown("cameraSurvPlane05") && Play.Shown("cameraSurvPlane05_R"));
        Assert.False(Play.Shown("cameraSurvPlane04"));
        Assert.Equal("mapCam05", Play.Texture("monitorMap"));
        Assert.True(Play.Obj("cameraSurv05").camera.enabled && Play.Get<Light>("cameraSurv05").enabled);
        Assert.False(Play.Obj("cameraSurv04").camera.enabled);
        Assert.False(Play.Obj("cameraSurvPlane04").audio.isPlaying);
        Assert.True(Play.Shown("cameraSurvPlaneNoiseOpaque"));
        // The opaque noise shown at the switch is gone within 0.8 seconds.
        play.Run("wait 0.8");
        Assert.False(Play.Shown("cameraSurvPlaneNoiseOpaque"));
        // A right click closes the monitor; after 3 seconds it is back at z 1.8 or more.
        play.Run("press Mouse1\nwait 3");
        Assert.Equal(0, controllerSurveillance.cameraActive);
        Assert.False(controllerSurveillance.cameraSystemActive);
        Assert.False(Play.Shown("monitorBackground") || Play.Shown("monitorMap") || Play.Shown("monitorIndicator"));
        Assert.True(Play.Obj("monitor").transform.localPosition.z >= 1.8f);
        // One camActivate for each of the open, the switch and the close.
        Assert.Equal(3, play.Count("[sound] monitor: camActivate"));
    }

    [Fact]
    public void CaptionAndRightPlanesFollowTheCameraAndCustomTitleOverridesOnce()
    {
        Play play = RaiseMonitor();
        // Writing cameraActive directly is enough to switch; camera 12 is 3D, while camera 3 is
        // not and hides 12's planes.
        controllerSurveillance.cameraActive = 12;
        play.Run("wait 0.1");
        Assert.Equal("[3D] CAM 12 - Restrooms", Play.Text("monitorIndicator"));
        Assert.True(Play.Shown("cameraSurvPlane12_R"));
        controllerSurveillance.cameraActive = 3;
        play.Run("wait 0.1");
        Assert.Equal("CAM 03 - Party Room", Play.Text("monitorIndicator"));
        Assert.False(Play.Shown("cameraSurvPlane12") || Play.Shown("cameraSurvPlane12_R"));
        Assert.Equal("mapCam03", Play.Texture("monitorMap"));
        controllerSurveillance.customTitle = "NO SIGNAL";
        play.Run("wait 0.02");
        Assert.Equal("NO SIGNAL", Play.Text("monitorIndicator"));
        // The custom title is shown for one update and then cleared to empty.
        Assert.Equal(string.Empty, controllerSurveillance.customTitle);
    }

    [Fact]
    public void MapClicksAreRefusedWhileTheMonitorIsDownOrStillOpening()
    {
        // A click while the monitor is down is refused, and camHit05's collider is off.
        Play play = new Play(1).Run("wait 0.1\nenter mousePlane camHit05\npress Mouse0\nwait 0.1");
        Assert.Equal(0, controllerSurveillance.cameraActive);
        Assert.False(Play.Obj("camHit05").collider.enabled);
        // A click only 0.1 seconds after raising is also refused, leaving camera 4.
        play.Run("enter mainReticule switchCamera\npress Space\nexit mainReticule switchCamera\nwait 0.1\npress Mouse0\nwait 0.1");
        Assert.Equal(4, controllerSurveillance.cameraActive);
        play.Run("exit mousePlane camHit05\nenter mousePlane camHit13\nwait 2\npress Mouse0\nwait 0.1");
        Assert.Equal(4, controllerSurveillance.cameraActive);
        // camHit13 is hidden, so even after 2 seconds a click on it changes nothing.
        Assert.False(Play.Shown("camHit13"));
    }

    [Fact]
    public void SweepingCameraTurnsBetweenItsBoundsAndPausesAtEach()
    {
        Play play = RaiseMonitor();
        controllerSurveillance.cameraActive = 2;
        controllerCameraSurveillance sweep = Play.Get<controllerCameraSurveillance>("cameraSurv02");
        // One fixed step of rotation, used as the allowed overshoot past each bound.
        float step = sweep.rotRate * Engine.FixedStep;
        Assert.True(play.Until(() => sweep.rotCurrent >= sweep.rotAmountCeil, 3));
        float top = sweep.rotCurrent;
        play.Run("wait 0.9");
        // The camera holds still for at least 0.9 seconds at the top bound.
        Assert.Equal(top, sweep.rotCurrent);
        Assert.True(play.Until(() => sweep.rotCurrent <= sweep.rotAmountFloor, 6));
        Assert.InRange(top, 30, 30 + step);
        Assert.InRange(sweep.rotCurrent, -30 - step, -30);
        // The −30 bound reads as 330 in localEulerAngles, hence the −360.
        Assert.Equal(sweep.rotCurrent, Play.Obj("cameraSurv02").transform.localEulerAngles.y - 360, 2);
    }

    [Fact]
    public void MouseTurnsTheViewWithItsSensitivityAndTheOrbitCameraCirclesAndZooms()
    {
        // At mouseMultInt 100, a move of 2, 1 gives a yaw of 30 and a pitch of 345 (−15): 15
        // degrees per unit, with upward motion lowering the pitch.
        Play play = new Play(1, prefs: ("mouseMultInt", 100)).Run("wait 0.1\nmouse 2 1\nwait 0.02");
        Transform view = Play.Obj("_stereoCamera").transform;
        Assert.Equal(30f, view.localEulerAngles.y, 2);
        Assert.Equal(345f, view.localEulerAngles.x, 2);

        play = new Play(2).Run("wait 0.1");
        Transform orbit = Play.Obj("endingCamera").transform;
        Vector3 target = Play.Obj("ending").transform.position;
        // The ending orbit camera starts 5 units from its target; a move of 2 turns it to a yaw of
        // 10.
        Assert.Equal(5f, (orbit.position - target).magnitude, 3);
        play.Run("mouse 2 0\nwait 0.02");
        Assert.Equal(10f, orbit.eulerAngles.y, 2);
        play.Run("mouse 0 0 -10\nwait 0.04");
        // A scroll of −10 brings it in to 1.5, and +10 takes it back to 5.
        Assert.Equal(1.5f, (orbit.position - target).magnitude, 3);
        play.Run("mouse 0 0 10\nwait 0.04");
        Assert.Equal(5f, (orbit.position - target).magnitude, 3);
    }

    [Fact]
    public void PitchIsClampedAndNothingTurnsWhileTheMonitorIsOpen()
    {
        Play play = new Play(1).Run("wait 0.1\nmouse 0 10\nwait 0.02");
        Transform view = Play.Obj("_stereoCamera").transform;
        // Pitch stops at 300 (−60) upward and 60 downward however far the mouse moves.
        Assert.Equal(300f, view.localEulerAngles.x, 2);
        play.Run("mouse 0 -20\nwait 0.02");
        Assert.Equal(60f, view.localEulerAngles.x, 2);
        // With the monitor up, a move of 3, 3 leaves yaw at 0 and pitch at 60.
        play.Run("enter mainReticule switchCamera\npress Space\nwait 0.1\nmouse 3 3\nwait 0.02");
        Assert.Equal(0f, view.localEulerAngles.y, 2);
        Assert.Equal(60f, view.localEulerAngles.x, 2);
    }
}
