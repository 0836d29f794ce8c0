/*
 * Runs at most one special state at a time, chosen by name from the CharSpecialStateBase
 * components under this object, and can stop it after a timeout.
 */
using UnityEngine;

public class CharSpecialState : MonoBehaviour {
	CharSpecialStateBase[] states;
	CharSpecialStateBase currentState;
	float stopTimeLeft;
	
	void Awake() {
		states = GetComponentsInChildren<CharSpecialStateBase>();
	}
	/// <summary>
	/// A stopTime of zero or less keeps the state until Stop is called. Asking again for the
	/// current state changes nothing, including its timer.
	/// </summary>
	public void Begin(string name, float stopTime = -1) {
		foreach (CharSpecialStateBase state in states) {
			if (state.stateName == name) {
				
				if (currentState != state) {			
					//先停下正在进行的特殊状态
					Stop();
					currentState = state;
					stopTimeLeft = stopTime;
			
					currentState.Begin();
				}
				break;
			}
		}
	}
	
	public void Stop() {
		if (currentState != null) {
			currentState.Stop();
			currentState = null;
		}
	}
	
	void Update() {
		if (currentState != null && stopTimeLeft > 0) {
			stopTimeLeft = Mathf.Max(0, stopTimeLeft - Time.deltaTime);
			if (stopTimeLeft == 0) {
				Stop();
			}
		}
	}
}
