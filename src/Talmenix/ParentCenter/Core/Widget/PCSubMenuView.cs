using System.Collections.Generic;
using UnityEngine;

namespace Talmenix.ParentCenter.Core.Widget {
    /// <summary>
    /// 子菜单视图基类：每次展示时按名字列表重建按钮
    /// </summary>
    public abstract class PCSubMenuView : PCRadioButtonGroup {
        public virtual void Show(PCModuleBase.ShowOption option, List<string> list) {
            base.Show(option);
            gameObject.SetActive(true);
            // 删除上次的按钮
            for (int i = 0; i < ButtonList.Length; ++i) {
                Destroy(ButtonList[i].gameObject);
            }
            currentSelect = null;
            ButtonList = new PCRadioButton[list.Count];
            for (int i = 0; i < list.Count; ++i) {
                ButtonList[i] = CreateItem(list[i], i);
                ButtonList[i].OnNumberButtonClick += OnItemSelect;
            }
            if (HaveDefault && DefaultId < ButtonList.Length) {
                currentSelect = ButtonList[DefaultId];
                currentSelect.SelectButtonImmediately();
            }
            HaveDefault = false;
        }

        protected abstract PCRadioButton CreateItem(string name, int id);
    }
}
