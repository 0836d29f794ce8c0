/*
 * A radio button shown by tint: both select methods set the button image to SelectColor at once,
 * and ReleaseButton raises OnButtonExit and then sets UnSelectColor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCRadioColorButton : PCRadioButton {
        public Color UnSelectColor;
        public Color SelectColor;

        public override void SelectButton() {
            image.color = SelectColor;
        }

        public override void SelectButtonImmediately() {
            image.color = SelectColor;
        }

        public override void ReleaseButton() {
            base.ReleaseButton();
            image.color = UnSelectColor;
        }
    }
}
