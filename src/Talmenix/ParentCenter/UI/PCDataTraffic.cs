/*
 * Shows and edits the daily download traffic limit. A two-button radio group turns checking off or
 * on and shows its settings panel. Clicking the tip image opens a tile submenu of limits from 150
 * MB to 1 GB. Show fills in a 20 MB default when no positive limit is stored, then writes the
 * limit and the usage so far into rich-text labels. Choosing a limit stores it in
 * ParentCenterData.MaxDataTraffic and warns in a message box when it is already below the bytes
 * used.
 */
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Core.Widget;
using Talmenix.ParentCenter.Events;
using Talmenix.ParentCenter.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talmenix.ParentCenter.UI
{
    public class PCDataTraffic : PCModulePanel
    {
        public PCRadioButtonGroup SettingButtonGroup;
        public string ProductName;
        public Image TrafficTip;
        public Text CloseTrafficCheckTip;
        public Text TrafficTipText;
        public Text CurrentUseTrafficTipText;
        public GameObject TrafficCheckPanel;

        PCSubMenuDataManager<long> TrafficSubMenu;

        public override void Init()
        {
            base.Init();
            InitSettingButton();
            InitTrafficSubMenu();
        }

        protected override void Show(ShowOption option)
        {
            base.Show(option);
            ShowDefaultSetting();
            float traffic = ParentCenterData.MaxDataTraffic;
            if (traffic <= 0) ParentCenterData.MaxDataTraffic = MB2Byte(20); //没有记录的时候，默认20MB
            SetTrafficText(ParentCenterData.MaxDataTraffic);
            SetTipText();
        }

        void InitSettingButton()
        {
            SettingButtonGroup.Init();
            SettingButtonGroup.OnSelect += OnChangeSetting;
        }

        void InitTrafficSubMenu()
        {
            if (TrafficSubMenu == null)
            {
                // Built once; the click listener is added inside the same null check, so repeated
                // Init calls do not stack handlers.
                TrafficSubMenu = new PCSubMenuDataManager<long>("设置每日流量上限", OnConfirmTraffic);
                TrafficSubMenu.Add(MB2Byte(150), "150MB");
                TrafficSubMenu.Add(MB2Byte(200), "200MB");
                TrafficSubMenu.Add(MB2Byte(300), "300MB");
                TrafficSubMenu.Add(MB2Byte(400), "400MB");
                TrafficSubMenu.Add(MB2Byte(500), "500MB");
                TrafficSubMenu.Add(MB2Byte(600), "600MB");
                TrafficSubMenu.Add(MB2Byte(700), "700MB");
                TrafficSubMenu.Add(MB2Byte(800), "800MB");
                TrafficSubMenu.Add(MB2Byte(900), "900MB");
                TrafficSubMenu.Add(GB2Byte(1), "1GB");
                EventTriggerListener.GetListener(TrafficTip).onPointerClick += OnOpenTrafficMenu;
            }
        }

        void ShowDefaultSetting()
        {
            // Radio index 0 means checking is off and 1 means on, matching OnChangeSetting.
            if (ParentCenterData.OpenTrafficCheck)
            {
                SettingButtonGroup.SetDefault(1);
                TrafficCheckPanel.SetActive(true);
            }
            else
            {
                SettingButtonGroup.SetDefault(0);
                TrafficCheckPanel.SetActive(false);
            }
        }

        void SetTipText()
        {
            CloseTrafficCheckTip.text = "（使用" + this.ProductName + "产品将不会产生任何流量）";
            CurrentUseTrafficTipText.text = "       您当前已累计使用流量： <color=red>"
                + ParentCenterData.CurrentUsetDataTraffic + "</color>";
        }

        /// <summary>
        /// Formats the limit passed in rather than the stored one, so OnConfirmTraffic can refresh
        /// the text with the chosen value.
        /// </summary>
        void SetTrafficText(long traffic)
        {
            TrafficTipText.text = "      每日您在" + this.ProductName + "内下载产生的流量达到 <color=blue><size=59>"
                + ParentCenterData.DataTrafficToString(traffic) + "</size></color> 时，会重新进行父母操作确认，以保护您的流量。";
        }

        void OnOpenTrafficMenu(UnityEngine.EventSystems.PointerEventData pointData)
        {
            TrafficSubMenu.Show(ShowOption.AutoActive, SubMenuType.Tile, ParentCenterData.MaxDataTraffic);
        }

        void OnConfirmTraffic(long traffic)
        {
            ParentCenterData.MaxDataTraffic = traffic;
            // The new limit is kept even when below current usage; choosing 150 MB (157286400
            // bytes) after 200 MB used only adds the warning.
            if (traffic < ParentCenterData.CurrentUsedByte)
            {
                ParentCenter.Instance.MessageBox.Show("低于本月累积流量", "本月在" + this.ProductName +
                    "内使用的流量已经高于您的预警设置；之后您下载内容时，会再次弹出验证框，以保证您的流量安全", null, -1f);
            }
            SetTrafficText(traffic);
        }

        void OnChangeSetting(int index)
        {
            if (index == 0)
            {
                ParentCenterData.OpenTrafficCheck = false;
                TrafficCheckPanel.SetActive(false);
            }
            else
            {
                ParentCenterData.OpenTrafficCheck = true;
                TrafficCheckPanel.SetActive(true);
            }
        }

        private long MB2Byte(int MB)
        {
            // Binary megabytes: 20 gives 20 × 1024 × 1024 = 20971520 bytes, the value Show stores
            // as the default.
            return MB * 1024 * 1024;
        }

        private long GB2Byte(int GB)
        {
            // 1 gives 1073741824 bytes, the largest submenu entry.
            return GB * 1024 * 1024 * 1024;
        }
    }
}
