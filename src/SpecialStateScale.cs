/*
 * Special state that tweens a target's scale up with a sound and, after a delay, voices a grow
 * line while toggling the target's animator flags; Stop tweens the scale back.
 */
using DraveTia.Event;
using DG.Tweening;
using UnityEngine;
using System.Collections;

//Describes animating the scale of an object as state. 
public class SpecialStateScale : CharSpecialStateBase {
	public string Name {get {return stateName;}}
	
	public GameObject target;
	public float targetScale;
	public float duration; //Animating time.
	public Vector3 originScale;
	public AnimationCurve curve;
	
	/// <summary>
	/// The scale goal is originScale times targetScale, so (1, 1, 1) with 1.5 gives (1.5, 1.5,
	/// 1.5).
	/// </summary>
	public override void Begin () {
		//增加“变重音效”；
		SoundMaster.Ins.PlaySound("grow_big");
		//缩放动效；
		target.transform.DOScale(targetScale * originScale, duration).SetEase(curve);
		//增加“现在变大了”；
		StartCoroutine(PlaySound(duration));
	}
	
	IEnumerator PlaySound(float delay){
		// Waits for the tween plus two seconds; paint_me_End then stays false for the length of
		// the grow line.
		yield return new WaitForSeconds(delay+2);
		//增“变大了”语音；
		target.GetComponent<Animator>().SetTrigger("changeBig");
		SoundMaster.Ins.PlayObjectSound("变大");
		target.GetComponent<Animator>().SetBool("paint_me_End",false);
		yield return new WaitForSeconds(SoundMaster.Ins.GetObjectSoundLength("变大"));// 0002现在变大了
		target.GetComponent<Animator>().SetBool("paint_me_End",true);
	}
				
	public override void Stop () {
		target.transform.DOScale(originScale, duration).SetEase(curve);
	}
}
