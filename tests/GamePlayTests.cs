/*
 * Game-flow checks run through the same Play harness: level fail and success, pause and resume,
 * vehicle modes and their buttons, ratings and ads. Progress is kept in PlayerPrefs under levelno,
 * which success raises, and totallevelsno, the unlocked count. Several tests seed these before
 * Level and read them afterwards. Ads are observed through MoPubAds fields and the Log text.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityEngine.SceneManagement;
using Xunit;

public class GamePlayTests : Play
{
    [Fact]
    public void Video_after_a_fail_unlocks_one_level_once()
    {
        // With two levels open, failing level 2 and watching the video twice raises the count to 3
        // only, so the second watch gives nothing.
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
        // With all 10 levels open, the panel's unlock-video child is expected to be hidden.
        PlayerPrefs.SetInt("totallevelsno", 10);
        Level(1);
        var timer = Manager.timer.GetComponent<Timer>();
        // With minute 0, a countdown of 0 counts as time up and picks the times-up panel, while 5
        // seconds left makes it a plain fail.
        timer.minute = 0;
        timer.countdown = timeUp ? 0 : 5;
        Do("call GamePlayManager levelFail");
        Assert.True(Obj(panel).activeSelf);
        Assert.Null(Obj(other));
        Assert.False(Obj(panel).transform.FindChild(video).gameObject.activeSelf);
        // Time up plays its clip on the shared effects source, while a fail plays on its own
        // levelFail source.
        Assert.True(timeUp ? Get<AudioSource>("effects").clip.name == "timesUp" : Get<AudioSource>("levelFail").isPlaying);
        Assert.False(Get<AudioSource>("music").enabled);
        // Either way the fail freezes play: banner shown, level object and minimap gone, car
        // kinematic and time scale 0.
        Assert.True(MoPubAds.bannerShown);
        Assert.Null(Obj("Level1"));
        Assert.Null(Obj("MiniMapCanvas"));
        Assert.True(Manager.superCar.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Scene_start_hides_the_banner_runs_time_and_readies_interstitials()
    {
        // Banner and time scale are set opposite to what scene start should give, and the robot
        // pref is set so its reset can be seen.
        MoPubAds.bannerShown = true;
        Time.timeScale = 0;
        PlayerPrefs.SetInt("robot", 1);
        Level(1, skip: false);
        Assert.False(MoPubAds.bannerShown);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("robot"));
        Do("call GPUIController pauseButton");
        Assert.Contains("interstitial shown: " + MoPubAds._interstitialOnPause, Log);
    }

    [Fact]
    public void Objectives_show_the_level_text_and_skipping_starts_the_level()
    {
        Level(3, skip: false);
        Do("call GPUIController infoPaenl");
        Assert.Equal("Kill 3 soldiers, destroy 4 jeeps and 1 tank.", Get<Text>("InfoText").text);
        Assert.Null(Obj("MiniMapCanvas"));
        // Closing the info panel brings up the minimap. Skipping the objectives then shows Level3
        // and the timer, frees the car and makes it the minimap target.
        Do("call GPUIController disableInfoPanel");
        Assert.Null(Obj("InfoPanel"));
        Assert.NotNull(Obj("MiniMapCanvas"));
        Do("call GPUIController SkipObjective");
        Assert.NotNull(Obj("Level3"));
        Assert.NotNull(Obj("Timer"));
        Assert.Null(Obj("Objectives"));
        Assert.False(Manager.superCar.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(Manager.superCar, Get<bl_MiniMap>("MiniMap").m_Target);
    }

    [Fact]
    public void Levels_beyond_10_keep_the_old_text_and_load_health_figures_only()
    {
        // Past level 10 no objective text is set, so InfoText keeps the test's value. No level
        // object is active, and only the health figure, 0.05, is loaded.
        Level(11, skip: false);
        Manager.gpuictrl.Infotxt.text = "old";
        Do("call GPUIController infoPaenl", "call GPUIController SkipObjective");
        Assert.Equal("old", Get<Text>("InfoText").text);
        Assert.All(Get<LevelsManager>("Levelsmanager").levelsArray, l => Assert.False(l.activeSelf));
        Assert.Equal(0.05f, Get<LevelsManager>("Levelsmanager").healthvalue);
    }

    [Fact]
    public void A_hit_takes_0_004_of_health_and_an_empty_bar_fails_the_level()
    {
        Level(1);
        var fill = Get<Image>("PlayerHealthFill");
        // One hit gives 1 - 0.004 = 0.996, checked to 4 decimals.
        Do("call GamePlayManager playerHealth");
        Assert.Equal(0.996f, fill.fillAmount, 4);
        Assert.Null(Obj("LevelFailPanel"));
        // From an empty bar, the next hit fails the level.
        fill.fillAmount = 0;
        Do("call GamePlayManager playerHealth");
        Assert.NotNull(Obj("LevelFailPanel"));
    }

    [Fact]
    public void Level_complete_after_2_seconds_shows_the_panel_and_unlocks_the_next_level()
    {
        PlayerPrefs.SetInt("totallevelsno", 3);
        Level(3);
        // The complete panel waits 2 s: it is absent at 1.9 s and present at 2.0 s.
        Do("call GamePlayManager levelSuccess", "wait 1.9");
        Assert.Null(Obj("LevelCompletePanel"));
        Do("wait 0.1");
        Assert.NotNull(Obj("NextBtn"));
        Assert.True(Get<AudioSource>("levelComplete").isPlaying);
        Assert.False(Get<AudioSource>("music").enabled);
        Assert.True(MoPubAds.bannerShown);
        Assert.Contains("interstitial shown: " + MoPubAds._interstitialOnGpEndId, Log);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Manager.heliCopter.GetComponent<Rigidbody>().isKinematic);
        Assert.Null(Obj("MiniMapCanvas"));
        // Completing level 3 with 3 unlocked raises both levelno and totallevelsno to 4.
        Assert.Equal(4, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(4, PlayerPrefs.GetInt("totallevelsno"));
    }

    [Fact]
    public void Replaying_an_older_level_moves_on_without_unlocking_and_level_10_has_no_Next()
    {
        PlayerPrefs.SetInt("totallevelsno", 5);
        Level(2);
        // On level 2 with 5 unlocked, levelno goes to 3 and the unlocked count stays 5. At levelno
        // 10 the Next button is hidden.
        Do("call GamePlayManager checkNextLevel");
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(5, PlayerPrefs.GetInt("totallevelsno"));
        Assert.True(Manager.gpuictrl.lvlCmpltNextBtn.activeSelf);
        PlayerPrefs.SetInt("levelno", 10);
        Do("call GamePlayManager checkNextLevel");
        Assert.False(Manager.gpuictrl.lvlCmpltNextBtn.activeSelf);
    }

    [Fact]
    public void Every_third_completion_asks_for_a_rating_unless_already_rated()
    {
        // PlayerPrefs carry across the loop's level loads, so the counter reaches 3 on the third
        // completion, and only that completion shows the panel.
        for (int i = 1; i <= 3; i++)
        {
            Level(1);
            Do("call GamePlayManager levelSuccess", "wait 2");
            Assert.Equal(i == 3, Manager.gpuictrl.levelRateUsPanel.activeSelf);
        }
        // Marked as rated with the count at 2, the next completion would be the third, yet no
        // panel shows and the count stays at 2.
        PlayerPrefs.SetInt("rateus", 1);
        PlayerPrefs.SetInt("rateuscount", 2);
        Level(1);
        Do("call GamePlayManager levelSuccess", "wait 2");
        Assert.False(Manager.gpuictrl.levelRateUsPanel.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("rateuscount"));
    }

    [Fact]
    public void Resume_undoes_every_measure_of_pause()
    {
        Level(1);
        var car = Manager.superCar;
        Do("call GPUIController pauseButton");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.NotNull(Obj("PausePanel"));
        Assert.Null(Obj("MiniMapCanvas"));
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(car.GetComponent<VehicleAudio>().enabled);
        Assert.False(GamePlayUIController.isEnemyEnable);
        // Resume is checked against each pause effect in turn, and the helicopter's body must also
        // end up non-kinematic.
        Do("call GPUIController pauseResume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.Null(Obj("PausePanel"));
        Assert.NotNull(Obj("MiniMapCanvas"));
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Manager.heliCopter.GetComponent<Rigidbody>().isKinematic);
        Assert.True(car.GetComponent<VehicleAudio>().enabled);
        Assert.True(GamePlayUIController.isEnemyEnable);
    }

    [Theory]
    [InlineData("pauseMainMenu", "MainMenu")]
    [InlineData("pauseRestart", "GamePlayScene")]
    public void Leaving_pause_restores_time_and_volume_before_the_scene_loads(string button, string scene)
    {
        Level(1);
        // Time and volume are back to 1 at once, before the scene changes, and the new scene is
        // active 0.02 s later.
        Do("call GPUIController pauseButton", "call GPUIController " + button);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Do("wait 0.02");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(true, "levelCompleteMainMenu", "MainMenu", 3)]
    [InlineData(true, "levelCompleteRestart", "GamePlayScene", 2)]
    [InlineData(true, "Next", "LevelSelection", 3)]
    [InlineData(false, "MainMenu", "MainMenu", 2)]
    [InlineData(false, "Restart", "GamePlayScene", 2)]
    public void After_a_level_each_button_opens_its_scene(bool won, string button, string scene, int levelno)
    {
        Level(2);
        // Success raises levelno from 2 to 3, and Restart after a win brings it back to 2. The
        // fail buttons leave it at 2, and every path leaves the time scale at 1.
        Do(won ? "call GamePlayManager levelSuccess" : "call GamePlayManager levelFail", "wait 2", "call GPUIController " + button, "wait 0.04");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(levelno, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Each_mode_leaves_one_vehicle_in_the_place_of_the_last()
    {
        Level(5);
        // Flying puts the helicopter where the car was but 0.4 lower, so (3, 0, 7) gives (3, -0.4,
        // 7). It also hides the car, shows the helicopter UI and retargets the minimap, and the
        // fade is gone by 1.5 s.
        Do("move SuperCar 3 0 7", "call GPUIController FlyingcarMode");
        var heli = Manager.heliCopter;
        Assert.False(Manager.superCar.activeSelf);
        Assert.Equal("(3, -0.4, 7)", heli.transform.position.ToString());
        Assert.NotNull(Obj("HeliCopterUI"));
        Assert.Same(heli, Get<bl_MiniMap>("MiniMap").m_Target);
        Assert.NotNull(Obj("Fade"));
        Do("wait 1.5");
        Assert.Null(Obj("Fade"));
        Do("move HeliCopter 5 4 9", "call GPUIController DrivingcarMode");
        Assert.False(heli.activeSelf);
        Assert.Equal("(5, 4, 9)", Obj("SuperCar").transform.position.ToString());
        Assert.NotNull(Obj("SuperCarUI"));
        // Later switches keep the position exactly: the car and then the robot take the place (5,
        // 4, 9).
        Do("call GPUIController RobotMode");
        Assert.Null(Obj("SuperCar"));
        Assert.Equal("(5, 4, 9)", Obj("Robot").transform.position.ToString());
        Assert.NotNull(Obj("RobotUI"));
        Assert.Same(Manager.Robot, Get<bl_MiniMap>("MiniMap").m_Target);
        // The drone appears between 0.6 and 0.7 s after DronecarMode, and the minimap follows the
        // helicopter object for it.
        Do("call GPUIController DrivingcarMode", "call GPUIController DronecarMode", "wait 0.6");
        Assert.Null(Obj("HeliDrone"));
        Do("wait 0.1");
        Assert.NotNull(Obj("HeliDrone"));
        Assert.NotNull(Obj("DroneFireBtn"));
        Assert.Null(Obj("SuperCar"));
        Assert.Null(Obj("Robot"));
        Assert.Same(heli, Get<bl_MiniMap>("MiniMap").m_Target);
    }

    [Theory]
    [InlineData(1, false, false)]
    [InlineData(3, true, false)]
    [InlineData(5, true, true)]
    public void Mode_buttons_follow_the_level(int level, bool robot, bool flyingCar)
    {
        // Level 1 offers neither extra mode, level 3 offers the robot, and level 5 offers the
        // robot and the flying car. The drive button never shows while driving.
        Level(level);
        Do("wait 0.02");
        Assert.Equal(robot, Obj("RobotBtn") != null);
        Assert.Equal(flyingCar, Obj("FlyCarBtn") != null);
        Assert.Null(Obj("DriveCarBtn"));
    }

    [Fact]
    public void Mode_buttons_follow_the_vehicle()
    {
        Level(5);
        // On the ground the helicopter offers the drive and gun buttons, and lifted to 10 units it
        // loses the drive button.
        Do("call GPUIController FlyingcarMode", "wait 0.02");
        Assert.NotNull(Obj("DriveCarBtn"));
        Assert.Null(Obj("RobotBtn"));
        Assert.NotNull(Obj("ShowGunBtn"));
        Do("move HeliCopter 0 10 0", "wait 0.02");
        Assert.Null(Obj("DriveCarBtn"));
        Do("call GPUIController RobotMode", "wait 0.02");
        Assert.NotNull(Obj("DriveCarBtn"));
        Assert.Null(Obj("RobotBtn"));
        Assert.Null(Obj("FlyCarBtn"));
        // Drone mode removes the gun button within 0.8 s.
        Do("call GPUIController DronecarMode", "wait 0.8");
        Assert.Null(Obj("ShowGunBtn"));
        // RobotCheck is static, so it is set only around this call and cleared right after to keep
        // it out of other tests. While it is set, driving mode offers no robot button but offers
        // both fly buttons.
        GamePlayUIController.RobotCheck = true;
        Do("call GPUIController DrivingcarMode", "wait 0.02");
        GamePlayUIController.RobotCheck = false;
        Assert.Null(Obj("RobotBtn"));
        Assert.NotNull(Obj("FlyCarBtn"));
        Assert.NotNull(Obj("FlyDroneBtn"));
    }

    [Fact]
    public void Rate_us_opens_the_store_once_and_feedback_opens_a_mail()
    {
        Level(1);
        // The panel is shown by hand. rateUS opens the store link, records rateus as 1 and hides
        // the panel, and Cancel also hides it while feedBack opens a mail link.
        var panel = Manager.gpuictrl.levelRateUsPanel;
        panel.SetActive(true);
        Do("call GPUIController rateUS");
        Assert.Contains("OpenURL https://play.google.com/store/apps/", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
        Assert.False(panel.activeSelf);
        panel.SetActive(true);
        Do("call GPUIController Cancel", "call GPUIController feedBack");
        Assert.False(panel.activeSelf);
        Assert.Contains("OpenURL mailto:", Log);
    }
}
