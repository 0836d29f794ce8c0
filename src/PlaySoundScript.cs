using UnityEngine;

//播放物体自身AudioSource上的声音
public class PlaySoundScript : MonoBehaviour
{
    AudioSource aud;

    void Awake()
    {
        aud = GetComponent<AudioSource>();
    }

    public void PlaySelf(AudioPlayMode mode, float volume)
    {
        if (mode == AudioPlayMode.InstanceRestart)
        {
            aud.Stop();
        }
        aud.volume = volume;
        aud.Play();
    }
}
