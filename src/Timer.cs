using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level clock: minute and countdown (seconds) are set in the scene and count down once a
/// second; at 0:00 the level fails.
/// </summary>
public class Timer : MonoBehaviour {
	public int minute;
	public int countdown;

	// Public because pauseResume restarts the tick through it; the clock itself is not reset, so
	// it goes on from where pause stopped it.
	public void Start(){
		InvokeRepeating ("tick", 1f, 1f);
	}

	void tick(){
		if (countdown == 0 && minute > 0) {
			minute--;
			countdown = 59;
		} else {
			countdown--;
		}
		GetComponent<Text> ().text = minute + ":" + countdown.ToString ("00");
		if (minute <= 0 && countdown <= 0) {
			CancelInvoke ();
			GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ().levelFail ();
		}
	}
}
