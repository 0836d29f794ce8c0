/*
 * Raises OnCollideWithEdge with this object when it collides with an object whose tag differs from
 * its own. Collisions between objects with the same tag are ignored.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class PropDragCollision : MonoBehaviour
{
    
    public event Action<GameObject> OnCollideWithEdge = null;

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == this.gameObject.tag)
        {
            return;
        }

        if (OnCollideWithEdge != null)
        {
            OnCollideWithEdge(this.gameObject);
        }
    }
}
