using UnityEngine;

public class TestFornextLevel : MonoBehaviour {

	public GamePlayManager gpmanager;

	// Use this for initialization
	void Start () {

		// Looked up by name at start, so a scene object named exactly GamePlayManager must exist.
		gpmanager = GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
