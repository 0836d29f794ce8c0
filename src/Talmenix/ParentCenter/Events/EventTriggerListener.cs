/*
 * Adds a single pointer-click delegate to the standard EventTrigger. GetListener reuses the
 * component already on the behaviour's GameObject or adds one, so callers share one listener per
 * object.
 */
using UnityEngine;

using UnityEngine.EventSystems;

namespace Talmenix.ParentCenter.Events {
	public class EventTriggerListener : EventTrigger {
		static public EventTriggerListener GetListener( MonoBehaviour behavior ) {
			EventTriggerListener listener = behavior.gameObject.GetComponent<EventTriggerListener>();
            
			if( listener == null ) {
				listener = behavior.gameObject.AddComponent<EventTriggerListener>();
			}
            
			return listener;
		}

		public OnEventTrigger onPointerClick;

		public override void OnPointerClick(PointerEventData eventData){
			// Runs the EventTrigger's own click entries before the delegate.
			base.OnPointerClick(eventData);
			if (onPointerClick != null) {
				onPointerClick(eventData);
			}
		}
		public delegate void OnEventTrigger( PointerEventData eventData );


	}
}
