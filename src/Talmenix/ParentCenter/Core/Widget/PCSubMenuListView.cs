/*
 * A scrolling list view for the sub menu. It creates one row per name inside the ScrollRect
 * content and forwards clicks on each row's SubButton as that row's index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Talmenix.ParentCenter.Core.Widget;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCSubMenuListView : PCSubMenuView {
        public ScrollRect Contain;
        public UnityAction<int> OnSubButtonClick;

        public override void Init() {
            base.Init();
        }

        public override void Show(PCModuleBase.ShowOption option, List<string> list) {
            base.Show(option, list);
            Vector2 sizeDelta = Contain.content.sizeDelta;
            // Content height is 126 per row, so 5 rows give 630. The width is left unchanged.
            sizeDelta.y = list.Count * 126;
            Contain.content.sizeDelta = sizeDelta;
        }

        protected override PCRadioButton CreateItem(string name, int id) {
            GameObject obj;
            // Portrait and landscape load different prefabs from Resources.
            if (!BabySystem.IsPortrait) {
                obj = Instantiate(Resources.Load("ParentCenter/SubMenu/Item/ListItem")) as GameObject;
            } else {
                obj = Instantiate(Resources.Load("ParentCenterPortrait/SubMenu/Item/ListItem")) as GameObject;
            }
            obj.transform.SetParent(Contain.content.transform);
            PCListItemButton button = obj.GetComponent<PCListItemButton>();
            button.ButtonText.text = name;
            button.Number = id;
            // The row prefab must have a child named SubButton with a PCNumberButton. Its Number
            // matches the row, so a click on row 3's sub button raises OnSubButtonClick(3).
            PCNumberButton subButton = obj.transform.Find("SubButton").GetComponent<PCNumberButton>();
            subButton.Number = id;
            subButton.OnNumberButtonClick = OnListItemSubButtonClick;
            return button;
        }

        private void OnListItemSubButtonClick(int id) {
            if (OnSubButtonClick != null) {
                OnSubButtonClick(id);
            }
        }
    }
}
