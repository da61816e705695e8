/*
 * Requests a rewarded video at start while fewer than 10 levels are unlocked, and shows it on
 * demand. A finished video unlocks one more saved level.
 */
using UnityEngine;

public class rewardedvideo : MonoBehaviour {
	
	// Use this for initialization

	public GameObject obj;
	void Start (){
		int unlockedLevel = PlayerPrefs.GetInt ("UnLockedLevel");
		if(unlockedLevel <10){
			MoPubAds.requestRewardVideo (MoPubAds._HeyZappVideoRewardId);
		}
	}

	/// <summary>
	/// Static, so every instance shares it, and nothing here sets it back to false.
	/// </summary>
	public static bool _load = false;
	public void LoadRewardedVideo(){
		_load = true;
		// Turns on obj once a video has loaded.
		obj.SetActive (true);
	}

	public void failRewardedVideo(){

	}
	
	public void falRewardedVideo(){

	}

	public void completeRewardedVideo(){
		// The value is 0 if the key was never saved, so the first completed video stores 1.
		int unlockedLevel = PlayerPrefs.GetInt ("UnLockedLevel");
		unlockedLevel++;
		PlayerPrefs.SetInt ("UnLockedLevel",unlockedLevel);
		PlayerPrefs.Save();
	}

	public void show(){
		MoPubAds.showRewardVideo (MoPubAds._HeyZappVideoRewardId);
	}

}
