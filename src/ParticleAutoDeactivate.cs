using UnityEngine;

//粒子播放完后自动隐藏物体(禁用本脚本时粒子物体一直显示)
public class ParticleAutoDeactivate : MonoBehaviour
{
    ParticleSystem particle;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (!particle.isPlaying)
        {
            gameObject.SetActive(false);
        }
    }
}
