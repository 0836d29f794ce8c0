using System;

namespace Talmenix.ParentCenter.Data
{
    /// <summary>
    /// 年龄及其描述<///summary>
    [Serializable]
    public class BabyAgeDescription
    {
        public int Age;
        public string Description;
    }
}
