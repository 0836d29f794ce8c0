/*
 * An image that animates a selection: DoRadialFill fills TargetImage radially to full, then fades
 * CenterText to FullColor, then runs the callback. SetEmpty and SetFull jump straight to either
 * end state and kill any running tweens first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCRadialFillImage : Image {
        public Image TargetImage;
        public Text CenterText;

        public Color OriginColor;
        public Color FullColor;

        public float DoFillDuration = 0.4f;
        public float DoColorDuration = 0.6f;

        public bool IsTweening { get; private set; }

        protected override void Start() {
            base.Start();
            if (CenterText != null) {
                CenterText.color = OriginColor;
            }
            if (TargetImage != null) {
                TargetImage.type = Image.Type.Filled;
                TargetImage.fillMethod = Image.FillMethod.Radial360;
                // For Radial360, origin 2 is the top, so the fill starts from the top.
                TargetImage.fillOrigin = 2;
            }
        }

        public void SetEmpty() {
            Kill();
            CenterText.color = OriginColor;
            TargetImage.fillAmount = 0;
        }

        public void SetFull() {
            Kill();
            CenterText.color = FullColor;
            TargetImage.fillAmount = 1;
        }

        public void DoRadialFill(TweenCallback callBack = null) {
            IsTweening = true;
            // SetUpdate(true) makes both tweens ignore Time.timeScale. With the default 0.4 and
            // 0.6 durations, the callback comes about one second after the call.
            TargetImage.DOFillAmount(1, DoFillDuration).SetEase(Ease.Linear).OnComplete(() => {
                CenterText.DOColor(FullColor, DoColorDuration).OnComplete(() => {
                    IsTweening = false;
                    if (callBack != null) {
                        callBack();
                    }
                }).SetUpdate(true);
            }).SetUpdate(true);
        }
        
        private void Kill() {
            // IsTweening stays true until the color tween finishes, so it also covers the color
            // phase.
            if (IsTweening) {
                TargetImage.DOKill();
                CenterText.DOKill();
            }
            IsTweening = false;
        }
    }
}
