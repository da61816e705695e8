/*
 * Drives the level clock through Timer fields and waits, checking its text, the times-up end state
 * and pausing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerTests : Play
{
    [Fact]
    public void Clock_at_zero_fails_the_level_with_the_times_up_panel()
    {
        Level(1);
        var timer = Manager.timer.GetComponent<Timer>();
        timer.minute = 1;
        timer.countdown = 1;
        Do("wait 1");
        Assert.Equal("1:00", Get<Text>("Timer").text);
        Do("wait 1");
        // With minute 1 and countdown 1, one more second rolls 1:00 over to 0:59.
        Assert.Equal("0:59", Get<Text>("Timer").text);
        timer.minute = 0;
        timer.countdown = 2;
        Do("wait 2");
        Assert.True(Obj("TimesUpPanel").activeSelf);
        Assert.Null(Obj("LevelFailPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Pause_stops_the_clock_and_resume_goes_on_from_there()
    {
        Level(1);
        Do("wait 3", "call GPUIController pauseButton", "wait 5");
        // Three running seconds from 2:00 give 1:57; the five paused seconds are not counted.
        Assert.Equal("1:57", Get<Text>("Timer").text);
        Do("call GPUIController pauseResume", "wait 1");
        Assert.Equal("1:56", Get<Text>("Timer").text);
    }
}
