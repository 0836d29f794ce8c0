/*
 * Schedules stateFullName to play later through the shared manager when this animator state is
 * entered, and cancels it on exit.
 */
using UnityEngine;

public class CharPlayAnimDelay : StateMachineBehaviour
{
	public string stateFullName ;
	public float delay;
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        // The wait passed is the configured delay plus this state's length, e.g. 0.5 + 2 s gives
        // 2.5 s.
        CharInteractManager.Ins.PlayAnimDelay(stateFullName, delay + stateInfo.length);
        
	}
	
	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

     
        CharInteractManager.Ins.RemovePlayAnimDelay();
    }
}
