/*
 * Sets up the stored level. loadLevel reads levelno, writes that level's health and piece-count
 * fields for other code to read, activates the matching entry in levelsArray, and then aims the
 * minimap at the car or the helicopter. Start must have run first, since loadLevel uses the
 * GamePlayManager it finds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelsManager : MonoBehaviour{
	public GameObject[] levelsArray;
	public GameObject civilianCar;
	GamePlayManager gpManager;
	public GameObject[] environment;
	[HideInInspector]
	public float healthvalue;
	public float healthLimit,decresedhealth,totalTrianglePieces;
	void OnEnable(){
	}
	void Start(){
		gpManager = GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager> ();
	}
	public void loadLevel(){
		// Level n activates levelsArray[n-1], so the array needs ten entries. Cases 11 and 12 set
		// tuning but activate no object, and any other value leaves every field as it was.
		switch (PlayerPrefs.GetInt ("levelno")) {

		case 1:
			healthvalue = 0.05f;
			healthLimit = 0.66f;
			decresedhealth = 0.33f;
			levelsArray [0].SetActive (true);
			totalTrianglePieces = 15f;
			break;

		case 2:
			healthvalue = 0.035f;
			healthLimit = 0.85f;
			decresedhealth = 0.17f;
			levelsArray [1].SetActive (true);
			totalTrianglePieces = 15f;
			break;

		case 3:
			healthvalue = 0.025f;
			healthLimit = 0.85f;
			decresedhealth = 0.1214286f;
			levelsArray [2].SetActive (true);
			totalTrianglePieces = 15f;
			break;

		case 4:
			healthvalue = 0.025f;
			healthLimit = 0.9f;
			decresedhealth = 0.09f;
			levelsArray [3].SetActive (true);
			totalTrianglePieces = 15f;
			break;

		case 5:
			healthvalue = 0.025f;
			healthLimit = 0.9097f;
			decresedhealth = 0.0827f;
			levelsArray [4].SetActive (true);
			totalTrianglePieces = 250f;
			break;

		case 6:
			healthvalue = 0.025f;
			healthLimit = 0.924f;
			decresedhealth = 0.077f;
			levelsArray [5].SetActive (true);
			totalTrianglePieces = 250f;
			break;
		case 7:
			healthvalue = 0.02f;
			healthLimit = 0.9296f;
			decresedhealth = 0.0664f;
			levelsArray [6].SetActive (true);
			totalTrianglePieces = 15f;
			break;
		case 8:
			healthvalue = 0.02f;
			healthLimit = 0.9399f;
			decresedhealth = 0.06266f;
			levelsArray [7].SetActive (true);
			totalTrianglePieces = 15f;
			break;
		case 9:
			healthvalue = 0.02f;
			healthLimit = 0.9197f;
			decresedhealth = 0.0541f;
			levelsArray [8].SetActive (true);
			totalTrianglePieces = 15f;
			break;
		case 10:
			healthvalue = 0.019f;
			healthLimit = 0.95238096f;
			decresedhealth = 0.04761905f;
			levelsArray [9].SetActive (true);
			totalTrianglePieces = 15f;
			break;
		case 11:
			healthvalue = 0.05f;
			healthLimit = 0.75f;
			decresedhealth = 0.33f;
			break;
		case 12:
			healthvalue = 0.05f;
			healthLimit = 0.75f;
			decresedhealth = 0.25f;
			break;
		}
		// Only an active car makes it the target; any other mode, the robot included, points the
		// minimap at the helicopter.
		if (gpManager.superCar.activeSelf) {
			Debug.Log ("supercar");
			gpManager.minimap.GetComponent<bl_MiniMap> ().m_Target = gpManager.superCar;
		} else {
			Debug.Log ("Drones");
			gpManager.minimap.GetComponent<bl_MiniMap> ().m_Target = gpManager.heliCopter;
		}
	}
	void Update(){
	}
}
