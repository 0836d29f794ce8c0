/*
 * Sets the shared manager's DisableRecording flag when its animator state is entered or exited,
 * driven by four toggles.
 */
using UnityEngine;

public class CharRecordDisabling : StateMachineBehaviour
{
    public bool enableOnEnter;
    public bool disableOnEnter;
    public bool enableOnExit;
    public bool disableOnExit;
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Enabling takes precedence: with both enter toggles set, recording is re-enabled and
        // disableOnEnter is ignored; with neither set, the flag is left unchanged.
        if (enableOnEnter)
        {
            CharInteractManager.Ins.DisableRecording = false;
        }
        else if (disableOnEnter)
        {
            CharInteractManager.Ins.DisableRecording = true;
        }

    }

    override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Same precedence on exit; with both exit toggles off, the flag keeps whatever value was
        // last set.
        if (enableOnExit)
        {
            CharInteractManager.Ins.DisableRecording = false;
        }
        else if (disableOnExit)
        {
            CharInteractManager.Ins.DisableRecording = true;
        }
    }
}
