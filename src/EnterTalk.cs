/*
 * On entering its state, asks the animator's object to run PlayFoodSound.
 */
using UnityEngine;

public class EnterTalk : StateMachineBehaviour {
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SendMessage("PlayFoodSound");
	}
}
