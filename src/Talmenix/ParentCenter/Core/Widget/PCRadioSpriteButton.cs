/*
 * A radio button shown by sprite: selecting swaps in SelectSprite, and release puts back the
 * sprite the image held before the first select.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCRadioSpriteButton : PCRadioButton {
        public Sprite SelectSprite;
        private Sprite originSprite;

        public override void SelectButton() {
            // The first call records the starting sprite. Later selects keep it, since the image
            // then holds SelectSprite.
            if (originSprite == null) {
                originSprite = image.sprite;
            }
            image.sprite = SelectSprite;
        }

        public override void SelectButtonImmediately() {
            SelectButton();
        }

        public override void ReleaseButton() {
            base.ReleaseButton();
            if (originSprite == null) {
                originSprite = image.sprite;
            }
            image.sprite = originSprite;
        }
    }
}
