/*
 * Drives the office scene, level 1, through the shared Play harness and checks the night clock,
 * the phone call, the door and hall-light switches, and the power drain along with what happens
 * when power runs out. Each test builds a fresh Play, which restores the scripts' statics, so any
 * test setup is written after start, either through host "set" commands or by assigning statics
 * directly. Time advances only through wait commands in game seconds, so every assertion reads the
 * state after a known amount of simulated time.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 3 to 6: the night clock and phone call, doors, hall lights and power.</summary>
public class OfficeTests
{
    [Fact]
    public void PhoneCallPlaysOncePerSessionAndTheClockScrollsEachHour()
    {
        // The setup delegate runs before Host.Start, so the difficulty is already in place when
        // the scene's scripts first read it.
        Play play = new Play(1, setup: () => systemGame.difficultyLevel = 1);
        // A shortened night duration lets the first hour change land within 5.5 game seconds. The
        // clock label's texture offset is then checked to have scrolled to about 0.64.
        play.Run("set _ScriptRunner systemGame.nightDuration 18\nwait 5.5");
        Assert.True(play.Logged("TIME hour goes to : 1AM"));
        Assert.InRange(Play.Obj("labelTime").renderer.material.GetTextureOffset("_MainTex").y, 0.635f, 0.645f);
        // Reloading the same level inside one Play logs the scene line a second time. The phone
        // clip must still be logged only once, which shows the call is tied to the session and not
        // to each scene load.
        Application.LoadLevel(1);
        play.Run("wait 1");
        Assert.Equal(2, play.Count("This is scene :1"));
        Assert.Equal(1, play.Count("[sound] phone: phoneAudio0201"));
    }

    [Fact]
    public void DoorSwitchClosesAndOpensTheDoorWithItsSoundsAndLabel()
    {
        // Only pointing the reticule at the switch raises its alpha to 1. Exiting it drops the
        // alpha back to 0.3, as checked at the end of this test.
        Play play = new Play(1).Run("wait 0.1\nenter mainReticule switchDoorLeft\nwait 0.1");
        Assert.Equal(1f, Play.Obj("switchDoorLeft").renderer.material.color.a);
        play.Run("press Space\nwait 2");
        // A closed door sits at y 2 and shows label texture tx1. Opening it raises it to at least
        // 6.6 and restores txDefault.
        Assert.Equal(2f, Play.Obj("doorLeft").transform.position.y);
        Assert.Equal("tx1", Play.Texture("labelDoorLeft"));
        Assert.True(play.Logged("[sound] doorLeft: doorCloseSound"));
        Assert.True(play.Logged("[sound] doorLeft: doorSlamSound"));
        play.Run("press Space\nwait 2\nexit mainReticule switchDoorLeft\nwait 0.1");
        Assert.True(Play.Obj("doorLeft").transform.position.y >= 6.6f);
        Assert.Equal("txDefault", Play.Texture("labelDoorLeft"));
        Assert.True(play.Logged("[sound] doorLeft: doorOpenSound"));
        Assert.Equal(0.3f, Play.Obj("switchDoorLeft").renderer.material.color.a);
    }

    [Fact]
    public void HallLightComesOnAfterItsDelayShowsTheDoorAndGoesOffByItself()
    {
        Play play = new Play(1).Run("wait 0.1");
        // The animatronic flag is set after start, because constructing Play would otherwise reset
        // it.
        systemAnimatronics.isAtLeftDoor = true;
        // After 0.5 s the light is still off while the label already shows tx2. It comes on by 2.3
        // s, and the knock is logged once.
        play.Run("enter mainReticule switchLightLeft\npress Space\nwait 0.5");
        Assert.False(Play.Get<Light>("lightLeft").enabled);
        Assert.Equal("tx2", Play.Texture("labelLightLeft"));
        play.Run("wait 1.8");
        Assert.True(Play.Get<Light>("lightLeft").enabled);
        Assert.True(controllerLight.leftLightActive);
        Assert.Equal(1, play.Count("[sound] _ScriptRunner: doorKnock"));
        play.Run("wait 3.1");
        Assert.False(Play.Get<Light>("lightLeft").enabled);
        Assert.False(systemControls.leftLight);
        // A second on and off cycle leaves the light off with the default label, and the knock
        // count stays at one.
        play.Run("press Space\nwait 2.4\npress Space\nwait 0.1");
        Assert.False(Play.Get<Light>("lightLeft").enabled);
        Assert.Equal("txDefault", Play.Texture("labelLightLeft"));
        Assert.Equal(1, play.Count("[sound] _ScriptRunner: doorKnock"));
    }

    [Fact]
    public void ClosedDoorsDrainPowerShownByTheLabelAndTheMeter()
    {
        Play play = new Play(1).Run("wait 0.1\nenter mainReticule switchDoorLeft\npress Space\nexit mainReticule switchDoorLeft");
        play.Run("enter mainReticule switchDoorRight\npress Space\nexit mainReticule switchDoorRight\nwait 10");
        // Starting from 1000, the bounds allow 9.7 to 10.3 seconds of drain at 8.5 a second with
        // both doors closed.
        Assert.InRange(systemPower.currentPower, 1000 - 10.3f * 8.5f, 1000 - 9.7f * 8.5f);
        // The label is power divided by 10, rounded, with a percent sign. For example, 914 becomes
        // "91%".
        Assert.Equal((int)Mathf.Round(systemPower.currentPower / 10) + "%", Play.Text("labelPower"));
        // The meter's x is -0.8 + 0.6 × points / 17.5, the 17.5 ceiling checked at the end of the
        // next test. At 8.5 points this gives about -0.509.
        Assert.Equal(-0.8f + 0.6f * 8.5f / 17.5f, Play.Obj("meterPower").transform.localPosition.x, 3);
    }

    [Fact]
    public void DrainIsTheSumOfWhatIsInUsePlusTheOneShotExternalCost()
    {
        Play play = new Play(1).Run("wait 0.1");
        systemControls.leftLight = true;
        controllerDoor.closeRightDoor = true;
        controllerSurveillance.cameraActive = 4;
        play.Run("wait 0.02");
        // The left light, the right door and camera 4 together cost 10.5 points. The per-frame
        // draw is that cost times the 0.02 s frame.
        Assert.Equal(10.5f, systemPower.consPts, 3);
        Assert.Equal(10.5f * 0.02f, systemPower.currentDraw, 4);
        // The external cost is added to a single frame only: the draw becomes 0.21 + 5 and the
        // reported points 10.5 + 5 / 0.02 = 260.5. On the next frame the draw falls back to 0.21.
        systemPower.consExternal = 5;
        play.Run("wait 0.02");
        Assert.Equal(10.5f * 0.02f + 5, systemPower.currentDraw, 4);
        Assert.Equal(10.5f + 5 / 0.02f, systemPower.consPts, 1);
        play.Run("wait 0.02");
        Assert.Equal(10.5f * 0.02f, systemPower.currentDraw, 4);
        play.Run("wait 0.2");
        Assert.True(play.Logged("Power meter @ "));
        Application.LoadLevel(1);
        play.Run("wait 0.1");
        Assert.Equal(17.5f, systemPower.consPtsCeil);
    }

    [Fact]
    public void WithoutPowerDoorsOpenLightsDieAndNothingCanBeSwitched()
    {
        Play play = new Play(1).Run("wait 0.1\nenter mainReticule switchDoorLeft\npress Space\nexit mainReticule switchDoorLeft");
        play.Run("enter mainReticule switchLightRight\npress Space\nexit mainReticule switchLightRight\nwait 2.5");
        play.Run("enter mainReticule switchCamera\npress Space\nexit mainReticule switchCamera\nwait 0.5");
        Assert.True(controllerDoor.closeLeftDoor && Play.Get<Light>("lightRight").enabled);
        // Shrinking the total power forces the out-of-power path within half a second. Doors open,
        // lights spark off and the camera returns to 0.
        play.Run("set _ScriptRunner systemPower.powerTotal 0.01\nwait 0.5");
        Assert.False(systemPower.hasPower);
        Assert.False(controllerDoor.closeLeftDoor);
        Assert.True(play.Logged("[sound] labelDoorLeft: sparks"));
        Assert.True(play.Logged("[sound] labelLightRight: sparks"));
        Assert.False(Play.Get<Light>("lightRight").enabled);
        Assert.Equal(0, controllerSurveillance.cameraActive);
        play.Run("wait 3");
        Assert.False(Play.Get<Light>("officeLight").enabled);
        Assert.True(Play.Get<Light>("officeLightEmergency").intensity > 2);
        Assert.True(Play.Get<controllerFan>("fan").spinRate < 5);

        // With no power, switch presses are logged as ignored. Even setting the light flag
        // directly does not light the lamp.
        play.Run("enter mainReticule switchDoorLeft\npress Space\nwait 0.1");
        Assert.False(controllerDoor.closeLeftDoor);
        Assert.True(play.Logged("switchDoorLeft switch action ignored, you are out of power!"));
        systemControls.leftLight = true;
        play.Run("wait 3");
        Assert.False(Play.Get<Light>("lightLeft").enabled);
    }
}
