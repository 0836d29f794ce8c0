/*
 * Drives touch reactions on the character's Animator through EventTrigger callbacks. Taps on the
 * head or body fire one-shot triggers. Horizontal drags count turns in one direction, and four in
 * a row arm a spin. Update runs two countdowns: recordTime clears an unfinished turn sequence, and
 * waitTime blocks input while a reaction plays. Once the lock ends with the spin armed, Update
 * fires "Rotate". Start switches idle chatter on through the Internactive component, and
 * CloseIdleInteractive switches it off and destroys this component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Talmenix.Olympic;

public class InteractiveControl : EventTrigger
{
	[Tooltip("当前状态")]
	public HZ_Direction state = HZ_Direction.none;
	public float recordTime;
	public int clickTime;
	[Tooltip("两个动画切换")]
	public bool next;
	public bool isRecord;
	public Animator qiqi;
	[Tooltip("拖动头部")]
	public bool isDragHead;
	[Tooltip("等待动画播放多久")]
	public float waitTime;
	public bool isClose;
	private void Awake()
	{
	}
	void Start()
	{
		qiqi = this.GetComponent<Animator>();
		MonoBehaviourExtension.InvokeWaitForSeconds(this, () => {
			qiqi.SetTrigger("begin");
		}, 0.2f);
		recordTime = 4;
		TriggerIdleInteractive();
	}
	void OnDisable()
	{
	}

	public void TriggerIdleInteractive()
	{
		isClose = false;
		// The bool name must match the Animator parameter exactly as spelled here,
		// "IsInternactive".
		qiqi.SetBool("IsInternactive", true);
		this.GetComponent<Internactive>().enabled = true;
	}
	public void CloseIdleInteractive()
	{
		isClose = true;
		qiqi.SetBool("IsInternactive", false);
		this.GetComponent<Internactive>().enabled = false;
		GetComponent<EffectPlay>().Stop("眩晕");

		// Destroy removes only this component; the Animator stays, and Internactive stays on the
		// object but disabled.
		Destroy(this);
	}
	void Update()
	{
		if (isRecord)
		{
			// Counts down only while a turn sequence is open. On expiry, the direction, count and
			// flag reset, so the next turn starts a fresh sequence.
			recordTime -= Time.deltaTime;
			if (recordTime <= 0)
			{
				state = HZ_Direction.none;
				recordTime = 5;
				clickTime = 0;
				isRecord = false;
			}
		}
		// waitTime is decremented until it drops below zero and then stops changing, so input
		// checks see a value at or under zero. Example: after a head tap sets 2.75, taps are
		// accepted again about 2.75 seconds later.
		if (waitTime >= 0)
		{
			waitTime -= Time.deltaTime;
			// The spin plays only when OnDrag has set state to rotate and the lock from the last
			// turn has run out. It then relocks input for 3.7 seconds.
			if (state == HZ_Direction.rotate && waitTime <= 0)
			{
				Debug.Log("Rotate");
				GetComponent<EffectPlay>().Play("眩晕");
				SoundMaster.Ins.PlaySound("DZ04_26奇奇转圈晕眩", -1);
				state = HZ_Direction.none;
				waitTime = 3.7f;
				qiqi.SetTrigger("Rotate");
			}
		}
	}
	public override void OnPointerClick(PointerEventData eventData)
	{
		// Taps are ignored while a reaction's lock runs and after CloseIdleInteractive has set
		// isClose.
		if (waitTime <= 0 && !isClose)
		{

			List<RaycastResult> results = new List<RaycastResult>();
			// RaycastAll collects every hit under the pointer, so the head is found even when the
			// body is hit too. Because the head test comes first, it wins.
			EventSystem.current.RaycastAll(eventData, results);
			// Find returns a default RaycastResult when nothing matches. Its gameObject is null,
			// so the checks below test whether that part was hit.
			RaycastResult head = results.Find(x => x.gameObject.name == "New_qiqi_Hub002Bone001Bone001");
			RaycastResult body = results.Find(x => x.gameObject.name == "qiqi_body_obj");
			//点击头部
			if (head.gameObject)
			{
				Debug.Log("0000000");
				SoundMaster.Ins.PlaySound("点击奇奇头部1. 1", -1);
				qiqi.SetTrigger("head");
				waitTime = 2.75f;
			}
			//点击身体
			else if (body.gameObject)
			{
				if (next)
				{
					SoundMaster.Ins.PlaySound("点击奇奇身体2. 2", -1);
					qiqi.SetTrigger("body1");
					waitTime = 2.167f;
				}
				else
				{
					SoundMaster.Ins.PlaySound("点击奇奇身体2. 2", -1);
					qiqi.SetTrigger("body1");
					waitTime = 2.167f;
				}
				// next flips on each body tap.
				next = !next;
			}
		}
	}
	public override void OnBeginDrag(PointerEventData eventData)
	{
		// A head drag can only begin when no lock is running. OnDrag clears isDragHead on its
		// first call, so one drag fires "dragHead" once.
		if (waitTime <= 0)
		{
			List<RaycastResult> results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(eventData, results);
			RaycastResult head = results.Find(x => x.gameObject.name == "New_qiqi_Hub002Bone001Bone001");
			if (head.gameObject && head.gameObject.name == "New_qiqi_Hub002Bone001Bone001")
			{
				Debug.Log("奇奇拖动");
				isDragHead = true;
			}
		}
	}
	public override void OnDrag(PointerEventData eventData)
	{
		if (isDragHead)
		{
			waitTime = 2.167f;
			isDragHead = false;
			qiqi.SetTrigger("dragHead");
			SoundMaster.Ins.PlaySound("左右滑动奇奇身体俯身笑", -1);
		}
		// Each accepted turn sets a short lock of 0.9 or 0.875 seconds. A long drag therefore
		// registers roughly one turn per lock period, not one per drag event.
		if (eventData.pointerDrag.gameObject.name == "qiqi" && waitTime <= 0)
		{
			isRecord = true;
			// Pointer positions more than 80 pixels right of screen centre count as turnLeft and
			// decrement clickTime. Positions more than 80 pixels left of centre count as turnRight
			// and increment it. The 160-pixel middle band does nothing. Example: on a 1920-wide
			// screen the right zone starts past x = 1040.
			if (eventData.position.x > Screen.width / 2 + 80)
			{
				// A turn in the same direction continues the count, none starts a new sequence,
				// and the opposite direction restarts at -1. While state is rotate, no branch
				// matches, so the turn animates without counting.
				if (state == HZ_Direction.left)
				{
					clickTime--;
				}
				else if (state == HZ_Direction.none)
				{
					isRecord = true;
					recordTime = 5;
					clickTime--;
					state = HZ_Direction.left;
				}
				else if (state == HZ_Direction.right)
				{
					recordTime = 5;
					clickTime = -1;
					state = HZ_Direction.left;
				}
				waitTime = 0.9f;
				qiqi.SetTrigger("turnLeft");
				SoundMaster.Ins.StopSound("DZ04_25奇奇转圈", true);
				SoundMaster.Ins.PlaySound("DZ04_25奇奇转圈", -1);
			}
			else if (eventData.position.x < Screen.width / 2 - 80)
			{

				if (state == HZ_Direction.right)
				{
					clickTime++;
				}
				else if (state == HZ_Direction.none)
				{
					isRecord = true;
					recordTime = 5;
					clickTime++;
					state = HZ_Direction.right;
				}
				else if (state == HZ_Direction.left)
				{
					recordTime = 5;
					clickTime = 1;
					state = HZ_Direction.right;
				}
				waitTime = 0.875f;
				qiqi.SetTrigger("turnRight");

				SoundMaster.Ins.StopSound("DZ04_25奇奇转圈", true);
				SoundMaster.Ins.PlaySound("DZ04_25奇奇转圈", -1);
			}
			Debug.Log("--------------");
			// Four turns in one direction, for example clickTime reaching -4, arm the spin. state
			// becomes rotate and counting stops, and Update plays the spin when the current lock
			// ends.
			if (Mathf.Abs(clickTime) == 4)
			{
				recordTime = 5;
				state = HZ_Direction.rotate;
				isRecord = false;
				clickTime = 0;
			}
		}
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
	}
}
