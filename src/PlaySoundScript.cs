using UnityEngine;

//播放物体自身AudioSource上的声音
public class PlaySoundScript : MonoBehaviour
{
    AudioSource aud;

    void Awake()
    {
        aud = GetComponent<AudioSource>();
    }

    //Play 本身从头播放(InstanceRestart)
    public void PlaySelf(AudioPlayMode mode, float volume)
    {
        aud.volume = volume;
        aud.Play();
    }
}
