namespace Talmenix.ParentCenter.Core.Widget {
    /// <summary>
    /// 子菜单列表的一项
    /// </summary>
    public class PCListItemButton : PCRadioColorButton {
    }
}
