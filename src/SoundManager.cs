using UnityEngine;

/// <summary>
/// Holds the game's audio sources; the scripts reach it through the static instance set in Awake.
/// </summary>
public class SoundManager : MonoBehaviour {
	public AudioSource efxSource, efxPlay, musicSource, watersplash, ak47Fire, levelComp, levelFail, timesUp, machineGunFire;
	public static SoundManager instance = null;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Plays the clip once on the one-shot effects source.
	/// </summary>
	public void PlaySingle(AudioClip clip){
		efxPlay.clip = clip;
		efxPlay.Play ();
	}
}
