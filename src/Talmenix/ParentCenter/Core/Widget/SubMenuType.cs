namespace Talmenix.ParentCenter.Core.Widget {
    /// <summary>
    /// 子菜单类型
    /// </summary>
    public enum SubMenuType {
        // 列表
        List,
        // 平铺
        Tile
    }
}
