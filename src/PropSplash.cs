/*
 * Press-and-hold reaction. On press it sends "recording_setting" with "off", triggers the press
 * animation and sound, and shows the particle with its auto-deactivation paused. On release it
 * clears the pressed flag, lets the particle deactivate itself again and sends "on". Both handlers
 * do nothing while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class PropSplash : MonoBehaviour {
    public GameObject particle;
    public Animator anim;
    public float disableRecordingLockTime = 1f;

    private Coroutine disableCoroutine = null;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown()
    {
        if (Time.timeScale == 0)
            return;

        // Paired with the "on" message in OnMouseUp, so recording is off for as long as the press
        // lasts.
        GNotify.Player.Send("recording_setting", this, "off");

        anim.SetTrigger("on_press");
        anim.SetBool("pressed", true);
        GetComponent<PlaySoundScript>().PlaySelf(AudioPlayMode.InstanceRestart, 0.2f); 

        // Disabling ParticleAutoDeactivate keeps the particle showing for the whole press.
        particle.GetComponent<ParticleAutoDeactivate>().enabled = false;
        particle.SetActive(true);
    }

    IEnumerator DisableRecordingCoroutine()
    {
        yield return new WaitForSeconds(disableRecordingLockTime);
        disableCoroutine = null;
    }

    void OnMouseUp()
    {
        if (Time.timeScale == 0)
            return;

        anim.SetBool("pressed", false);

        particle.GetComponent<ParticleAutoDeactivate>().enabled = true;

        GNotify.Player.Send("recording_setting", this, "on");
    }
}
