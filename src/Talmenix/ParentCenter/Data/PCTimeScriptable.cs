using System;
using Talmenix.ParentCenter.Core;

namespace Talmenix.ParentCenter.Data
{
    /// <summary>
    /// 某年龄对应的时间配置<///summary>
    [Serializable]
    public class PCTimeScriptable
    {
        public int Age;
        public PCTime Time;
    }
}
