/*
 * Animator state hook that switches the manager's DisableInteraction flag on or off when its state
 * starts or ends.
 */
using UnityEngine;

public class CharInteractDisabling : StateMachineBehaviour {
	public bool enableOnEnter;
	public bool disableOnEnter;
	public bool reEnableOnExit;
	public bool disableOnExit;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// enableOnEnter takes precedence over disableOnEnter.
		if (enableOnEnter) {
			CharInteractManager.Ins.DisableInteraction = false;
		}
		else if (disableOnEnter) {
			CharInteractManager.Ins.DisableInteraction = true;
		}
	}
	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (reEnableOnExit) {
			CharInteractManager.Ins.DisableInteraction = false;
		}
		
		// Both exit flags may apply; the disable runs last, so with both set interaction ends up
		// disabled.
		if (disableOnExit) {
			CharInteractManager.Ins.DisableInteraction = true;			
		}
	}
}
