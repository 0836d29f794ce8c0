/*
 * Gives a press effect: pressing over this object sets a uniform Scale, and every release restores
 * a rest scale picked once in Start from BabySystem.IsPortrait.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Talmenix.ParentCenter;

public class ButtonScale : MonoBehaviour,IPointerDownHandler,IPointerUpHandler{
	public float Scale;
	private float originScale;
	void Start(){
		if (BabySystem.IsPortrait) {
			originScale = 1.2f;
		} else {
			originScale = 2;
		}
	}
	public void OnPointerDown(PointerEventData eventData){
		if (eventData.pointerEnter == gameObject) {
			transform.localScale = Vector3.one * Scale;
		}
	}

	public void OnPointerUp(PointerEventData eventData){
		transform.localScale = Vector3.one * originScale;
	}

}
