/*
 * Plays named effects on request from "effect_sync" notifications on GNotify.Player. Every entry
 * whose name equals the notification's data is activated and has its particle system restarted.
 * Unlike PropAnimSync, all matching entries play, and each effect object needs a ParticleSystem.
 */
using UnityEngine;

public class PropEffectSync : MonoBehaviour 
{
    public EffectToPlay[] effects;

    void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so the handler is present for this
        // component's lifetime.
        GNotify.Player.Watch("effect_sync", onEffectSync, false);
    }

    void OnDestroy()
    {
        GNotify.Player.Unwatch("effect_sync", onEffectSync);
    }

    void onEffectSync(DraveTia.Event.Notifier.Args args)
    {
        foreach (EffectToPlay effect in effects)
        {
            if(args.data.Equals(effect.name))
            {
                GameObject obj = effect.effect;
                if (!obj.activeInHierarchy)
                {
                    obj.SetActive(true);
                }

                ParticleSystem ps = obj.GetComponent<ParticleSystem>();
                if (ps.isPlaying)
                {
                    ps.Stop();
                }
                ps.Play();
            }
        }
    }
}
