/*
 * Makes a prop play an animator state when the character broadcasts prop_anim_sync with a matching
 * trigger name, showing the prop first if it starts hidden.
 */
using System;
using DraveTia.Event;
using UnityEngine;

public class CharPropAnimation : MonoBehaviour {
	// 容许相同的动作触发多次
	
	public AnimationTriggers[] dataList;
	public bool deActivateOnAwake = false;
	
	private Animator anim;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		GNotify.Player.Watch("prop_anim_sync", OnAnimSyncNotification);
		
		// Subscribing happens before hiding, and only OnDestroy unsubscribes.
		if (deActivateOnAwake) {
			gameObject.SetActive(false);	
		}
	}
	void OnAnimSyncNotification(Notifier.Args args) {
		foreach (AnimationTriggers data in dataList) {
			// Only the first entry with the trigger name is played.
			if (args.data.Equals(data.triggerName)) {
				if (deActivateOnAwake) {
					gameObject.SetActive(true);	
				}
				anim.Play(data.stateFullName);
				break;
			}
		}
	}
	
	void OnDestroy() { 
		GNotify.Player.Unwatch("prop_anim_sync", OnAnimSyncNotification);
	}
}
