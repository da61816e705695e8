/*
 * Each frame, turns this object to match the spinning wheels of the GamePlayManager's superCar
 * vehicle. The wheel data is fetched once in Start.
 */
using EVP;
using UnityEngine;

public class WaterWheelControl : MonoBehaviour {

	private GamePlayManager GPManagerscript;
	WheelData[] m_wheelData;
	// Use this for initialization
	void Start () {
		GPManagerscript = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
		m_wheelData = GPManagerscript.superCar.GetComponent<VehicleController>().wheelData;
	}
	
	// Update is called once per frame
	void Update () {
		// Each pass overwrites the rotation, so the last wheel in the array decides it.
		foreach (WheelData wheelData in m_wheelData) {
			// Turns the wheel angle from radians to degrees and adds 90. For example, an angle of
			// π gives 180 + 90 = 270 degrees.
			transform.rotation = wheelData.transform.rotation *
				Quaternion.Euler (0, ((wheelData.angularPosition * 360) / (2 * Mathf.PI) + 90), 270);
		}
	}
}
