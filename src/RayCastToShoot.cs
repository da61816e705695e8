using UnityEngine;

public class RayCastToShoot : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Physics query runs at the fixed step; the ray is 10 units long and only logs a hit.
	/// </summary>
	void FixedUpdate()
	{
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		if(Physics.Raycast(transform.position, forward, 10))
		{
			print ("There is something in front of the object!");
		}
		
		// Drawn every step, hit or not, to match the 10-unit cast.
		Debug.DrawLine (transform.position, transform.position + forward * 10,Color.red);//view the hit ray
	}
}
