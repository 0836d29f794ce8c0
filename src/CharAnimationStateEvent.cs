/*
 * Animator state hook that, on entering or leaving its state, sends a configured message with a
 * string argument to the animator's GameObject.
 */
using UnityEngine;

public class CharAnimationStateEvent : StateMachineBehaviour {
	public string eventNameOnEnter;
	public string eventArgOnEnter;
	
	public string eventNameOnExit;
	public string eventArgOnExit;
				
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// An empty name sends nothing, and a message that no component receives is dropped quietly
		// because of DontRequireReceiver.
		if (!string.IsNullOrEmpty(eventNameOnEnter)) {
			animator.SendMessage(eventNameOnEnter, eventArgOnEnter, SendMessageOptions.DontRequireReceiver);
		}
	}
	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (!string.IsNullOrEmpty(eventNameOnExit)) {
			animator.SendMessage(eventNameOnExit, eventArgOnExit, SendMessageOptions.DontRequireReceiver);
		}
	}
}
