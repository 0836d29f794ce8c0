/*
 * Contract for named states that CharSpecialState starts and stops.
 */
using UnityEngine;

public abstract class CharSpecialStateBase : MonoBehaviour {
	public string stateName;
	
	public abstract void Begin();
	public abstract void Stop();
}
