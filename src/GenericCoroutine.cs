/*
 * Hides its own GameObject 1.5 seconds of scaled time after each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenericCoroutine : MonoBehaviour {
	void Start(){
		
	}
	void Update(){
	}
	IEnumerator Wait(float waitTime){
		yield return new WaitForSeconds (waitTime);
		this.gameObject.SetActive (false);
	}

	private void OnEnable(){
		StartCoroutine (Wait (1.5f));
	}
}
