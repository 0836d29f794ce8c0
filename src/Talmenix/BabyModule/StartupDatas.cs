using System;

namespace Talmenix.BabyModule
{
    /// <summary>
    /// StreamingAssets/startup/startup.json
    /// </summary>
    [Serializable]
    public class StartupDatas
    {
        public StartupData[] Data;
    }
}
