using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void ClickAfterTheLoadDelayStartsTheNightAndTheClockReachesOneAm()
    {
        Play play = new Play(0).Run("wait 6.5\npress Mouse0\nwait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, systemGame.difficultyLevel);
        play.Run("wait 38");
        Assert.Equal(1, systemGame.nightLastHour);
        Assert.True(play.Logged("TIME hour goes to : 1AM"));
        Assert.True(play.Logged("[sound] phone: phoneAudio0101"));
    }
}
