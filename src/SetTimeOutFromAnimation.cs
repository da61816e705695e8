/**
 * ============================================================
 *  SetTimeOutFromAnimation.cs
 *  pass the time values to the other unity function
 * ============================================================
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Animation hooks toggling the muzzle object held by GamePlayManager.
/// </summary>
public class SetTimeOutFromAnimation : StateMachineBehaviour {

	MonoBehaviour mono;
	GamePlayManager gpManager;
	// Use this for initialization
	void Awake(){		
		// Requires an object named GamePlayManager in the scene.
		gpManager=GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>();
	}
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
	}	

	IEnumerator EnterState(Animator animator, AnimatorStateInfo stateInfo, int layerIndex,float time){
		yield return new WaitForSeconds(time);
		// RequireReceiver logs an error if no component on the animator's object handles
		// OnStateEnter.
		animator.gameObject.SendMessage ("OnStateEnter", stateInfo, SendMessageOptions.RequireReceiver);
	}
	//this function will be called by the animation aniamtionEvent start 
	//to activate the fire of the tank gun 
	public void onFireAnimationStart(){
			Debug.Log("Animation has been started");
			// Shows the muzzle flash for the firing animation; onFireAnimationEnd must follow or
			// it stays visible.
			gpManager.muzzleOnOff.SetActive(true);
			
		}
	//this function will be called by the animation aniamtionEvent end 
	//to deactivate the fire of the tank gun 
	public void onFireAnimationEnd(){
		Debug.Log("Animation has been ended");
		gpManager.muzzleOnOff.SetActive(false);

	}
}
