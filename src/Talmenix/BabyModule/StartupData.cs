using System;

namespace Talmenix.BabyModule
{
    /// <summary>
    /// startup.json里的一项启动数据
    /// </summary>
    [Serializable]
    public class StartupData
    {
    }
}
