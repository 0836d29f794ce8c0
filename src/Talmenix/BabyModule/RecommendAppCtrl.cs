namespace Talmenix.BabyModule
{
    public class RecommendAppCtrl
    {
        /// <summary>
        /// 推荐应用要求家长验证(用过一次后清除)
        /// </summary>
        public static bool RecommandAppKidsVerfity;
    }
}
