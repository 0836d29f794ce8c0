/*
 * A Unity button that reports its Number through OnNumberButtonClick, either on a click or when
 * code calls InvokeNumberButtonEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCNumberButton : Button {
        public int Number;
        public UnityAction<int> OnNumberButtonClick;

        public virtual void InvokeNumberButtonEvent() {
            if (OnNumberButtonClick != null) {
                OnNumberButtonClick(Number);
            }
        }

        protected override void Start() {
            base.Start();
            // The listener is added in Start, so clicks that happen before Start do not reach the
            // callback.
            onClick.AddListener(OnClickEvent);
        }

        protected virtual void OnClickEvent() {
            if (OnNumberButtonClick != null) {
                OnNumberButtonClick(Number);
            }
        }
    }
}
