using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理: 场景音效(可同时播放多个) 和 角色自己的语音(同一时间只说一句)
/// key 即 Resources 下音频的路径, 找不到时用一段空白音频代替
/// </summary>
public class SoundMaster : MonoBehaviour
{
    private static SoundMaster ins;
    public static SoundMaster Ins
    {
        get { return ins; }
    }
    //角色语音的声源
    [HideInInspector]
    public AudioSource objectAudio;
    //已加载的音频
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    void Awake()
    {
        ins = this;
        objectAudio = gameObject.AddComponent<AudioSource>();
    }
    /// <summary>
    /// 播放场景音效(可同时播放多个), loop 大于 0 时循环播放, 0 和 -1 播放一次
    /// </summary>
    public void PlaySound(string key, int loop = 0)
    {
        AudioSource source = null;
        foreach (var item in GetComponents<AudioSource>())
        {
            if (item != objectAudio && !item.isPlaying)
            {
                source = item;
                break;
            }
        }
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        PlaySoundTo(key, source, loop);
    }
    /// <summary>
    /// 播放角色语音, 打断正在说的话
    /// </summary>
    public void PlayObjectSound(string key, int loop = 0)
    {
        PlaySoundTo(key, objectAudio, loop);
    }
    /// <summary>
    /// 在指定的声源上播放
    /// </summary>
    public void PlaySoundTo(string key, AudioSource source, int loop = 0)
    {
        source.clip = GetClip(key);
        source.loop = loop > 0;
        source.Play();
    }
    /// <summary>
    /// 声音的时长(秒)
    /// </summary>
    public float GetObjectSoundLength(string key)
    {
        return GetClip(key).length;
    }
    /// <summary>
    /// 按 key 停止声音, scene 为 true 时停止场景音效, 否则停止角色语音
    /// </summary>
    public void StopSound(string key, bool scene)
    {
        if (!scene)
        {
            if (objectAudio.clip == GetClip(key))
            {
                objectAudio.Stop();
            }
            return;
        }
        foreach (var source in GetComponents<AudioSource>())
        {
            if (source != objectAudio && source.clip == GetClip(key))
            {
                source.Stop();
            }
        }
    }
    /// <summary>
    /// 停止所有场景音效
    /// </summary>
    public void StopSceneSound()
    {
        foreach (var source in GetComponents<AudioSource>())
        {
            if (source != objectAudio)
            {
                source.Stop();
            }
        }
    }

    AudioClip GetClip(string key)
    {
        if (!clips.ContainsKey(key))
        {
            AudioClip clip = Resources.Load<AudioClip>(key);
            clips[key] = clip != null ? clip : AudioClip.Create(key, 44100, 1, 44100, false);
        }
        return clips[key];
    }
}
