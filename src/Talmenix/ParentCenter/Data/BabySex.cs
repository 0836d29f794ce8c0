namespace Talmenix.ParentCenter.Data
{
    /// <summary>
    /// 宝宝性别
    /// </summary>
    public enum BabySex
    {
        Boy,
        Girl
    }
}
