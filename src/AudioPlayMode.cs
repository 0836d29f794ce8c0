//PlaySoundScript播放方式: InstanceRestart 正在播放时从头重新播放
public enum AudioPlayMode
{
    InstanceRestart
}
