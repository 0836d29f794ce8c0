/*
 * Baby info panel: Init builds the sex and age pick menus from ParentCenterScriptable and wires
 * the switch buttons, and Show refreshes the age and sex labels from ParentCenterData. Confirming
 * a menu choice writes it back to ParentCenterData and updates the label. Confirming an age also
 * recomputes the suggested play interval and stores it as the rest interval.
 */
using System;
using UnityEngine;
using Talmenix.ParentCenter.Core;
using UnityEngine.UI;
using Talmenix.ParentCenter.Core.Widget;
using Talmenix.ParentCenter.Events;
using Talmenix.ParentCenter.Data;

namespace Talmenix.ParentCenter.UI
{
    public class PCBabyInfo : PCModulePanel
    {
        public Text RestTip;
        public Button RestTipButton;
        public Button AgeSwitch;
        public Button SexSwitch;
        public Text AgeText;
        public Text SexText;
        // 年龄子菜单管理
        private PCSubMenuDataManager<int> AgeSubMenu;
        private PCSubMenuDataManager<BabySex> SexSubMenu;

        public override void Init()
        {
            base.Init();
			Debug.LogError ("Init 初始化宝宝信息");
            // Each list builder is guarded by a null check, so running Init again neither rebuilds
            // a menu nor adds a second switch listener.
            InitSexList();
            InitAgeList();	
			RestTipButton.onClick.AddListener (OnRestTipClick);

        }
        override protected void Show(ShowOption option)
        {
            base.Show(option);
			Debug.LogError ("show 展示宝宝信息");
            // 设置年龄文本和性别文本
            SetDefaultAgeText(ParentCenterData.BabyAge);
            SetDefaultSexText(ParentCenterData.BabySex);
            // Passes false, so merely opening the panel shows the suggestion without overwriting
            // ParentCenterData.RestInterval.
            SetDefaultTip(false);
        }
        void OnOpenAgeSubMenu(){
            AgeSubMenu.Show(ShowOption.AutoActive,SubMenuType.Tile,ParentCenterData.BabyAge);
        }
        void OnOpenSexSubMenu(){
            SexSubMenu.Show(ShowOption.AutoActive, SubMenuType.Tile, ParentCenterData.BabySex);
        }
		void OnRestTipClick(){
			// 休息间隔设置界面
			PCModuleSingleton<ParentCenter>.Instance.OpenRestSetting ();
		}
        void OnConfirmAgeSubMenu(int age){
            ParentCenterData.BabyAge = age;
            SetDefaultAgeText(age);
            // Passes true: only an age the user confirms makes the suggested interval the stored
            // rest interval.
            SetDefaultTip(true);
        }
        void OnConfirmSexSubMenu(BabySex sex){
            ParentCenterData.BabySex = sex;
            SetDefaultSexText(sex);
        }

        void InitAgeList(){
            if(AgeSubMenu == null){
                AgeSubMenu = new PCSubMenuDataManager<int>("宝宝年龄",OnConfirmAgeSubMenu);
                // Entries are added in configuration order, each age value paired with its
                // description.
                for (int i = 0; i < ParentCenterScriptable.Instance.Age.Count; i++)
                {
                    int age = ParentCenterScriptable.Instance.Age[i].Age;
                    //得到宝宝配置表里面的数据age
                    string description = ParentCenterScriptable.Instance.Age[i].Description;
                    //把数据和描述保存到AgeSubMenu中
                    AgeSubMenu.Add(ParentCenterScriptable.Instance.Age[i].Age, description);
                }
                AgeSwitch.onClick.AddListener(OnOpenAgeSubMenu);
            }
        }
        void InitSexList(){
            if(SexSubMenu == null){
                SexSubMenu = new PCSubMenuDataManager<BabySex>("宝宝性别",OnConfirmSexSubMenu);
                SexSubMenu.Add(BabySex.Boy, ParentCenterScriptable.Instance.BoyDescription);
                SexSubMenu.Add(BabySex.Girl, ParentCenterScriptable.Instance.GirlDescription);
                SexSwitch.onClick.AddListener(OnOpenSexSubMenu);
            }
        }
        /// <summary>
        /// 设置年龄段文字
        /// </summary>
        void SetDefaultAgeText(int age){
            // An age with no configured entry leaves the label unchanged.
            if(AgeSubMenu.Contains(age)){
                Debug.LogError("setDefaultAgeText AgeSubMenu");
                string description = AgeSubMenu.GetDescriptionFromData(age);
                // PadLeft pads to a total width of 10, so a 3-character description gets 7 leading
                // spaces; longer descriptions are left as they are.
                AgeText.text = "年龄" +description.PadLeft(10,' ');
            }else{
                Debug.LogError("setDefaultAgeText else");
            }
        }


		void SetDefaultSexText(BabySex sex){
			if (SexSubMenu.Contains (sex)) {
				string description = SexSubMenu.GetDescriptionFromData (sex);
				SexText.text = "性别" + description.PadLeft (10, ' ');
			} 

		}
        void SetDefaultTip(bool save){
            // An age of 0 or less hides the tip button; a positive age fills in the suggested
            // interval and shows the button.
            if(ParentCenterData.BabyAge > 0){
                PCTime interval = ParentCenterData.GetSuggessInterval();
                RestTip.text = "建议宝宝单次游戏时间:" + interval.ToString();
                if(save){
                    ParentCenterData.RestInterval = interval;
                }
                RestTipButton.gameObject.SetActive(true);
            }else{
                RestTipButton.gameObject.SetActive(false);
            }
        }
    }
}
