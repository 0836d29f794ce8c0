namespace Talmenix.ParentCenter.Events
{
    /// <summary>
    /// 页面按钮的类型
    /// </summary>
    public enum PageType
    {
        /// <summary>
        /// 弹出窗口
        /// </summary>
        MessageBox,
        /// <summary>
        /// 新的页面
        /// </summary>
        NewPage
    }
}
