/*
 * Runs the level select screen. It reads the unlocked-level count to clear lock images, stores the
 * chosen level on each click, and offers a reward video that unlocks one more level. The count and
 * the chosen level live in the totallevelsno and levelno preferences, which the gameplay screen
 * also reads and writes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionController : MonoBehaviour {
	int arrowCounter;
	public GameObject levelPanel1,loading;
	public GameObject[] lockImg;
	int levelCounter;
	public GameObject[] levelImage;
	GameObject[] hvr;
	public GameObject unlockVideo;
	/// <summary>
	/// Set to true by select_Level and cleared by the gameplay screen's restart handlers; being
	/// static, it survives scene loads.
	/// </summary>
	public static bool adcheck = false;

	void Awake(){
		unlockLevels ();
		videodelegate ();
	}

	void unlockLevels(){
		// Clamps the count to 10, so the loop below clears at most ten lock images; lockImg needs
		// at least as many entries as the count.
		if (PlayerPrefs.GetInt ("totallevelsno") >= 10) {
			PlayerPrefs.SetInt ("totallevelsno", 10);
		}
		levelImage [0].SetActive (true);
		// A zero count means a first run, so level 1 is recorded as unlocked; its lock image is
		// cleared with the others below.
		if (PlayerPrefs.GetInt ("totallevelsno") == 0) {
			PlayerPrefs.SetInt ("totallevelsno", 1);
		}
		for (int i = 0; i < PlayerPrefs.GetInt ("totallevelsno"); i++) {
			lockImg [i].SetActive (false);
		}
	}

	public void videodelegate(){
	// Registered on Awake. After a completed video, the count rises by one, and the locks refresh
	// only if this screen is still the active scene.
	Heyzap.HZIncentivizedAd.SetDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals ("incentivized_result_complete")) {
				Debug.Log ("*** Unity ***  Heyzap Incentivised Result Complete  *** ");
				int i = PlayerPrefs.GetInt ("totallevelsno");
				i++;
				PlayerPrefs.SetInt ("totallevelsno", i);
				if(SceneManager.GetActiveScene().name.Equals("LevelSelection")){
					unlockLevels ();
				}
			}
		});
	}

	void Update(){
		// Refreshed every frame so that levelNoClick can turn off every highlight image.
		hvr = GameObject.FindGameObjectsWithTag ("hvr");
		if (Heyzap.HZIncentivizedAd.IsAvailable ()) {
			if (PlayerPrefs.GetInt ("totallevelsno") < 10) {
				unlockVideo.SetActive (true);
			} else {
				unlockVideo.SetActive (false);
			}
		} else {
			unlockVideo.SetActive (false);
		}
	}

	public void select_Level(){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		// An unset level defaults to 1, so entering without a click still loads a level.
		if (PlayerPrefs.GetInt ("levelno") == 0) {
			PlayerPrefs.SetInt ("levelno", 1);
		}
		adcheck = true;
		loading.SetActive (true);
	}

	public void Back(){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		SceneManager.LoadScene ("MainMenu");
	}

	public void levelNoClick(GameObject levelNo){
		SoundManager.instance.PlaySingle (SoundManager.instance.efxSource.clip);
		foreach (GameObject G in hvr) {
			G.GetComponent<Image> ().enabled = false;
		}
		levelNo.transform.GetChild (0).gameObject.GetComponent<Image> ().enabled = true;
		// The clicked object's name must be a whole number, or int.Parse throws. Clicking level 3
		// stores 3 and shows only levelImage[2].
		int j = int.Parse (levelNo.name);
		PlayerPrefs.SetInt ("levelno",j);
		Debug.Log ("current level Val" + PlayerPrefs.GetInt ("levelno"));

		// Raises the unlocked count to at least j, so any clicked level counts as unlocked.
		if (PlayerPrefs.GetInt ("totallevelsno") <= j) {
			PlayerPrefs.SetInt ("totallevelsno", j);
		}

		for(int i=0; i<10; i++){
			if(i == j-1){
			levelImage [i].SetActive (true);
		} else {
			levelImage [i].SetActive (false);
		}
		}
				
	}

	public void watchVideo(){
		SoundManager.instance.efxSource.Play ();
		MoPubAds.showRewardVideo (MoPubAds._HeyZappVideoRewardId);
	}

	public void checkNextLevel(){
		int i = PlayerPrefs.GetInt ("levelno");
		// Example: levelno 4 with 4 unlocked makes both 5; levelno 2 with 6 unlocked makes levelno
		// 3 and leaves the count at 6.
		if (PlayerPrefs.GetInt ("levelno") >= PlayerPrefs.GetInt ("totallevelsno")) {
			i++;
			PlayerPrefs.SetInt ("levelno", i);
			PlayerPrefs.SetInt ("totallevelsno", i);
		} else {
			i++;
			PlayerPrefs.SetInt ("levelno", i);
		}
	}

}
