namespace Talmenix.Olympic
{
    /// <summary>
    /// 标记: 绑定在奇奇身上的背景互动脚本
    /// </summary>
    public interface IBgInteractive
    {
    }
}
