/*
 * Drives the gameplay screen's UI. Each frame, Update picks which vehicle-switch buttons to show
 * from the stored level number, the "robot" preference and which vehicle object is active. The
 * button handlers swap between car, flying car, drone and robot by toggling GamePlayManager's
 * objects and retargeting the minimap. The "robot" preference is the state that the mode methods
 * and Update share, so each mode method sets it before Update next reads it. Pause and resume
 * freeze and restore time, audio, the timer and vehicle physics as a pair, and the static
 * isEnemyEnable flag follows them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayUIController : MonoBehaviour{
	public GameObject pausePanel, levelCompletePanel, levelFailPanel , levelTimesUpPanel, levelRateUsPanel,lvlCmpltNextBtn ,objectives;
	public Text Infotxt;
	GamePlayManager gpManager;
	LevelsManager lvlmanager;
	public GameObject[] watchvd;
	GameObject supercarPos, helicarPos;
	/// <summary>
	/// Static, so it outlives scene loads; pauseButton clears it, and pauseResume, pauseRestart and
	/// pauseMainMenu set it back to true.
	/// </summary>
	public static bool isEnemyEnable = true;
	public GameObject flyCarBtn,driveCarBtn,RobotBtn,flyDroneBtn,droneFireBtn,flyingFireBtn;
	public GameObject Fade;
	public GameObject flycarshowgunBtn,flyCarHideGunBtn;
	public MachineGunShooting flyvehicleshoting;
	/// <summary>
	/// Read at the very end of Update: while true, the robot button is hidden after every earlier
	/// branch has run, so nothing else in that frame can show it.
	/// </summary>
	public static bool RobotCheck;
	public GameObject skipInfoPanel;

	void Awake(){
		// Requests both interstitials early so that pauseButton's showAd has one loaded.
		MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId);
		MoPubAds.loadAd (MoPubAds._interstitialOnPause);
	}

	void Start(){
		MoPubAds.hideBanner ();
		gpManager = GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ();
		lvlmanager = GameObject.Find ("Levelsmanager").GetComponent<LevelsManager> ();
		// The flag persists in PlayerPrefs and Update and DrivingcarMode read it, so each scene
		// start clears it before any mode is chosen.
		PlayerPrefs.SetInt ("robot", 0);
		// A reward video watched from the fail or time's-up panel unlocks one more level; this
		// listener replaces the level select screen's, so a video counts once.
		Heyzap.HZIncentivizedAd.SetDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals ("incentivized_result_complete")) {
				OnRewardedVideoComplete ();
			}
		});
	}

	/// <summary>
	/// Rebuilds mode-button visibility every frame from the level number and the active vehicle.
	/// Driving offers the drone at every level; level 1 offers no robot, levels 2 to 4 add robot,
	/// and level 5 and later add the flying car too.
	/// </summary>
	void Update(){
		// Each branch tests the robot flag first, so robot mode wins over whichever vehicle is
		// also active. A level number of 0 or below fails both range tests and lands in the final
		// else, as levels 5 and up do.
		if (PlayerPrefs.GetInt ("levelno") == 1) {
			if (PlayerPrefs.GetInt ("robot") == 1) {
				flyCarBtn.SetActive (false);
				flyDroneBtn.SetActive (false);
				RobotBtn.SetActive (false);
				driveCarBtn.SetActive (true);
			} else if (gpManager.superCar.activeSelf) { 
				driveCarBtn.SetActive (false);
				flyDroneBtn.SetActive (true);
			}
			else if (gpManager.heliCopter.activeSelf) {
				driveCarBtn.SetActive (false);
				flyCarBtn.SetActive (false);
				flyDroneBtn.SetActive (false);
				RobotBtn.SetActive (false);
			}
		} 
		else if (PlayerPrefs.GetInt ("levelno") > 1 && PlayerPrefs.GetInt ("levelno") <5) {
			if (PlayerPrefs.GetInt ("robot") == 1) {
				flyCarBtn.SetActive (false);
				flyDroneBtn.SetActive (false);
				RobotBtn.SetActive (false);
				driveCarBtn.SetActive (true);
			} 
			else if (gpManager.superCar.activeSelf) { 
				driveCarBtn.SetActive (false);
				RobotBtn.SetActive (true);
				flyDroneBtn.SetActive (true);
			}
			else if (gpManager.heliCopter.activeSelf) {
				driveCarBtn.SetActive (false);
				flyCarBtn.SetActive (false);
				flyDroneBtn.SetActive (false);
				RobotBtn.SetActive (false);
			}
		}
		else{
			if (PlayerPrefs.GetInt ("robot") == 1) {
				flyCarBtn.SetActive (false);
				flyDroneBtn.SetActive (false);
				RobotBtn.SetActive (false);
				driveCarBtn.SetActive (true);
			} 
			else if (gpManager.superCar.activeSelf) { 
				driveCarBtn.SetActive (false);
				flyCarBtn.SetActive (true);
				RobotBtn.SetActive (true);
				flyDroneBtn.SetActive (true);
			}
			else if (gpManager.heliCopter.activeSelf) {
				driveCarBtn.SetActive (false);
				flyCarBtn.SetActive (false);
				flyDroneBtn.SetActive (false);
				RobotBtn.SetActive (false);
			}
		}
		// Runs after the level block, so it overrides driveCarBtn and RobotBtn from above.
		// Example: at level 3 with the landed helicopter active, the level block hides all four
		// buttons, then this branch shows drive and hides robot, leaving only drive. When neither
		// a landed helicopter nor the robot is active, drive is hidden.
		if (gpManager.heliCopter.GetComponent<HelicopterController>().IsOnGround == true && gpManager.heliCopter.activeSelf) {
			driveCarBtn.SetActive (true);
			RobotBtn.SetActive (false);
		}
		else if(gpManager.Robot.activeSelf){
			RobotBtn.SetActive (false);
		}
		else{
			driveCarBtn.SetActive (false);
		}

		// The show-gun button shows except in drone mode or while the hide-gun button is visible,
		// which the next check enforces.
		if (gpManager.HeliDrone.activeSelf) {
			flycarshowgunBtn.SetActive (false);
		} else {
			flycarshowgunBtn.SetActive (true);
		}

		if (flyCarHideGunBtn.activeSelf) {
			flycarshowgunBtn.SetActive (false);
		}
		if (RobotCheck) {
			RobotBtn.SetActive (false);
		}
	}

	public void pauseButton(){
		Debug.Log ("pause pressed");
		MoPubAds.showAd(MoPubAds._interstitialOnPause);
		// Time scale 0 halts scaled time and physics steps, and the bodies are also made
		// kinematic; pauseResume reverses each of these changes.
		Time.timeScale = 0;
		SoundManager.instance.efxSource.Play ();
		// Cancels every Invoke pending on the Timer; pauseResume calls the Timer's Start again to
		// set it going.
		gpManager.timer.GetComponent<Timer> ().CancelInvoke ();
		gpManager.superCar.GetComponent<Rigidbody> ().isKinematic = true;
		gpManager.superCar.GetComponent<EVP.VehicleAudio>().enabled = false;
		gpManager.heliCopter.GetComponent<Rigidbody> ().isKinematic = true;
		// Mutes all audio globally; pauseResume, pauseRestart and pauseMainMenu each restore the
		// volume to 1.
		AudioListener.volume = 0f;
		gpManager.minimap.transform.parent.gameObject.SetActive (false);
		pausePanel.SetActive (true);
		isEnemyEnable = false;
	}

	public void pauseMainMenu(){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		AudioListener.volume = 1f;
		Time.timeScale = 1f;
		// LoadScene does not return early, so the flag reset on the next line still runs before
		// the scene changes.
		SceneManager.LoadScene ("MainMenu");
		isEnemyEnable = true;
	}

	public void pauseRestart(){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		// Clears the static flag that LevelSelectionController.select_Level sets to true.
		LevelSelectionController.adcheck = false;
		AudioListener.volume = 1f;
		Time.timeScale = 1f;
		isEnemyEnable = true;
		SceneManager.LoadScene ("GamePlayScene");
	}

	public void pauseResume(){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		// Pairs with the CancelInvoke in pauseButton.
		gpManager.timer.GetComponent<Timer> ().Start ();
		gpManager.superCar.GetComponent<Rigidbody> ().isKinematic = false;
		gpManager.superCar.GetComponent<EVP.VehicleAudio>().enabled = true;
		gpManager.heliCopter.GetComponent<Rigidbody> ().isKinematic = false;
		pausePanel.SetActive(false);
		isEnemyEnable = true;
		gpManager.minimap.transform.parent.gameObject.SetActive (true);
	}

	public void MainMenu(){
		Time.timeScale = 1f;
		SoundManager.instance.efxPlay.loop = false;
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		SceneManager.LoadScene ("MainMenu");
	}

	public void levelCompleteMainMenu(){
		Time.timeScale = 1f;
		SoundManager.instance.efxPlay.loop = false;
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		SceneManager.LoadScene ("MainMenu");
	}

	public void levelCompleteRestart(){
		LevelSelectionController.adcheck = false;
		SoundManager.instance.efxPlay.loop = false;
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		// loadLevel reads levelno, so stepping it back by one first means a stored 4 reloads as
		// level 3.
		PlayerPrefs.SetInt ("levelno", PlayerPrefs.GetInt ("levelno") - 1);
		SceneManager.LoadScene ("GamePlayScene");
	}

	public void Restart(){
		LevelSelectionController.adcheck = false;
		SoundManager.instance.efxPlay.loop = false;
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		SceneManager.LoadScene ("GamePlayScene");
	}

	public void Next(){
		Time.timeScale = 1f;
		// The scene change does not cut this method short, so the loop reset and the sound below
		// still run.
		SceneManager.LoadScene ("LevelSelection");
		SoundManager.instance.efxPlay.loop = false;
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
	}

	public void FlyingcarMode(){
		Fade.SetActive (true);
		// Leaving robot mode, so Update stops treating the robot as active.
		PlayerPrefs.SetInt ("robot", 0);
		if (gpManager.superCar.activeSelf) {
			// The helicopter takes the car's place only when switching from the car: 0.4 lower on
			// y, with the same rotation. Coming from the robot or the drone, it keeps its last
			// pose. This copy runs before the car is deactivated below.
			gpManager.heliCopter.transform.localPosition = new Vector3 (gpManager.superCar.transform.localPosition.x, (gpManager.superCar.transform.localPosition.y - 0.4f), gpManager.superCar.transform.localPosition.z);
			gpManager.heliCopter.transform.localRotation = gpManager.superCar.transform.localRotation;
		}
		gpManager.Robot.SetActive (false);
		gpManager.RobotCam.SetActive (false);
		gpManager.superCar.SetActive (false);
		gpManager.drivingCarMode.SetActive (false);
		gpManager.superCarUI.SetActive (false);
		gpManager.HeliDrone.SetActive (false);
		droneFireBtn.SetActive (false);
		gpManager.RobotUI.SetActive (false);
		flyingFireBtn.SetActive (true);
		gpManager.heliCopter.SetActive (true);
		gpManager.heliCopterController.SetActive (true);
		gpManager.helicopterCarbody.SetActive (true);
		gpManager.heliCopterUI.SetActive (true);
		gpManager.flyingCarMode.SetActive (true);
		// The minimap follows whichever object the player now controls; each mode switch ends by
		// setting this target.
		gpManager.minimap.GetComponent<bl_MiniMap> ().m_Target = gpManager.heliCopter;
	}

	public void DrivingcarMode(){
		Fade.SetActive (true);
		// The source pose depends on the flag, which is read here before it is reset below.
		// Swapping that order would always copy from the helicopter.
		if (PlayerPrefs.GetInt ("robot") == 1) {
			gpManager.superCar.transform.localPosition = gpManager.Robot.transform.localPosition;
			gpManager.superCar.transform.localRotation = gpManager.Robot.transform.localRotation;
		} else {
			gpManager.superCar.transform.localPosition = gpManager.heliCopter.transform.localPosition;
			gpManager.superCar.transform.localRotation = gpManager.heliCopter.transform.localRotation;
		}
		PlayerPrefs.SetInt ("robot", 0);
		gpManager.Robot.SetActive (false);
		gpManager.RobotCam.SetActive (false);
		gpManager.RobotUI.SetActive (false);
		gpManager.superCar.SetActive (true);
		gpManager.drivingCarMode.SetActive (true);
		gpManager.superCarUI.SetActive (true);
		gpManager.heliCopter.SetActive (false);
		gpManager.heliCopterController.SetActive (false);
		gpManager.helicopterCarbody.SetActive (false);
		gpManager.RobotUI.SetActive (false);
		gpManager.heliCopterUI.SetActive (false);
		gpManager.flyingCarMode.SetActive (false);
		gpManager.minimap.GetComponent<bl_MiniMap> ().m_Target = gpManager.superCar;
	}

	public void RobotMode(){
		Fade.SetActive (true);
		// Update reads this flag to show only the drive button while the robot is out.
		PlayerPrefs.SetInt ("robot", 1);
		gpManager.superCar.SetActive (false);
		gpManager.Robot.SetActive (true);
		gpManager.RobotCam.SetActive (true);
		gpManager.RobotUI.SetActive (true);
		gpManager.drivingCarMode.SetActive (false);
		gpManager.superCarUI.SetActive (false);
		gpManager.heliCopter.SetActive (false);
		gpManager.heliCopterController.SetActive (false);
		gpManager.helicopterCarbody.SetActive (false);
		gpManager.heliCopterUI.SetActive (false);
		gpManager.flyingCarMode.SetActive (false);
		// The robot takes the car's local position but keeps its own rotation; the car's transform
		// still holds its last position after the car is deactivated.
		gpManager.Robot.transform.localPosition = gpManager.superCar.transform.localPosition;
		gpManager.minimap.GetComponent<bl_MiniMap> ().m_Target = gpManager.Robot;
	}

	public void DronecarMode (){
		// The animator runs only during the coroutine's 0.7 s wait and is switched off before the
		// drone's local pose is set to fixed values.
		gpManager.carDrone.GetComponent<Animator> ().enabled = true;
		// Started by name, so it can only be stopped by name. WaitForSeconds uses scaled time, so
		// the wait stalls while the game is paused.
		StartCoroutine ("enableDrone");
	}

	IEnumerator enableDrone(){
		Fade.SetActive (true);
		yield return new WaitForSeconds (0.7f);
		gpManager.carDrone.GetComponent<Animator> ().enabled = false;
		gpManager.carDrone.transform.localPosition = new Vector3 (0.01f, 0.05f, -2.1f);
		gpManager.carDrone.transform.localRotation = Quaternion.Euler (0, 0, 0);
		if (gpManager.superCar.activeSelf) {
			// The same move as FlyingcarMode but with no y offset; the helicopter stays active
			// with the drone child shown and the car body hidden.
			gpManager.heliCopter.transform.localPosition = new Vector3 (gpManager.superCar.transform.localPosition.x, gpManager.superCar.transform.localPosition.y, gpManager.superCar.transform.localPosition.z);
			gpManager.heliCopter.transform.localRotation = gpManager.superCar.transform.localRotation;

		}
		gpManager.superCar.SetActive (false);
		gpManager.drivingCarMode.SetActive (false);
		gpManager.superCarUI.SetActive (false);
		gpManager.helicopterCarbody.SetActive (false);
		gpManager.flyingCarMode.SetActive (false);
		flyingFireBtn.SetActive (false);
		droneFireBtn.SetActive (true);
		gpManager.heliCopter.SetActive (true);
		gpManager.heliCopterController.SetActive (true);
		gpManager.HeliDrone.SetActive (true);
		gpManager.heliCopterUI.SetActive (true);
		// In drone mode, only the fire button of the shooting script shows; Update also hides the
		// show-gun button while HeliDrone is active.
		flyvehicleshoting.hideGunbtn.SetActive (false);
		flyvehicleshoting.showGunbtn.SetActive (false);
		flyvehicleshoting.firebtn.SetActive (true);
		gpManager.minimap.GetComponent<bl_MiniMap> ().m_Target = gpManager.heliCopter;
	}
	public void Cancel(){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		levelRateUsPanel.SetActive (false);
	}

	public void SkipObjective(){
		gpManager.superCar.GetComponent<Rigidbody> ().isKinematic = false;
		gpManager.minimap.transform.parent.gameObject.SetActive (true);
		// Turns on car physics, the minimap and the timer, then loadLevel sets the stored level's
		// tuning and activates its object; the objectives panel is hidden afterward.
		gpManager.timer.SetActive (true);
		lvlmanager.loadLevel ();
		objectives.SetActive (false);
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
	}
	public void infoPaenl(){
		// A level outside 1 to 10 leaves Infotxt unchanged, yet the panel still opens and the
		// minimap still hides.
		switch (PlayerPrefs.GetInt ("levelno")) {
		case 1:
			Infotxt.text = "Kill 2 soldiers and destroy a jeep.";
			break;
		case 2:
			Infotxt.text = "Kill 4 soldiers, destroy 1 jeep and 1 car.";
			break;
		case 3:
			Infotxt.text = "Kill 3 soldiers, destroy 4 jeeps and 1 tank.";
			break;
		case 4:
			Infotxt.text = "Kill 5 soldiers, destroy 3 jeeps, 3 tanks.";
			break;
		case 5:
			Infotxt.text = "Kill 3 soldiers, destroy 3 tanks, 2 jeeps, 3 boats and 1 helicopter.";
			break;
		case 6:
			Infotxt.text = "Kill 4 soldiers and destroy 3 tanks, 2 jeeps, 2 boats and 2 helicopter.";
			break;
		case 7:
			Infotxt.text = "Kill 3 soldiers, 4 jeeps, 5 boats, 2 helicopters and 1 tank.";
			break;
		case 8:
			Infotxt.text = "Kill 5 soldiers, 3 jeeps, 3 boats, 3 helicopters and 2 tank.";
			break;
		case 9:
			Infotxt.text = "Kill 6 soldiers, 3 jeeps, 4 boats, 3 helicopters and 3 tanks.";
			break;
		case 10:
			Infotxt.text = "Kill 8 soldiers, 6 boats, 2 helicopters, 2 tanks and 3 jeeps.";
			break;
		}
		skipInfoPanel.SetActive (true);
		// disableInfoPanel brings the minimap back when the panel closes.
		gpManager.minimap.transform.parent.gameObject.SetActive (false);
	}
	public void disableInfoPanel(){
		skipInfoPanel.SetActive (false);
		gpManager.minimap.transform.parent.gameObject.SetActive (true);
	}

	public void watchVideo(){
		SoundManager.instance.efxSource.Play ();
		// The unlock on completion comes from the display listener registered in Start, not from
		// this call.
		MoPubAds.showRewardVideo (MoPubAds._HeyZappVideoRewardId);
	}

	public void feedBack(){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
        AGameUtils.SendFeedbackMail ();
    }

	public void rateUS(){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		levelRateUsPanel.SetActive (false);
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=com.example.game&hl=en");
		PlayerPrefs.SetInt ("rateus", 1);
	}
	public void OnRewardedVideoComplete(){
		// Adds one to the unlocked-level count with no cap here;
		// LevelSelectionController.unlockLevels clamps it to 10 when that screen loads.
		int i = PlayerPrefs.GetInt ("totallevelsno");
		i++;
		PlayerPrefs.SetInt ("totallevelsno", i);
	}
	private void OnSuccess(string id){
		// Saves at once rather than waiting for a later write, then removes the banner.
		PlayerPrefs.SetInt (MoPubAds._RemoveAdPrefs, 1);
		PlayerPrefs.Save ();
		MoPubAds.destroyBanner ();
	}
}
