/*
 * Deploys, fires and retracts a pair of animated side guns. The show and hide buttons each start a
 * camera move and a timed coroutine chain on the stored guns object: doors, side arms, gun pose,
 * then a final step that swaps which button is visible and parks the camera. While the fire flag
 * is set, Update spawns bullets each time the interval passes. showGunButton must run before
 * hideGunButton, because only it stores the guns object that every animation step reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class MachineGunShooting : MonoBehaviour {
	/// <summary>
	/// Seconds accumulated since the last volley; reset to zero when a volley fires.
	/// </summary>
	float timer;
	/// <summary>
	/// Seconds between volleys while the fire button is held, as for the enemy guns.
	/// </summary>
	float fireRate=0.2f;
	bool isFireBullet;
	public GameObject bulletPrefab;
	public GameObject bulletPrefabMG2;
	public GameObject spMG1;
	public GameObject[] spMG2;
	public GameObject showGunbtn,hideGunbtn,firebtn;
	/// <summary>
	/// Assigned only in showGunButton; every animation helper reads it.
	/// </summary>
	GameObject gunsAnimationComponents;
	GamePlayManager GPManagerscript;
    public GameObject camAnim;
	public GameObject droneFireButton;
    
	// Use this for initialization
	void Start () {
		GPManagerscript=GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>();
		
		if (this.gameObject.name.Equals ("AirMachineGunShooting")) {
			showGunbtn.SetActive (true);
		}
	}
	// Update is called once per frame
	void Update () {
		// While the drone is inactive, the fire button mirrors the hide button. It shows only once
		// the guns are fully out and the hide button is usable again, so it stays hidden during
		// both the deploy and the retract sequence.
		if(!GPManagerscript.HeliDrone.activeSelf)
		{
			if (hideGunbtn.activeSelf && hideGunbtn.GetComponent<Button>().interactable){
				firebtn.SetActive (true);
			}else {
				firebtn.SetActive (false);
			}
			
		}
		if(isFireBullet){
			// The sound is requested on every frame the button is held, not once per volley.
			SoundManager.instance.PlaySingle(SoundManager.instance.machineGunFire.clip);
			bulletFired();
		}	
	}
	void bulletFired(){
		timer += Time.deltaTime;
		// Example: at 60 frames per second the timer passes 0.2 on the 13th frame (about 0.217).
		// Resetting it to 0 drops the leftover, so volleys come slightly slower than fireRate.
		if (timer > fireRate) {
			GameObject bulletComponent=(GameObject)Instantiate(bulletPrefab, spMG1.transform.position, spMG1.transform.rotation);
			bulletComponent.GetComponent<Rigidbody> ().velocity = bulletComponent.transform.forward * 200;
			Destroy (bulletComponent, 2.0f);

		// Each volley is three bullets, one from spMG1 and one from each of the first two spMG2
		// points. All travel at 200 units per second along their spawn point's forward axis and
		// are removed after 2 seconds, so spMG2 needs at least two entries.
		GameObject bulletComponentMG21=(GameObject)Instantiate(bulletPrefabMG2, spMG2[0].transform.position, spMG2[0].transform.rotation);
		bulletComponentMG21.GetComponent<Rigidbody> ().velocity = bulletComponentMG21.transform.forward * 200;
		Destroy (bulletComponentMG21, 2.0f);
		
		GameObject bulletComponentMG22=(GameObject)Instantiate(bulletPrefabMG2, spMG2[1].transform.position, spMG2[1].transform.rotation);
		bulletComponentMG22.GetComponent<Rigidbody> ().velocity = bulletComponentMG22.transform.forward * 200;
		Destroy (bulletComponentMG22, 2.0f);
		timer=0;
		}
	}
	void OnDisable(){
		// Clears the fire flag so that re-enabling the object doesn't resume firing.
		fireBulletButton (false);
	}
	public void fireBulletButton(bool isfire){
		isFireBullet=isfire;
	}
	public void showGunButton(GameObject gunsInfo){
		camAnim.SetActive (true);
		camAnim.GetComponent<Animation> ().Play("CamMove");
		gunsAnimationComponents=gunsInfo;
		leftRightDoorOpen ();

		// Stays off until finallyGunsIn re-enables it, so repeated presses can't restart the
		// sequence midway.
		showGunbtn.GetComponent<Button> ().interactable = false;
	}
	public void hideGunButton(GameObject gunInfo){
		camAnim.SetActive (true);
		camAnim.GetComponent<Animation> ().Play("CamMove");
		firebtn.SetActive (false);
				leftRightGunPosStart ();
				
				hideGunbtn.GetComponent<Button> ().interactable = false;
			}
		//WITH GUNSDOOR ANIMATION
		void leftRightDoorOpen(){
			Debug.Log ("leftRightDoorOpen"+this.name);
			gunsAnimationComponents.transform.FindChild("FrontDoors").transform.GetChild (0).gameObject.GetComponent<Animation>().Play("rightDoorOpen");
			gunsAnimationComponents.transform.FindChild("FrontDoors").transform.GetChild (1).gameObject.GetComponent<Animation>().Play("leftDoorOpen");
			StartCoroutine ("animationSequance");
		}
		IEnumerator animationSequance(){
			// The branch depends on which button is visible. showGunbtn stays active through
			// deployment and is hidden only by finallyGunsOut, so this coroutine deploys after a
			// show press and retracts after a hide press. Each path takes 0.9 seconds.
			if (showGunbtn.activeSelf) {
				yield return new WaitForSeconds (0.2f);
				leftRightSideOut ();
				yield return new WaitForSeconds (0.2f);
				leftRightGunPosEnd ();
				yield return new WaitForSeconds (0.5f);
				finallyGunsOut ();
			} else {
				yield return new WaitForSeconds (0.2f);
				leftRightSideIn ();
				yield return new WaitForSeconds (0.2f);
				leftRightDoorClose ();
				yield return new WaitForSeconds (0.5f);
				finallyGunsIn ();
			}


		}
		void leftRightSideOut(){
		Debug.Log("leftRightSideOut");
		gunsAnimationComponents.transform.FindChild("leftGun").gameObject.GetComponent<Animation>().Play("leftSideOut");
		gunsAnimationComponents.transform.FindChild("rightGun").gameObject.GetComponent<Animation>().Play("rightSideOut");
	}
	void leftRightGunPosEnd(){
		Debug.Log("leftRightGunPosEnd"+this.transform.root.gameObject.name);
		// The object named AirMachineGunShooting uses the flying gun clips, and all others use the
		// standard end poses.
		if (this.gameObject.name.Equals ("AirMachineGunShooting")) {
			gunsAnimationComponents.transform.FindChild("leftGun").transform.GetChild(0).gameObject.GetComponent<Animation>().Play("flyingGunleft");
			gunsAnimationComponents.transform.FindChild("rightGun").transform.GetChild(0).gameObject.GetComponent<Animation>().Play("flyingrightAnimation");
		} else {
			gunsAnimationComponents.transform.FindChild("leftGun").transform.GetChild(0).gameObject.GetComponent<Animation>().Play("leftGunPosEnd");
			gunsAnimationComponents.transform.FindChild("rightGun").transform.GetChild(0).gameObject.GetComponent<Animation>().Play("rightGunPosEnd");
		}

	}
	void finallyGunsOut(){
		Debug.Log("finallyGunsOut");
		showGunbtn.SetActive (false);
		hideGunbtn.SetActive (true);

		hideGunbtn.GetComponent<Button> ().interactable = true;
		firebtn.SetActive (true);
		camAnim.GetComponent<Animation> ().Play ("camDPos");
		StartCoroutine ("disableAniamtionCamera");
	}
	/// <summary>
	/// Gives camDPos 0.5 seconds to play before the camera object is switched off.
	/// </summary>
	IEnumerator disableAniamtionCamera(){
		yield return new WaitForSeconds (0.5f);
		camAnim.SetActive (false);
	}
	//WITH GUNSDOOR ANIMATION END
	void leftRightGunPosStart(){
		gunsAnimationComponents.transform.FindChild("leftGun").transform.GetChild(0).gameObject.GetComponent<Animation>().Play("leftGunPosStart");
		gunsAnimationComponents.transform.FindChild("rightGun").transform.GetChild(0).gameObject.GetComponent<Animation>().Play("rightGunPosStart");

		StartCoroutine ("animationSequance");
	}
	void leftRightSideIn(){
		gunsAnimationComponents.transform.FindChild("leftGun").gameObject.GetComponent<Animation>().Play("leftSideIn");
		gunsAnimationComponents.transform.FindChild("rightGun").gameObject.GetComponent<Animation>().Play("rightSideIn");
		
	}
	void leftRightDoorClose(){
		gunsAnimationComponents.transform.FindChild("FrontDoors").transform.GetChild (1).gameObject.GetComponent<Animation>().Play("leftDoorClose");
		gunsAnimationComponents.transform.FindChild("FrontDoors").transform.GetChild (0).gameObject.GetComponent<Animation>().Play("rightDoorClose");
	}
	void finallyGunsIn(){
		showGunbtn.SetActive (true);
		hideGunbtn.SetActive (false);

		showGunbtn.GetComponent<Button> ().interactable = true;
		camAnim.GetComponent<Animation> ().Play ("camDPos");
		StartCoroutine ("disableAniamtionCamera");
	}
}
