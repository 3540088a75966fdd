using Xunit;
using UnityEngine;

public class GameTimerTests : EngineTest
{
    [Fact]
    public void StartedTimerFormatsElapsedTimeEachFrameAndStops()
    {
        var timer = Make<GameTimer>();
        timer.StartTimer();
        EngineLoop.Step(2);
        Assert.Equal("00:00:00", timer.time);
        timer.StopTimer();
        Assert.False(timer.sw.IsRunning);
    }
}
