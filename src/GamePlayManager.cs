/*
 * Runs the end of a gameplay level. It drains the player's health bar, and on success or failure
 * it freezes time, stops the car and helicopter physics and sounds, and shows the matching panel
 * and ads. Level progress lives in PlayerPrefs: levelno is the level being played, totallevelsno
 * is the highest unlocked level, and rateuscount counts wins toward the rating prompt. Start must
 * run before the end methods, because they use the LevelsManager and UI controller that it looks
 * up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using EVP;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{
    public GameObject main_CAM;
    public GameObject heliCam;
    public GameObject RobotCam;
    public GameObject superCarUI;
    public GameObject Robot;
    public GameObject RobotUI;
    public GameObject heliCopterUI;
    public GameObject heliCopter;
    public GameObject helicopterCarbody;
    public GameObject HeliDrone;
    public GameObject heliCopterController;
    public GameObject superCar;
    public GameObject superCarBody;
    public GameObject waterWheels;
    public GameObject wheelTransforms;

    //healthbars
    public GameObject opponent_Health;
    public GameObject player_Health;

    //levelPannel
    public GameObject levelSuccessPanel;
    public GameObject levelFailPanel;
    public GameObject timer;

    //muzzlef
    public GameObject muzzleOnOff;

    //splineposition arrary
    public GameObject[] levelPositionArray;

    LevelsManager lvlmanager;

    //fire
    public GameObject carFireExplosion;

    //blood Affect
    public GameObject bloodeScreen;

    LevelsManager lvlhealthval;

    //GPUIController
    public GamePlayUIController gpuictrl;

    //shopping

    public GameObject flyingCarMode;
    public GameObject drivingCarMode;
    public GameObject droneFire;
    public GameObject minimap;
    public GameObject oceanHigh;
    public GameObject unlockVideofail;
    public GameObject unlockVideoTimesUp;
    public GameObject carDrone;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Both objects are found by name in the scene, replacing whatever gpuictrl was assigned in
        // the Inspector.
        lvlmanager = GameObject.Find("Levelsmanager").GetComponent<LevelsManager>();
        gpuictrl = GameObject.Find("GPUIController").GetComponent<GamePlayUIController>();

        // Time scale is reset because levelSuccess and levelFail set it to 0, and that value
        // carries over into a reloaded scene.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    //Player health Decrease
    public void playerHealth()
    {
        Debug.Log("player health");
        // Each call removes 0.004 from the first child's fill, so a full bar of 1 empties in about
        // 250 calls and the following call fails the level.
        if (player_Health.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount <= 0)
        {
            levelFail();

        }
        else
        {
            player_Health.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = player_Health.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount - 0.004f;

        }

    }

    public void opponentHealth(float healthvalue)
    {

    }

    //Level Success
    public IEnumerator levelSuccess()
    {
        // This delay runs in scaled time, so it must come before timeScale is set to 0 below.
        yield return new WaitForSeconds(2);

        SoundManager.instance.levelComp.Play();
        SoundManager.instance.musicSource.enabled = false;
        SoundManager.instance.watersplash.enabled = false;
        MoPubAds.showBanner();
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        timer.GetComponent<Timer>().CancelInvoke();
        Time.timeScale = 0f;
        gpuictrl.levelCompletePanel.SetActive(true);
        superCar.GetComponent<Rigidbody>().isKinematic = true;
        superCar.GetComponent<VehicleAudio>().enabled = false;
        heliCopter.GetComponent<Rigidbody>().isKinematic = true;
        heliCopter.GetComponent<AudioSource>().enabled = false;
        minimap.transform.parent.gameObject.SetActive(false);
        superCar.GetComponent<VehicleAudio>().enabled = false;
        // This runs before the rate-us check, so that check sees the advanced level number:
        // finishing level 9 makes levelno 10 and skips the count.
        checkNextLevel();

        if(PlayerPrefs.GetInt("levelno")!=10 && PlayerPrefs.GetInt("rateus")!=1)
        {

           checkRateUsVisibleTime();
        }
    }

   public void checkNextLevel()
    {
        // Level 10 is treated as the last level, so its complete panel hides the next button.
        if (PlayerPrefs.GetInt("levelno") == 10)
        {
            gpuictrl.lvlCmpltNextBtn.SetActive(false);
        }

        int level = PlayerPrefs.GetInt("levelno");
      // Playing the highest unlocked level unlocks the next one: levelno 3 with totallevelsno 3
      // sets both to 4, while levelno 2 with totallevelsno 5 only moves levelno to 3.
      if (PlayerPrefs.GetInt("levelno")>= PlayerPrefs.GetInt("totallevelsno"))
        {
            level = level + 1;
            PlayerPrefs.SetInt("levelno", level );
            PlayerPrefs.SetInt("totallevelsno", level);
        }
      else
        {
            level++;
            PlayerPrefs.SetInt("levelno",level);
        }
    }

    //Level Failed
    public void levelFail()
    {
        timer.GetComponent<Timer>().CancelInvoke();
        Time.timeScale = 0f;
        minimap.transform.parent.gameObject.SetActive(false);
        superCar.GetComponent<Rigidbody>().isKinematic = true;
        superCar.GetComponent<VehicleAudio>().enabled = false;
        heliCopter.GetComponent<Rigidbody>().isKinematic = true;
        heliCopter.GetComponent<AudioSource>().enabled = false;
        superCar.GetComponent<VehicleAudio>().enabled = false;
        

        int numberOfLevel = PlayerPrefs.GetInt("levelno");
        // levelno is 1-based, so level 1 hides levelsArray[0].
        lvlmanager.levelsArray[numberOfLevel-1].SetActive(false);

        // When both countdown and minute are at or below zero the timer has run out, so the
        // times-up panel is shown instead of the normal fail panel.
        if (timer.GetComponent<Timer>().countdown <= 0 && timer.GetComponent<Timer>().minute <= 0)
        {

            gpuictrl.levelTimesUpPanel.SetActive(true);

            // The unlock-by-video option is hidden once all 10 levels are unlocked.
            if (PlayerPrefs.GetInt("totallevelsno") >= 10)
            {
                unlockVideoTimesUp.SetActive(false);
            }

            SoundManager.instance.PlaySingle(SoundManager.instance.timesUp.clip);
        }
        else
        {
            gpuictrl.levelFailPanel.SetActive(true);

            if (PlayerPrefs.GetInt("totallevelsno") >= 10)
            {
                unlockVideofail.SetActive(false);
            }
            SoundManager.instance.levelFail.Play();
        }

        SoundManager.instance.musicSource.enabled = false;
        SoundManager.instance.watersplash.enabled = false;
        MoPubAds.showBanner();
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
    }

    void checkRateUsVisibleTime()
    {
        // Counts wins across sessions, shows the rating panel on every third one, and then starts
        // the count over.
        int count = PlayerPrefs.GetInt("rateuscount");
        count++;
        PlayerPrefs.SetInt("rateuscount", count);

        if (PlayerPrefs.GetInt("rateuscount") == 3)
        {
            gpuictrl.levelRateUsPanel.SetActive(true);
            PlayerPrefs.SetInt("rateuscount", 0);
            count = 0;
        }
    }
}
