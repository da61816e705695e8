using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : Play
{
    static bool Locked(int level) => Obj(level.ToString()).transform.FindChild("Lock").gameObject.activeSelf;

    [Fact]
    public void First_run_unlocks_level_1_and_shows_it_open()
    {
        Do("load LevelSelection");
        Assert.Equal(1, PlayerPrefs.GetInt("totallevelsno"));
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        Assert.NotNull(Obj("LevelPicture1"));
    }

    [Fact]
    public void Watching_a_video_on_the_level_screen_unlocks_the_next_level_at_once()
    {
        PlayerPrefs.SetInt("totallevelsno", 2);
        Do("load LevelSelection", "wait 0.1");
        Assert.NotNull(Obj("UnlockVideoBtn"));
        Do("call LevelSelection watchVideo");
        Assert.Equal(3, PlayerPrefs.GetInt("totallevelsno"));
        Assert.False(Locked(3));
        Assert.True(Locked(4));
    }
}
