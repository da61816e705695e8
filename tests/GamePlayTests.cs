using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Play
{
    [Fact]
    public void Video_after_a_fail_unlocks_one_level_once()
    {
        PlayerPrefs.SetInt("totallevelsno", 2);
        Level(2);
        MoPubAds.requestRewardVideo(MoPubAds._HeyZappVideoRewardId);
        Do("call GamePlayManager levelFail", "call GPUIController watchVideo", "call GPUIController watchVideo");
        Assert.Equal(3, PlayerPrefs.GetInt("totallevelsno"));
    }

    [Theory]
    [InlineData(true, "TimesUpPanel", "LevelFailPanel", "UnlockVideoTimesUp")]
    [InlineData(false, "LevelFailPanel", "TimesUpPanel", "UnlockVideoFail")]
    public void Level_fail_shows_its_panel_and_hides_the_video_once_all_levels_are_open(bool timeUp, string panel, string other, string video)
    {
        PlayerPrefs.SetInt("totallevelsno", 10);
        Level(1);
        var timer = Manager.timer.GetComponent<Timer>();
        timer.minute = 0;
        timer.countdown = timeUp ? 0 : 5;
        Do("call GamePlayManager levelFail", "show");
        Assert.True(Obj(panel).activeSelf);
        Assert.Null(Obj(other));
        Assert.False(Obj(panel).transform.FindChild(video).gameObject.activeSelf);
        Assert.True(timeUp ? Get<AudioSource>("effects").clip.name == "timesUp" : Get<AudioSource>("levelFail").isPlaying);
        Assert.False(Get<AudioSource>("music").enabled);
        Assert.Contains("banner shown", Log);
        Assert.Null(Obj("Level1"));
        Assert.Null(Obj("MiniMapCanvas"));
        Assert.True(Manager.superCar.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, Time.timeScale);
    }
}
