/*
 * Adds selection behaviour to a numbered button. A click or InvokeNumberButtonEvent first reports
 * the number, then selects the button unless LockCursor is set: animated for a click, immediate
 * for the invoke path. ReleaseButton raises OnButtonExit before subclasses reset their look.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

namespace Talmenix.ParentCenter.Core.Widget {
    public abstract class PCRadioButton : PCNumberButton {
        public Text ButtonText;
        public bool LockCursor;
        public UnityAction OnButtonExit;

        public abstract void SelectButton();
        public abstract void SelectButtonImmediately();

        protected override void OnClickEvent() {
            base.OnClickEvent();
            if (!LockCursor) {
                SelectButton();
            }
        }

        public override void InvokeNumberButtonEvent() {
            base.InvokeNumberButtonEvent();
            if (!LockCursor) {
                SelectButtonImmediately();
            }
        }

        public virtual void ReleaseButton() {
            if (OnButtonExit != null) {
                OnButtonExit();
            }
        }
    }
}
