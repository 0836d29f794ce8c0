/*
 * Lets the parent set the baby's nickname in place: clicking the shown name swaps in an input
 * field and confirm button, every change is checked for Chinese-only text of at most eight
 * characters, and ending the edit returns to the label after a short delay. A valid entry becomes
 * doubled-character candidates in a pronunciation submenu, and picking one stores it in
 * ParentCenterData.BabyName and refreshes the label. The isNameIllegal and isClickConfirm flags
 * are shared by the input, end-edit and confirm handlers; they decide whether the input is cleared
 * and keep the submenu from opening twice for one edit.
 */
using Talmenix.ParentCenter.Core;
using Talmenix.ParentCenter.Core.Widget;
using Talmenix.ParentCenter.Data;
using Talmenix.ParentCenter.Events;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talmenix.ParentCenter.UI
{
    public class PCBabyInfoFull : PCBabyInfo
    {
        public Text NameText;
        public Text NameTip;
        public InputField NameInput;
        public Button NameConfirm;
        private PCSubMenuDataManager<NameData> NameSubMenu;

        public string OriginTip = "输入宝宝的小名，奇奇就可以呼唤他哦";
        public string InputTip = "输入宝贝专属小名，叠音更亲切哦（如：奇奇）";
        public string CharIllegalTip = "请输入中文汉字";
        public string CharOutOfRangeTip = "您输入的字符超过8个字";

        private Color originTextColor;
        private bool isNameIllegal;
        private float waitEndInputDuration;
        /// <summary>
        /// Set when the submenu is opened for the current edit, so another OnNameConfirm call
        /// before it is reset returns early.
        /// </summary>
        private bool isClickConfirm;

        public override void Init()
        {
            base.Init();
            NameInput.onEndEdit.AddListener(OnNameEndEdit);
            NameInput.onValueChanged.AddListener(OnInputFieldChange);
            NameConfirm.onClick.AddListener(OnNameConfirm);
            EventTriggerListener.GetListener(NameText).onPointerClick += OnNameTextClick;
            NameTip.text = OriginTip;
            originTextColor = NameTip.color;
            waitEndInputDuration = NameConfirm.colors.fadeDuration;
            InitNameList();
            SetNameText();
        }

        void OnNameTextClick(UnityEngine.EventSystems.PointerEventData data)
        {
            NameText.gameObject.SetActive(false);
            NameInput.gameObject.SetActive(true);
            NameConfirm.gameObject.SetActive(true);
            NameInput.ActivateInputField();
            NameTip.text = InputTip;
            // onValueChanged does not fire if nothing is typed, so an empty field is marked
            // illegal here; ending the edit then clears the field instead of confirming.
            if (string.IsNullOrEmpty(NameInput.text)) isNameIllegal = true;
        }

        void OnNameEndEdit(string text)
        {
            StartCoroutine(WaitForHideInput());
        }

        private IEnumerator WaitForHideInput()
        {
            // Waits the confirm button's fade duration plus 0.01 s before hiding it, so a confirm
            // click that ended the edit still reaches OnNameConfirm first; the call below then
            // returns early on isClickConfirm.
            yield return new WaitForSeconds(waitEndInputDuration + 0.01f);
            NameText.gameObject.SetActive(true);
            NameInput.gameObject.SetActive(false);
            NameConfirm.gameObject.SetActive(false);
            if (isNameIllegal)
            {
                NameInput.text = string.Empty;
                isNameIllegal = false;
            }
            else
            {
                // Leaving a valid field opens the submenu even without pressing the button;
                // clearing the flag afterwards lets the next edit open it again.
                OnNameConfirm();
                isClickConfirm = false;
            }
        }

        void OnInputFieldChange(string text)
        {
            bool charLimit = Regex.IsMatch(text, "^[\u4e00-\u9fa5]+$");
            bool numberLimit = text.Length <= 8;
            // The checks run in the order empty, non-Chinese, too long, and the first failing rule
            // sets the tip. Nine Chinese characters pass the regex but fail the length check and
            // show CharOutOfRangeTip. Mixed Latin and Chinese text shows CharIllegalTip at any
            // length. An empty field keeps the previous tip text.
            if (string.IsNullOrEmpty(text))
            {
                NameConfirm.interactable = false;
                isNameIllegal = true;
            }
            else
            if (!charLimit)
            {
                NameConfirm.interactable = false;
                NameTip.text = CharIllegalTip;
                NameTip.color = Color.red;
                isNameIllegal = true;
            }
            else if (!numberLimit)
            {
                NameConfirm.interactable = false;
                NameTip.text = CharOutOfRangeTip;
                NameTip.color = Color.red;
                isNameIllegal = true;
            }
            else
            {
                NameTip.color = originTextColor;
                NameConfirm.interactable = true;
                isNameIllegal = false;
                NameTip.text = string.Empty;
            }
        }

        void InitNameList()
        {
            if (NameSubMenu == null)
                NameSubMenu = new PCSubMenuDataManager<NameData>("选择小名读音", "请选择读音，数字代表音调",
                    OnConfirmNameSubMenu, OnAudioIconClick);
        }

        struct NameData
        {
            public string Name;
            public string Pinyin;

            public NameData(char name)
            {
                string kittyName = name.ToString();
                Name = kittyName + kittyName;
                Pinyin = "Pinyin";
            }
        }

        void OnConfirmNameSubMenu(NameData name)
        {
            isClickConfirm = false;
            Debug.Log("你选中的名字是：" + name.Name);
            ParentCenterData.BabyName = name.Name;
            SetNameText();
        }

        void OnAudioIconClick(NameData data)
        {
            Debug.Log("你点击了" + data.Name + "的音频播放,播放昵称音频");
        }

        void OnNameConfirm()
        {
            if (isClickConfirm) return;
            isClickConfirm = true;
            // Each input character yields one doubled candidate. A repeated character gives an
            // entry that Contains already finds, so it is skipped; a three-character input with
            // one repeat lists two choices.
            char[] charArray = NameInput.text.ToCharArray();
            NameSubMenu.Clear();
            for (int i = 0; i < charArray.Length; i++)
            {
                var name = new NameData(charArray[i]);
                if (!NameSubMenu.Contains(name))
                {
                    NameSubMenu.Add(name, "这里是" + name.Name + "的拼音");
                }
            }
            NameSubMenu.Show(PCModuleBase.ShowOption.AutoActive, SubMenuType.List);
        }

        void SetNameText()
        {
            if (!string.IsNullOrEmpty(ParentCenterData.BabyName))
            {
                NameText.text = ParentCenterData.BabyName;
                NameTip.text = ParentCenterData.BabyName + "，欢迎来到乐乐星球！";
            }
        }
    }
}
