/*
 * Enables the echo and recorder components only while layer 0 of the animator is in one of the
 * listed states, rechecking on each state change. A recording_setting notification of "off"
 * disables both and freezes the check; "on" resumes it.
 */
using DraveTia.Event;
using UnityEngine;

public class CharRecordInterupt : MonoBehaviour {
	public string[] ignoreStateFullPaths;
	public CharEchoActivity echoer;
	public SoundActivityRecorder recorder;
	
	public bool CanRecord { get; private set; }
	
	int[] ignoreStateHashes;
	
	Animator anim;
	int lastAnimation;
	bool globalLock = false;
	
	void Awake() {
		GNotify.Player.Watch("recording_setting", OnRecordingSetting);
	}
	void OnDestroy () {
		GNotify.Player.Unwatch("recording_setting", OnRecordingSetting);
	}
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		
		ignoreStateHashes = new int[ignoreStateFullPaths.Length];
		for (int i = 0; i < ignoreStateFullPaths.Length; i++) {
			ignoreStateHashes[i] = Animator.StringToHash(ignoreStateFullPaths[i]);
		}
		
		// Running the check once here makes the components match the starting state before the
		// first frame.
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		if (globalLock) {
			return;	
		}
		
		var state = anim.GetCurrentAnimatorStateInfo(0);
		int currentAnimation = state.fullPathHash;
		if (currentAnimation != lastAnimation) {
			int pos = ignoreStateHashes.Length;
			// Counts down from the last index; with no match, pos ends at -1.
			while (pos-- > 0) {
				//match
				if (ignoreStateHashes[pos] == currentAnimation) {
					break;	
				}
			}
			if (pos < 0) {
				if (echoer.enabled) {
					echoer.enabled = false;
				}
				if (recorder.enabled) {
					recorder.enabled = false;
				}
			}
			else {
				if (!echoer.enabled) {
					echoer.enabled = true;
				}
				if (!recorder.enabled) {
					recorder.enabled = true;
				}
			}
			lastAnimation = currentAnimation;
		}
	}
	
	void OnRecordingSetting(Notifier.Args args) {
		if (args.data.Equals("off")) {
			globalLock = true;
			echoer.enabled = false;
			recorder.enabled = false;
		}
		else if (args.data.Equals("on")) {
			globalLock = false;
			// Setting -1 makes the next Update re-evaluate the current state.
			lastAnimation = -1;	
		}
	}
}
