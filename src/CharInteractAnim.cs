/*
 * Animator state hook that, on state entry and exit, edits the shared string parameters of the
 * CharInteractManager singleton, so animation states can change the values its interaction rules
 * compare.
 */
using UnityEngine;

public class CharInteractAnim : StateMachineBehaviour {
	
	public CharInteractSetter[] settersOnEnter;
	public CharInteractSetter[] settersOnExit;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		CheckSettersMatch(settersOnEnter);
	}
	
	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		CheckSettersMatch(settersOnExit);
	}
	
	void CheckSettersMatch(CharInteractSetter[] setters) {
		foreach (CharInteractSetter icsParam in setters) {
			foreach (CharInteractParam currentValue in CharInteractManager.Ins.parameters) {
				// Only the first parameter with a matching name is changed; a setter naming no
				// existing parameter is skipped.
				if (currentValue.name == icsParam.name) {
					DoSetterWork(currentValue, icsParam);
					break;
				}
			}
		}
		
	}
	void DoSetterWork(CharInteractParam param, CharInteractSetter setter) {
		switch (setter.mode) {
		case CharInteractSetterMode.Replace:
			param.value = setter.value;
			break;
		case CharInteractSetterMode.Add:
			// Add and Sub treat both strings as numbers: current "0" plus setter "1" stores "1".
			param.value = ((float.Parse(param.value) + float.Parse(setter.value))).ToString();
			break;
		case CharInteractSetterMode.Sub:
			param.value =((float.Parse(param.value) - float.Parse(setter.value))).ToString();
			break;
		default:
		break;
		}
	}
}
