/*
 * Drives a touchable character. Each LateUpdate it mirrors the sound recorder into the animator,
 * counts down an idle timer that fires idle triggers in turn, and reads the mouse to tell taps
 * from swipes. While the button is held, raycasts tally which named body part is under the
 * pointer. The most-hit part, the touch mode and the string parameters then select a
 * CharInteractData entry whose trigger is set. It is a singleton reached through Ins, and
 * animation state hooks change its parameters and DisableInteraction flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class CharInteractManager : MonoBehaviour {
	private const string TICKLING_NAME = "tickling";
	/// <summary>
	/// A swipe counts as standing still when per-frame movement is below minSwipeFactor times this
	/// value, which is 0.05 × 0.3 = 0.015 of the viewport diagonal by default.
	/// </summary>
	private const float MOUSE_STATIONARY_TOLERANCE_FACTOR = 0.3f;
	
	static CharInteractManager instance;
	
	public static CharInteractManager Ins { get { return instance; } }
	
	/// <summary>
	/// Blocks prop animations, touch interactions and the idle countdown; a release is still
	/// processed so touch state is reset.
	/// </summary>
	public bool DisableInteraction { get; set; }
	public bool DisableRecording { get; set; }
	public Camera raycastCamera;
	public CharInteractData[] interactData;
	/// <summary>
	/// Named string values that interaction rules compare against; Awake guarantees a "tickling"
	/// entry.
	/// </summary>
	public CharInteractParam[] parameters;
	/// <summary>
	/// Fraction of the viewport diagonal the pointer must move from its press point before the
	/// touch becomes a swipe.
	/// </summary>
	public float minSwipeFactor = 0.05f;
	public float swipeInteractSpacing = 1f; //没有划动后维持划动模式的时间
	public string idleStateFullName = "Base Layer.idle";
	/// <summary>
	/// Range in seconds (min, max) from which the idle countdown is redrawn on every animator state
	/// change.
	/// </summary>
	public Vector2 idleInteractTimeRange = new Vector2(8, 14);
	public string[] idleInteractTriggers;
	public EffectToPlay[] effectsToPlay;
	public GameObject swipeParticle;
	public bool doSendInteractionStatistics = false;
	public UIEffectContrl uiEffectContrl;
	
	private SoundActivityRecorder sar;
	
	/// <summary>
	/// Hit count per body part name for the current press, cleared on release.
	/// </summary>
	private List<MouseData> mouseDataList = new List<MouseData>();
	private bool isSwipe;
	private Animator anim;
	private float idleInteractTimeLeft;
	private int lastStateFullHash;
	private int idleStateFullHash;
	private bool isIdleInteracting;
	private int idleIndex = 0;
	private Coroutine playAnimDelayCocoutine;
	private AudioSource aud;
	
	private Vector3 startMousePt;
	/// <summary>
	/// Seconds the pointer has stayed still in swipe mode; once this passes swipeInteractSpacing,
	/// the swipe is over.
	/// </summary>
	private float swipeInteractSpacingTime;
	private Vector3 swipeLastMouse;
	private bool swipeOver;
	/// <summary>
	/// Point on the world Z axis at the particle's starting depth; the particle is kept on the
	/// plane through this point, facing Z.
	/// </summary>
	private Vector3 swipeParticleOrigin;
	
	//---------------------------------Animation Stuff-------------------------------//
	public void PlayPropAnim(string propAnimName) {
		// Besides setting the trigger locally, it broadcasts prop_anim_sync with the name, and
		// CharPropAnimation instances answer by playing their matching state.
		if (DisableInteraction) {
			return;
		}
		anim.SetTrigger(propAnimName);
		SendAnimSyncEvent(propAnimName);
	}
	public void PlayAnimDelay(string stateFullName, float delay) {
 		// Only one delayed play can be pending; a new call cancels the earlier one.
 		if (playAnimDelayCocoutine != null) {
			StopCoroutine(playAnimDelayCocoutine);
		}
		playAnimDelayCocoutine = StartCoroutine(PlayAnimDelayCorutine(stateFullName, delay));
	}
	public void RemovePlayAnimDelay() {
		if (playAnimDelayCocoutine != null) {
			StopCoroutine(playAnimDelayCocoutine);
		}
	}
 
	//---------------------------------Sound Stuff-----------------------------------//
	
	public void PlaySound(string key) {
		// If this object has no AudioSource, the call does nothing.
		if (aud != null) {
			SoundMaster.Ins.PlaySoundTo(key, aud);
		}
	}
	public void PlayObjectSound(string key) {
		SoundMaster.Ins.PlayObjectSound(key);
	}
	public void PlaySoundInstance(string key) {
		SoundMaster.Ins.PlaySound(key);
	}
	public void PlaySoundInstanceRandom(string keys) {
		PlaySoundInstance(RandomKey(keys));
	}
	public void PlaySoundRandom(string keys) {
		PlaySound(RandomKey(keys));
	}
	public void PlayObjectSoundRandom(string keys) {
		SoundMaster.Ins.PlayObjectSound(RandomKey(keys));
	}
	private string RandomKey(string keys) {
		// Keys are comma separated and blanks are dropped, so "a,,b" picks a or b with equal
		// chance. Int Range excludes its upper bound, so every index can be picked, and an empty
		// list gives null.
		string[] opts = keys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		if (opts.Length <= 0) {
				return null;
		}
		return opts[UnityEngine.Random.Range(0, opts.Length)];
	}
	
	//---------------------------------Network-----------------------------------//
	
	public void SendAnimSyncEvent(string arg) {
		GNotify.Player.Send("prop_anim_sync", this, arg);
	}
	public void SendEffectSyncEvent(string arg) {
		GNotify.Player.Send("effect_sync", this, arg);
	}
	
	//---------------------------------Runtime Status-----------------------------------//
	
	public void SetEchoStatus(bool echoStatus) {
		// CannotRecordCoroutine also writes this "playing_echo" bool.
		anim.SetBool("playing_echo", echoStatus);
	}
	public bool IsPlayingEchoAnim() {
		return anim.GetBool("playing_echo");
	}
	
	public void PlayEffect(string name)
	{
		foreach (var eff in effectsToPlay) {
			if (eff.name == name) {
				// Activates the effect if needed and restarts its particle system from the start;
				// only the first entry with that name is used.
				if (!eff.effect.activeInHierarchy) {
					eff.effect.SetActive(true);
				}
				ParticleSystem par = eff.effect.GetComponent<ParticleSystem>();
				if (par != null) {
					if (par.isPlaying) {
						par.Stop();
					}
					par.Play();
				}
				break;
			}
		}
	}
	
	//---------------------------------Life-Cycle Stuff-----------------------------------//
	
	void Awake() {
		// A second manager throws here, because other classes reach the manager through Ins.
		if (instance != null && instance != this) {
			throw new InvalidOperationException("You're breaking the law of Singleton!");
		}
		
		instance = this;
		
		// Touch handling reads and resets this parameter, so it is appended as "0" when the
		// inspector list lacks it.
		CharInteractParam cip = GetParameter(TICKLING_NAME);
		if (cip == null) {
			Array.Resize(ref parameters, parameters.Length + 1);
			parameters[parameters.Length - 1] = new CharInteractParam() { 
				name = TICKLING_NAME,
				value = "0"
			};
		}
		
		GNotify.Player.Watch("cannot_record", OnCannotRecord);
	}
	void OnDestroy() {
		GNotify.Player.Unwatch("cannot_record", OnCannotRecord);
	}
	void Start() {
		// The full path is hashed so it can be compared with fullPathHash on layer 0.
		idleStateFullHash = Animator.StringToHash(idleStateFullName);
		idleInteractTimeLeft = UnityEngine.Random.Range(idleInteractTimeRange.x, idleInteractTimeRange.y);
		
		anim = GetComponent<Animator>();
		sar = GetComponent<SoundActivityRecorder>();
		aud = GetComponent<AudioSource>();
		
		if (raycastCamera == null) {
			raycastCamera = Camera.main;
			Debug.LogWarning("no raycast camera cound. assigning Main Camera by default.");
		}
		
		if (swipeParticle != null) {
			// Keeps only the Z part of the particle's position, so (3, 2, 5) becomes (0, 0, 5).
			swipeParticleOrigin = Vector3.Dot(swipeParticle.transform.position, Vector3.forward) * Vector3.forward;
		}
		Debug.Log(swipeParticleOrigin);
		
	}
	
	void LateUpdate() {
		if (isSwipe && swipeParticle != null) {
			// Intersects the pointer ray with the plane at the particle's depth: t = (depth −
			// origin.z) / direction.z. A camera at z −10 looking along +Z with depth 0 gives t =
			// 10. A ray parallel to the plane leaves the particle where it is.
			Ray ray = raycastCamera.ScreenPointToRay(Input.mousePosition);
			float a = Vector3.Dot(Vector3.forward, ray.direction);
			if (a != 0) {
				float t = Vector3.Dot(swipeParticleOrigin - ray.origin, Vector3.forward) / a;
				Vector3 pos = ray.origin + t * ray.direction;
				swipeParticle.transform.position = pos;
			}
		}
		
		// The recorder state reaches the animator before the idle and touch checks run.
		CheckSoundRecording();
		CheckIdleInteraction();
		CheckMouseInteraction();
	}
	
	void OnCannotRecord() {
		StartCoroutine(CannotRecordCoroutine());
	}
					
	IEnumerator CannotRecordCoroutine()
	{
		while (true) {
			// Polls every frame until layer 0 is idle, then plays a five-second reaction while
			// interaction is blocked.
			if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != idleStateFullHash) {
				yield return null;
			} else {
				DisableInteraction = true;
				anim.SetBool("playing_echo", true);
				anim.Play("start talking");
				SoundMaster.Ins.PlayObjectSound("cannot_record");
				yield return new WaitForSeconds(5);
				anim.SetBool("playing_echo", false);
				DisableInteraction = false;
				break;
			}
		}
	}
	
	void CheckSoundRecording() {
		if (sar != null) {
			anim.SetBool("is_listening", sar.IsRecording);
		}
	}
	
	void CheckIdleInteraction() {
		var animState = anim.GetCurrentAnimatorStateInfo(0);
		
		var currentState = animState.fullPathHash;
		// Any state change redraws the countdown, so it measures time spent in the current state.
		if (currentState != lastStateFullHash) {
			idleInteractTimeLeft = UnityEngine.Random.Range(idleInteractTimeRange.x, idleInteractTimeRange.y);
			lastStateFullHash = currentState;	
		}
		
		// This flag allows one idle action per stay in idle; leaving idle clears it.
		if (currentState != idleStateFullHash && isIdleInteracting) {
			isIdleInteracting = false;
		}		
		else if (!isIdleInteracting && currentState == idleStateFullHash) {
			//currentState is idle
			if (idleInteractTimeLeft <= 0) {
				//do idle interaction
				
				int index = idleIndex++ % idleInteractTriggers.Length;
				// Triggers are used in turn, so three triggers give indices 0, 1, 2, 0 and so on.
				// The array must be non-empty by the time the countdown expires.
				string trigger = idleInteractTriggers[index];

				// This trigger name is handled by a voice coroutine instead of an animator
				// trigger.
				if (trigger == "talk_to_me")
				{
					StartCoroutine(TalkToMeCoroutine());
				}
				else
				{
					anim.SetTrigger(trigger);
				}
				
				isIdleInteracting = true;
				
				if(uiEffectContrl != null) {
				    uiEffectContrl.Shake();
				}
			}
			else if (!DisableInteraction) {
				// The countdown pauses while interaction is disabled.
				idleInteractTimeLeft -= Time.deltaTime;
			}
		}
	}
	
	IEnumerator TalkToMeCoroutine()
	{
		// Int Range excludes 4, so the key is talk_to_me1, talk_to_me2 or talk_to_me3.
		string key = "talk_to_me" + UnityEngine.Random.Range(1, 4);
		SoundMaster.Ins.PlayObjectSound(key);
		Debug.Log("和我说话");
		anim.SetBool("is_playing_talk_to_me", true);
		yield return new WaitForSeconds(SoundMaster.Ins.GetObjectSoundLength(key));
		anim.SetBool("is_playing_talk_to_me", false);

	}
									
	void CheckMouseInteraction() {
		//禁用时也要在松手时收尾, 否则划动状态和部位计数带到下一次触摸
		if (DisableInteraction && !Input.GetMouseButtonUp(0)) {
			return;		
		}
		
		// While the button is held, each frame first updates the swipe state and then tallies the
		// body part under the pointer.
		if (Input.GetMouseButton(0)) {
			if (Input.GetMouseButtonDown(0)) {
				startMousePt = Input.mousePosition;
				swipeInteractSpacingTime = swipeInteractSpacing;
				// Each press resets tickling to "0"; if a state hook raises it during the press,
				// the tap action on release is blocked.
				SetParameter(TICKLING_NAME, "0");
			}
			else if (!isSwipe) {
				
				// The offset from the press point is scaled to viewport units and divided by the
				// unit diagonal. Moving 100 px on a 1000 px wide screen gives 0.1 / 1.414 ≈ 0.071,
				// which is above 0.05, so the touch becomes a swipe.
				Vector3 offset = Input.mousePosition - startMousePt; //mouse position gaps
				Vector3 mouseMovingFactor = Camera.main.ScreenToViewportPoint(offset); 
				float diff = mouseMovingFactor.magnitude / 1.414f; //1.414f: diagonal of the screen
				
				isSwipe = diff > minSwipeFactor;
				if (isSwipe) {
					swipeLastMouse = Input.mousePosition;
					if (swipeParticle != null) {
						swipeParticle.GetComponent<ParticleSystem>().Play();
					}
					
					// The tally used here does not yet include this frame's hit, which is counted
					// below.
					MouseData mData = GetBetterMouseData();
					if (mData != null) {
						TryTriggerInteraction(mData);
					}
					
					anim.SetBool("is_swipe", true);
				}
			}
			else {
				//swipe mode confirmed
				Vector3 offset = Input.mousePosition - swipeLastMouse;
				// In swipe mode, movement is measured from frame to frame rather than from the
				// press point.
				Vector3 mouseMovingFactor = Camera.main.ScreenToViewportPoint(offset);
				float diff = mouseMovingFactor.magnitude / 1.414f;
				
				swipeLastMouse = Input.mousePosition;
				
				if (!swipeOver) {
					// Slow frames add to the still time, and any faster frame resets it.
					if (diff < minSwipeFactor * MOUSE_STATIONARY_TOLERANCE_FACTOR) {
						swipeInteractSpacingTime += Time.deltaTime;
					}
					else {
						swipeInteractSpacingTime = 0;	
					}
					
					//have determined no swiping (mouse locked)
					if (swipeInteractSpacingTime > swipeInteractSpacing) {
						swipeOver = true;
						anim.SetBool("is_swipe", false);
					}
				}	
				else {
					// Moving again after a swipe ended resumes it and tries another interaction
					// for the most-hit part.
					if (diff >= minSwipeFactor * MOUSE_STATIONARY_TOLERANCE_FACTOR) {
						swipeOver = false;
						anim.SetBool("is_swipe", true);
				
						//continue swiping
						MouseData mData = GetBetterMouseData();
						if (mData != null) {
							TryTriggerInteraction(mData);
						}
					}
				}
			}
		
			//Store mouse hovering place, which will be applied in TryTriggerInteraction
			Ray ray = raycastCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// The name of the hit collider's GameObject is the key matched against
			// CharInteractData body part names.
			if (Physics.Raycast(ray, out hit)) {
				GameObject bodyPart = hit.transform.gameObject;
				MouseData md = mouseDataList.FirstOrDefault(a => a.bodyPart == bodyPart.name);
				if (md != null) {
					md.count++;
				}
				else {
					mouseDataList.Add(new MouseData() {
						bodyPart = bodyPart.name,
						count = 1
					});
				}
			}
		}
		else if (Input.GetMouseButtonUp(0)) {
			// This cannot be null, because Awake adds the tickling entry.
			CharInteractParam tickling = GetParameter(TICKLING_NAME);
			MouseData mData = GetBetterMouseData();
			
			// isSwipe is still set here, so a release after an unfinished swipe matches Swipe
			// entries while a plain tap matches Point entries. Nothing fires if the swipe had
			// already ended.
			if (!DisableInteraction && !swipeOver && mData != null && tickling.value == "0") {
				TryTriggerInteraction(mData);
			}
			
			// Resets all per-touch state so the next press starts fresh.
			mouseDataList.Clear();
			anim.SetBool("is_swipe", false);
			isSwipe = false;
			if (swipeParticle != null) {
				swipeParticle.GetComponent<ParticleSystem>().Stop();
			}
			swipeOver = false;
		}
	}
	
	bool IsTouchingModeMatch(CharInteractData iData) {
		// && binds tighter than ||, so Swipe entries need a swipe, Point entries need no swipe,
		// and any other mode never matches.
		return iData.mode == CharInteractMode.Swipe && isSwipe || iData.mode == CharInteractMode.Point && !isSwipe;
	}
	bool IsParamsMatch(CharInteractData iData) {
		// An entry with no conditions always matches.
		if (iData.parameters == null || iData.parameters.Length == 0) {
			return true;
		}
		if (iData.parameters.Length > parameters.Length) {
			return false;
		}
		
		// A condition naming a parameter that does not exist is not checked.
		foreach (CharInteractParam icp in iData.parameters) {
			foreach (CharInteractParam currentValue in parameters) {
				if (icp.name == currentValue.name) {
					switch (icp.mode) {
					// Equal compares strings, so "1" and "1.0" differ.
					case CharInteractParamCompareMode.Equal:
						if (icp.value != currentValue.value) {
							return false;
						}
						break;
					case CharInteractParamCompareMode.Greater:
						// Passes when the current value is above the condition value: with
						// condition "2", current "3" passes and current "2" fails.
						if (float.Parse(icp.value) >= float.Parse(currentValue.value)) {
							return false;
						}
						break;
					case CharInteractParamCompareMode.Less:
						// Mirror of Greater: passes only when the current value is below the
						// condition value.
						if (float.Parse(icp.value) <= float.Parse(currentValue.value)) {
							return false;
						}
						break;
					default:
						break;
					}
				}
			}
		}
		return true;
	}

	MouseData GetBetterMouseData() {
		MouseData md = null;
		foreach (MouseData mdp in mouseDataList) {
			// Strict < keeps the earliest entry on ties, so with head 5 and hand 5 the result is
			// head if head was hit first.
			if (md == null || md.count < mdp.count) {
				md = mdp;
			}
		}
		return md;
	}
	void TryTriggerInteraction(MouseData md) {
		List<CharInteractData> qualified = new List<CharInteractData>();
		foreach (CharInteractData iData in interactData) {
			// An entry qualifies only when the body part, every existing parameter condition and
			// the touch mode all match.
			if (iData.bodyPart.name == md.bodyPart && IsParamsMatch(iData) && IsTouchingModeMatch(iData)) {
				qualified.Add(iData);
			}
		}
		if (qualified.Count > 0) {
			CharInteractData finalData = qualified[0];
			if (qualified.Count > 1) {
				// When several entries qualify, one is chosen uniformly at random.
				finalData = qualified[UnityEngine.Random.Range(0, qualified.Count)];
			}
			anim.SetTrigger(finalData.triggerName);
			// When statistics are enabled, each fired interaction is reported as a count event.
			if (doSendInteractionStatistics) {
				BabySystem.EventCount("qq002", "qq002");
			}
		}
	}
	
	void SetParameter(string paramName, string value) {
		foreach (CharInteractParam cs in parameters) {
			// Sets every entry with the name, while GetParameter returns only the first.
			if (cs.name == paramName) {
				cs.value = value;
			}
		}	
	}
	CharInteractParam GetParameter(string paramName) {
		foreach (CharInteractParam cs in parameters) {
			if (cs.name == paramName) {
				return cs;
			}
		}
		return null;
	}
		
	public class MouseData {
		public string bodyPart;
		public int count;
		
		public override string ToString ()
		{
			return bodyPart + ": " + count; 
		}
	}
	
	/// <summary>
	/// Clears the handle after playing, so nothing is recorded as pending.
	/// </summary>
	IEnumerator PlayAnimDelayCorutine(string stateFullName, float delay) {
		yield return new WaitForSeconds(delay);
		
		anim.Play(stateFullName);
		playAnimDelayCocoutine = null;
	}
}

/// <summary>
/// Inspector pair of a lookup name and the object that PlayEffect activates and restarts.
/// </summary>
[Serializable]
public class EffectToPlay {
	public string name;
	public GameObject effect;
}
