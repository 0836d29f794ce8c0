/*
 * Plays a named effect. PlayEffect finds the first entry of effectsToPlay whose name matches,
 * activates its object if needed, and restarts its ParticleSystem if one is attached.
 */
using UnityEngine;
using DG.Tweening;

public class PropAnimSync : MonoBehaviour {
    public EffectToPlay[] effectsToPlay;

    public void PlayEffect(string name)

    {
        foreach (EffectToPlay effect in effectsToPlay)
        {
            if(effect.name == name){
                if (!effect.effect.activeInHierarchy)
                {
                    effect.effect.SetActive(true);
                }

                // play effect if has particlesystem
                ParticleSystem ps = effect.effect.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    // Stopping a running system first makes Play start it from the beginning
                    // instead of leaving it running.
                    if (ps.isPlaying)
                    {
                        ps.Stop();
                    }
                    Debug.Log("playing " + effect.name);
                    ps.Play();
                }

                break;
            }
        }
    }
}
