namespace Talmenix.Olympic
{
    /// <summary>
    /// 按名字播放/关闭物体上的特效(特效索引见 EffectChart)
    /// </summary>
    public class EffectPlay : EffectChart
    {
        public void Play(string name)
        {
            PlayObjectEffect(name);
        }
        public void Stop(string name)
        {
            StopEffects(name);
        }
    }
}
