/*
 * Offers the same handler names as the prop effect and sound receivers, with empty bodies, so
 * calls to them reach an object and do nothing.
 */
using UnityEngine;

public class PropAnimEventFake : MonoBehaviour
{
    public void PlayEffect(string name)

    {
    }
    public void SendAnimSyncEvent(string name)
    {
    }
    public void SendEffectSyncEvent(string name)
    {
    }
    public void PlaySound(string key)
    {
    }
    public void PlayObjectSound(string key)
    {
    }
}
