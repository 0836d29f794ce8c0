/*
 * Confirms a download against the traffic limit. Show stores the download callback and reports
 * usage after the download, its size plus bytes already used, next to the limit. Continuing runs
 * the callback and then hides, closing hides without running it, and clicking the text opens the
 * traffic settings panel.
 */
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Events;
using Talmenix.ParentCenter.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talmenix.ParentCenter.UI
{
    public class PCDownloadCheckDialog : PCModulePanel
    {
        public Button CloseButton;
        public Button CloseDownloadButton;
        public Button ContinueDownloadButton;
        public Text ContinueDownloadText;
        UnityAction downloadAction;
        public void Show(long downloadByteSize, UnityAction downloadAction)
        {
            Show(ShowOption.AutoActive);
            this.downloadAction = downloadAction;
            // A 50 MB download with 120 MB already used reports 170 MB, formatted by
            // DataTrafficToString.
            string total = ParentCenterData.DataTrafficToString(downloadByteSize + ParentCenterData.CurrentUsedByte);
            string max = ParentCenterData.DataTrafficToString(ParentCenterData.MaxDataTraffic);
            ContinueDownloadText.text = "下载完成后，您本月累积使用流量<color=red>" + total + "</color>，当前设置的流量提醒上限为：<color=blue>" + max + "</color>";
        }

        public override void Init()
        {
            base.Init();
            CloseButton.onClick.AddListener(OnCloseDialog);
            CloseDownloadButton.onClick.AddListener(OnCloseDialog);
            ContinueDownloadButton.onClick.AddListener(OnContinueDownload);
            EventTriggerListener.GetListener(ContinueDownloadText).onPointerClick += OnOpenDataTrafficCheck;
        }

        void OnCloseDialog()
        {
            Hide();
        }

        void OnContinueDownload()
        {
            if (downloadAction != null) downloadAction();
            Hide();
        }

        void OnOpenDataTrafficCheck(UnityEngine.EventSystems.PointerEventData data)
        {
            // Opens the traffic panel by name through ShowWithoutCheck and hides this dialog; the
            // stored callback is not run.
            ParentCenter.Instance.ShowWithoutCheck(ShowOption.AutoActive, "PCDataTraffic");
            Hide();
        }
    }
}
