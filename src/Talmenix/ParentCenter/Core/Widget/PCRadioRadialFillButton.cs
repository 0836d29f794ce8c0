/*
 * A radio button whose image must be a PCRadialFillImage: a click plays the radial fill, an
 * immediate select sets it full, and release empties it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCRadioRadialFillButton : PCRadioButton {
        public override void SelectButton() {
            PCRadialFillImage image = base.image as PCRadialFillImage;
            // A repeated click does not restart a fill that is already running.
            if (!image.IsTweening) {
                image.DoRadialFill();
            }
        }

        public override void SelectButtonImmediately() {
            PCRadialFillImage image = base.image as PCRadialFillImage;
            image.SetFull();
        }

        public override void ReleaseButton() {
            base.ReleaseButton();
            PCRadialFillImage image = base.image as PCRadialFillImage;
            image.SetEmpty();
        }
    }
}
