using UnityEngine;

public class RotateSubmarineFan : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Spins at 500 degrees per second around local forward, independent of frame rate.
		transform.Rotate (Vector3.forward*Time.deltaTime*500);	
	}
}
