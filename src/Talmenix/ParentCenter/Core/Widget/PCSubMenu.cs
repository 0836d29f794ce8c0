using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Talmenix.ParentCenter.Core.Widget {
    /// <summary>
    /// 子菜单：标题、提示、列表或平铺视图、确定按钮
    /// </summary>
    public class PCSubMenu : PCModulePanel {
        public Text Title;
        public Text Tip;
        public Button ConfirmButton;

        public PCSubMenuListView ListView;
        public PCSubMenuTileView TileView;

        public UnityAction OnConfirmClick;

        public override void Init() {
            base.Init();
            ListView.Init();
            TileView.Init();
            ConfirmButton.onClick.AddListener(OnConfirmButtonClick);
        }

        // 展示平铺视图
        public void ShowTileView(ShowOption option, string title, List<string> list, UnityAction<int> onSelect) {
            ShowView(option, title, string.Empty, TileView, ListView, list, onSelect);
        }

        // 展示列表视图
        public void ShowListView(ShowOption option, string title, string tip, List<string> list, UnityAction<int> onSelect) {
            ShowView(option, title, tip, ListView, TileView, list, onSelect);
        }

        private void ShowView(ShowOption option, string title, string tip, PCSubMenuView view, PCSubMenuView other, List<string> list, UnityAction<int> onSelect) {
            Show(option);
            Title.text = title;
            Tip.text = tip;
            other.gameObject.SetActive(false);
            view.OnSelect = onSelect;
            view.Show(option, list);
        }

        private void OnConfirmButtonClick() {
            if (OnConfirmClick != null) {
                OnConfirmClick();
            }
            Hide();
        }
    }
}
