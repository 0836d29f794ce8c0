using DraveTia.Event;

/// <summary>
/// 全局消息通道
/// </summary>
public static class GNotify
{
    /// <summary>
    /// 角色(奇奇)相关的消息
    /// </summary>
    public static readonly Notifier Player = new Notifier();
    /// <summary>
    /// 场景环境相关的消息
    /// </summary>
    public static readonly Notifier Env = new Notifier();
}
