/*
 * Plays the "tap" animator state when the object is clicked, unless Time.timeScale is 0.
 */
using UnityEngine;

public class PropVase : MonoBehaviour {
    void OnMouseDown()
    {
        if (Time.timeScale == 0)
            return;

        Animator anim = GetComponent<Animator>();
        anim.Play("tap");
    }


}
