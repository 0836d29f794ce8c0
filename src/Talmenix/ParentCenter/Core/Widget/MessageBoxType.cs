namespace Talmenix.ParentCenter.Core.Widget {
    /// <summary>
    /// 弹窗类型
    /// </summary>
    public enum MessageBoxType {
        // 一个按钮
        Dialog,
        // 两个按钮
        Option,
        // 等待
        Waiting
    }
}
