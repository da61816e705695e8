/*
 * Level-selection checks load the LevelSelection scene through Do and read totallevelsno and
 * levelno from PlayerPrefs, with lock state read through Locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSelectionTests : Play
{
    /// <summary>
    /// A level's button is the object named by its number, and an active Lock child marks it
    /// locked.
    /// </summary>
    static bool Locked(int level) => Obj(level.ToString()).transform.FindChild("Lock").gameObject.activeSelf;

    [Fact]
    public void First_run_unlocks_level_1_and_shows_it_open()
    {
        // With no saved count, the scene sets it to 1.
        Do("load LevelSelection");
        Assert.Equal(1, PlayerPrefs.GetInt("totallevelsno"));
        Assert.False(Locked(1));
        Assert.True(Locked(2));
        Assert.NotNull(Obj("LevelPicture1"));
    }

    [Fact]
    public void Watching_a_video_on_the_level_screen_unlocks_the_next_level_at_once()
    {
        // From 2 unlocked, one video opens level 3 at once while level 4 stays locked.
        PlayerPrefs.SetInt("totallevelsno", 2);
        Do("load LevelSelection", "wait 0.1");
        Assert.NotNull(Obj("UnlockVideoBtn"));
        Do("call LevelSelection watchVideo");
        Assert.Equal(3, PlayerPrefs.GetInt("totallevelsno"));
        Assert.False(Locked(3));
        Assert.True(Locked(4));
    }

    [Fact]
    public void Opening_holds_the_unlocked_count_at_10_and_offers_no_video()
    {
        // A saved count of 12 is cut to 10 when the scene opens, and with every level open no
        // video is offered.
        PlayerPrefs.SetInt("totallevelsno", 12);
        Do("load LevelSelection", "wait 0.1");
        Assert.Equal(10, PlayerPrefs.GetInt("totallevelsno"));
        Assert.False(Locked(10));
        Assert.Null(Obj("UnlockVideoBtn"));
    }

    [Fact]
    public void Picking_a_level_highlights_it_and_raises_the_unlocked_count()
    {
        // Picking 2 then 3 sets levelno to 3 and raises the unlocked count to 3. Only the last
        // pick keeps its highlight image (child 0) and its picture.
        Do("load LevelSelection", "wait 0.1", "call LevelSelection levelNoClick 2", "call LevelSelection levelNoClick 3");
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(3, PlayerPrefs.GetInt("totallevelsno"));
        Assert.True(Obj("3").transform.GetChild(0).GetComponent<Image>().enabled);
        Assert.False(Obj("2").transform.GetChild(0).GetComponent<Image>().enabled);
        Assert.NotNull(Obj("LevelPicture3"));
        Assert.Null(Obj("LevelPicture2"));
        Assert.Null(Obj("LevelPicture1"));
    }

    [Fact]
    public void Play_starts_level_1_when_none_was_picked_and_loads_the_game()
    {
        // With no pick, Play sets levelno to 1 and sets the static adcheck, and GamePlayScene is
        // active 0.1 s later behind a loading panel.
        Do("load LevelSelection", "wait 0.1", "call LevelSelection select_Level");
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.True(LevelSelectionController.adcheck);
        Assert.Equal("click", Get<AudioSource>("effects").clip.name);
        Assert.NotNull(Obj("LoadingPanel"));
        Do("wait 0.1");
        Assert.Equal("GamePlayScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Back_clicks_and_returns_to_the_main_menu()
    {
        Do("load LevelSelection", "wait 0.1", "call LevelSelection Back");
        Assert.True(Get<AudioSource>("effects").isPlaying);
        Do("wait 0.02");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Rewarded_videos_are_counted_and_no_longer_asked_for_after_10()
    {
        Do("load LevelSelection", "wait 0.1");
        Assert.NotNull(Obj("UnlockVideoBtn"));
        // Each shown rewarded video adds 1 to UnLockedLevel, and once it reaches 10 the unlock
        // button is no longer offered.
        Do("call RewardedVideo show");
        Assert.Equal(1, PlayerPrefs.GetInt("UnLockedLevel"));
        PlayerPrefs.SetInt("UnLockedLevel", 10);
        Do("load LevelSelection", "wait 0.1");
        Assert.Null(Obj("UnlockVideoBtn"));
    }
}
