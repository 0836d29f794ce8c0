/*
 * Starts the feedback activity from a button and, 0.2 s later, shows a thank-you message box.
 */
using Talmenix.Framework.Extension;
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Events;
using Talmenix.ParentCenter.Data;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Talmenix.ParentCenter.UI
{
    public class PCFeedBack : PCModulePanel
    {
        public Button InputButton;

        public override void Init()
        {
            base.Init();
            InputButton.onClick.AddListener(OnFeedBackStart);
        }

        protected override void Show(ShowOption option)
        {
            base.Show(option);
        }

        private void OnFeedBackStart()
        {
            UmengFeedbackPlugin.StartFeedbackActivity(string.Empty);
            // The delayed box runs as a coroutine on this component, so if its GameObject is
            // deactivated before 0.2 s pass, the box is not shown.
            StartCoroutine(ShowMessageBox());
        }

        IEnumerator ShowMessageBox()
        {
            yield return new WaitForSeconds(0.2f);
            ParentCenter.Instance.MessageBox.Show("温馨提示", "感谢您的反馈！\n您的每一分建议都是我们做好产品的动力！", null, -1f);
        }
    }
}
