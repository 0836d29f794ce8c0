/*
 * Shows a modal message box in three forms: a one-button dialog, a two-button choice, or a waiting
 * panel with a spinning loading image. Each public Show opens the panel through the base class.
 * The private Show then turns on the ParentCenter mask, restarts or hides the countdown, fills the
 * texts and switches which buttons and image are visible. A button click runs its stored callback
 * and then Hide, which stops the countdown, removes the mask and stops the spin. A positive time
 * closes the box by itself when the countdown ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCMessageBox : PCModulePanel {
        public Text Title;
        public Text Message;
        public Text TimeTip;

        public Button OkButton;

        public Button CancleButton;
        public Button ConfirmButton;

        public Image LoadingImage;

        /// <summary>
        /// Only the matching Show overload replaces a callback. The others keep their older values,
        /// but their buttons stay hidden.
        /// </summary>
        private UnityAction onOkButtonClick;

        private UnityAction onCancleButtonClick;
        private UnityAction onConfirmButtonClick;

        /// <summary>
        /// True while CountDownTime is running, which tells Show and Hide that a coroutine has to
        /// be stopped.
        /// </summary>
        private bool isCountTime = false;

        public void Awake() {
            OkButton.onClick.AddListener(OnOkButtonClick);
            CancleButton.onClick.AddListener(OnCancleButtonClick);
            ConfirmButton.onClick.AddListener(OnConfirmButtonClick);
        }

        // 展示一个按钮的弹窗
        // 可设置时间
        public void Show(string title, string message, UnityAction onOkButtonClick = null, float time = -1f) {
            base.Show(PCModuleBase.ShowOption.AutoActiveAndInit);
            // A time of zero or less, such as the default -1, shows no countdown, and the box
            // stays open until a button or Hide closes it.
            Show(MessageBoxType.Dialog, title, message, time);
            this.onOkButtonClick = onOkButtonClick;
        }

        // 展示两个按钮的弹窗
        // 可设置时间
        public void Show(string title, string message, UnityAction onCancleButtonClick, UnityAction onConfirmButtonClick, float time = -1f) {
            base.Show(PCModuleBase.ShowOption.AutoActiveAndInit);
            Show(MessageBoxType.Option, title, message, time);
            this.onCancleButtonClick = onCancleButtonClick;
            this.onConfirmButtonClick = onConfirmButtonClick;
        }

        // 展示等待界面
        // 可设置时间
        public void Show(string title, float time = -1f) {
            base.Show(PCModuleBase.ShowOption.AutoActiveAndInit);
            // No callbacks and no buttons are set up, so a waiting box closes only through Hide or
            // its countdown.
            Show(MessageBoxType.Waiting, title, string.Empty, time);
        }

        public override void Hide() {
            // StopAllCoroutines stops every coroutine on this component, not only the countdown.
            if (isCountTime) {
                StopAllCoroutines();
            }
            isCountTime = false;
            PCModuleSingleton<ParentCenter>.Instance.HideMask();
            // Ends the endless rotation tween that was started for the waiting box.
            LoadingImage.transform.DOKill();
            base.Hide();
        }

        /// <summary>
        /// The callback runs while the box is still shown, and Hide follows it. The cancel and
        /// confirm handlers below work the same way.
        /// </summary>
        private void OnOkButtonClick() {
            if (onOkButtonClick != null) {
                onOkButtonClick();
            }
            Hide();
        }

        private void OnCancleButtonClick() {
            if (onCancleButtonClick != null) {
                onCancleButtonClick();
            }
            Hide();
        }

        private void OnConfirmButtonClick() {
            if (onConfirmButtonClick != null) {
                onConfirmButtonClick();
            }
            Hide();
        }

        // 倒计时功能
        private IEnumerator CountDownTime(float time) {
            // Counts down in whole seconds and shows the integer part on each tick. For time 2.5
            // it shows 2, 1 and 0 over three one-second waits, then hides the timer and the box.
            TimeTip.transform.parent.gameObject.SetActive(true);
            isCountTime = true;
            while (time > 0) {
                TimeTip.text = ((int)time).ToString();
                yield return new WaitForSeconds(1);
                --time;
            }
            TimeTip.transform.parent.gameObject.SetActive(false);
            Hide();
        }

        //立即展示
        private void Show(MessageBoxType type, string title, string message, float time) {
            PCModuleSingleton<ParentCenter>.Instance.ShowMask();
            // 停掉上一个弹窗的倒计时
            if (isCountTime) {
                StopAllCoroutines();
                isCountTime = false;
            }
            if (time > 0) {
                StartCoroutine(CountDownTime(time));
            } else {
                TimeTip.transform.parent.gameObject.SetActive(false);
            }
            Title.text = title;
            Message.text = message;
            // Dialog shows only OK, Option shows Cancel and Confirm, and Waiting shows only the
            // loading image.
            OkButton.gameObject.SetActive(type == MessageBoxType.Dialog);
            CancleButton.gameObject.SetActive(type == MessageBoxType.Option);
            ConfirmButton.gameObject.SetActive(type == MessageBoxType.Option);
            LoadingImage.gameObject.SetActive(type == MessageBoxType.Waiting);
            if (type == MessageBoxType.Waiting) {
                // Turns the image to -360 on z once per second, linearly and with endless
                // restarts, until Hide kills the tween.
                LoadingImage.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
            }
        }


        // 延迟展示
        private IEnumerator LateShow(MessageBoxType type, string title, string message, float time, float waitTime) {
            PCModuleSingleton<ParentCenter>.Instance.ShowMask();
            yield return new WaitForSeconds(waitTime);
            if (time > 0) {
                StartCoroutine(CountDownTime(time));
            } else {
                TimeTip.transform.parent.gameObject.SetActive(false);
            }
            Title.text = title;
            Message.text = message;
            OkButton.gameObject.SetActive(type == MessageBoxType.Dialog);
            CancleButton.gameObject.SetActive(type == MessageBoxType.Option);
            ConfirmButton.gameObject.SetActive(type == MessageBoxType.Option);
        }
    }
}
