/*
 * Button handlers for a vehicle menu. Left and right step a vehicle index within a fixed range,
 * and selection and back only log.
 */
using UnityEngine;


public class VehicleSelectionMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Starts at 0, and left and right keep it between 0 and 4.
	/// </summary>
	private int vehicleCounter;
	
	public void left () {
		if (vehicleCounter > 0) {
			vehicleCounter = vehicleCounter - 1;
		}
		Debug.Log ("left vehicle" + vehicleCounter);
	}
	public void right () {
		if (vehicleCounter < 4) {
			vehicleCounter = vehicleCounter + 1;
		}
		Debug.Log ("right vehicle" + vehicleCounter);
	}

	public void selectVehicle () {
		Debug.Log ("vehicle selection");
	}

	public void back () {
		Debug.Log ("going back from vehicle selection");
	}
}
