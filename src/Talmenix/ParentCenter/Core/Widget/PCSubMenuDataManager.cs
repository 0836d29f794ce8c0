/*
 * Holds the options of a sub menu as two index-aligned lists, the data items and their display
 * descriptions, and exposes them as an IList<T>. Show hands the descriptions to the ParentCenter
 * SubMenu list or tile view, sets the default index when the given value is found, and registers
 * OnSelect and OnConfirmClick. The view reports the picked index to OnSelect. On confirm, the
 * stored index is mapped back to DataList and passed to OnConfirm. Sub-button clicks in the list
 * view come back as indexes and are mapped to data the same way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Talmenix.ParentCenter.Core.Widget {
    public class PCSubMenuDataManager<T> : IList<T> {
        /// <summary>
        /// Every method that adds or removes an item changes both lists at the same index, so
        /// NameList[i] describes DataList[i].
        /// </summary>
        private List<T> DataList;
        private List<string> NameList;

        public string Title;
        public string Tip;

        public UnityAction<T> OnConfirm;
        public UnityAction<T> OnListItemSubButtonClick;

        /// <summary>
        /// The index the view last reported, where -1 means nothing has been picked. It is not
        /// cleared when the menu is shown again.
        /// </summary>
        private int selectId = -1;

        public PCSubMenuDataManager(string title, string tip) {
            DataList = new List<T>();
            NameList = new List<string>();
            Title = title;
            Tip = tip;
        }

        public PCSubMenuDataManager(string title) : this(title, string.Empty) {
        }

        public PCSubMenuDataManager(string title, string tip, UnityAction<T> onConfirm) : this(title, tip) {
            OnConfirm = onConfirm;
        }

        public PCSubMenuDataManager(string title, string tip, UnityAction<T> onConfirm, UnityAction<T> onListItemSubButtonClick) : this(title, tip, onConfirm) {
            OnListItemSubButtonClick = onListItemSubButtonClick;
            // This assignment replaces the handler on the singleton's list view, so the manager
            // built last with a sub-button callback is the one that receives sub-button clicks.
            PCModuleSingleton<ParentCenter>.Instance.SubMenu.ListView.OnSubButtonClick = OnSubButtonClick;
        }

        public PCSubMenuDataManager(string title, UnityAction<T> onConfirm) : this(title, string.Empty, onConfirm) {
        }

        #region Public Method
        /// <summary>
        /// The non-generic enumerator walks DataList in the same way as GetEnumerator below.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() {
            var ie = DataList.GetEnumerator();
            while (ie.MoveNext()) {
                yield return ie.Current;
            }
        }

        public int Count {
            get {
                return DataList.Count;
            }
        }

        public bool IsReadOnly {
            get {
                return false;
            }
        }

        public T this[int index] {
            get {
                return DataList[index];
            }
            set {
                // The setter replaces only the data item; the description at that index is kept.
                DataList[index] = value;
            }
        }


        #endregion

        /// <summary>
        /// 根据Index获取描述信息。
        /// 若越界，则返回null。
        /// </summary>
        /// <param name="index">索引.</param>
        public string GetDescription(int index) {
            // An index of Count or more returns null instead of throwing.
            if (index >= NameList.Count) {
                return null;
            }
            return NameList[index];
        }

        /// <summary>
        /// 根据Data获取描述信息。
        /// 若不存在该Data，则返回null。
        /// </summary>
        /// <param name="data">Data.</param>
        public string GetDescriptionFromData(T data) {
            // With duplicate items the first match decides: adding X twice with descriptions a and
            // b makes this return a.
            if (!DataList.Contains(data)) {
                return null;
            }
            int index = DataList.IndexOf(data);
            return NameList[index];
        }

        /// <summary>
        /// 增加一个Data
        /// </summary>
        /// <param name="data">Data.</param>
        public void Add(T data) {
            // Duplicate items are accepted here, unlike in Insert.
            Add(data, string.Empty);
        }

        /// <summary>
        /// 增加一个Data及描述
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="description">Description.</param>
        public void Add(T data, string description) {
            DataList.Add(data);
            NameList.Add(description);
        }

        public void Clear() {
            DataList.Clear();
            NameList.Clear();
        }

        public bool Contains(T data) {
            return DataList.Contains(data);
        }

        public bool ContainsDescription(string description) {
            return NameList.Contains(description);
        }

        public int IndexOf(T data) {
            if (!DataList.Contains(data)) {
                return -1;
            }
            return DataList.IndexOf(data);
        }

        public int IndexOfDescription(string description) {
            if (!NameList.Contains(description)) {
                return -1;
            }
            return NameList.IndexOf(description);
        }

        public void Insert(int index, T data) {
            // Data already in the list makes Insert do nothing, and an inserted item gets an empty
            // description.
            if (DataList.Contains(data)) {
                return;
            }
            DataList.Insert(index, data);
            NameList.Insert(index, string.Empty);
        }

        public void RemoveAt(int index) {
            // An index of Count or more is ignored rather than thrown.
            if (index >= DataList.Count) {
                return;
            }
            DataList.RemoveAt(index);
            NameList.RemoveAt(index);
        }

        public bool Remove(T data) {
            if (!DataList.Contains(data)) {
                return false;
            }
            // Removes the first match from both lists. For items [A, B, A], removing A leaves [B,
            // A] together with their descriptions.
            int index = DataList.IndexOf(data);
            DataList.RemoveAt(index);
            NameList.RemoveAt(index);
            return true;
        }

        public void CopyTo(T[] array, int arrayIndex) {
            DataList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Show the sub menu.
        /// 
        /// Before showing, you must set the datas correctly.
        /// </summary>
        /// <param name="option">立即展示或动画展示.</param>
        /// <param name="subMenuType">子菜单类型.</param>
        /// <param name="defaultValue">默认值.</param>
        public void Show(PCModuleBase.ShowOption option, SubMenuType subMenuType, T defaultValue) {
            // A type with no case here shows nothing.
            switch (subMenuType) {
                case SubMenuType.List:
                    ShowListView(option, defaultValue);
                    break;
                case SubMenuType.Tile:
                    ShowTileView(option, defaultValue);
                    break;
            }
        }

        /// <summary>
        /// Show the sub menu with default value is the first data.
        /// </summary>
        /// <param name="option">Option.</param>
        /// <param name="subMenuType">Sub menu type.</param>
        public void Show(PCModuleBase.ShowOption option, SubMenuType subMenuType) {
            // This overload changes neither HaveDefault nor DefaultId on the view.
            switch (subMenuType) {
                case SubMenuType.List:
                    ShowListView(option);
                    break;
                case SubMenuType.Tile:
                    ShowTileView(option);
                    break;
            }
        }

        public IEnumerator<T> GetEnumerator() {
            foreach (T data in DataList) {
                yield return data;
            }
        }

        private void ShowTileView(PCModuleBase.ShowOption option) {
            PCModuleSingleton<ParentCenter>.Instance.SubMenu.ShowTileView(option, Title, NameList, OnSelect);
            // OnConfirmClick is assigned after the view is shown and overwrites the handler of any
            // previous manager.
            PCModuleSingleton<ParentCenter>.Instance.SubMenu.OnConfirmClick = OnConfirmClick;
        }

        private void ShowTileView(PCModuleBase.ShowOption option, T defaultValue) {
            // For items [A, B, C] and default B, the tile view gets DefaultId 1. A value not in
            // the list leaves the view's HaveDefault and DefaultId as they were.
            if (DataList.Contains(defaultValue)) {
                int index = DataList.IndexOf(defaultValue);
                PCModuleSingleton<ParentCenter>.Instance.SubMenu.TileView.HaveDefault = true;
                PCModuleSingleton<ParentCenter>.Instance.SubMenu.TileView.DefaultId = index;
            }
            ShowTileView(option);
        }

        private void ShowListView(PCModuleBase.ShowOption option) {
            PCModuleSingleton<ParentCenter>.Instance.SubMenu.ShowListView(option, Title, Tip, NameList, OnSelect);
            PCModuleSingleton<ParentCenter>.Instance.SubMenu.OnConfirmClick = OnConfirmClick;
        }

        private void ShowListView(PCModuleBase.ShowOption option, T defaultValue) {
            if (DataList.Contains(defaultValue)) {
                int index = DataList.IndexOf(defaultValue);
                PCModuleSingleton<ParentCenter>.Instance.SubMenu.ListView.HaveDefault = true;
                PCModuleSingleton<ParentCenter>.Instance.SubMenu.ListView.DefaultId = index;
            }
            ShowListView(option);
        }

        private void OnSelect(int id) {
            selectId = id;
        }

        private void OnSubButtonClick(int id) {
            if (OnListItemSubButtonClick != null) {
                // The id is the row number that the list view gave the sub button, used directly
                // as a DataList index.
                OnListItemSubButtonClick(DataList[id]);
            }
        }

        private void OnConfirmClick() {
            // Confirming before any pick does nothing. Otherwise the item at the reported index
            // goes to OnConfirm.
            if (OnConfirm != null && selectId != -1) {
                OnConfirm(DataList[selectId]);
            }
        }
    }
}
