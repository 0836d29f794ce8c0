/*
 * Returns a Rigidbody prop to the position it had at Start. For delaySwimBackTime seconds after
 * being enabled it damps the velocity toward zero. After that it sets a velocity toward the origin
 * that scales with log10(1 + distance). Disabling it, as dragging does, schedules the wave
 * particle to play after particleDelay, and enabling it stops the particle. A coroutine also stops
 * the particle every 0.3 s while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class PropSwimBack : MonoBehaviour
{
    public float moveSpd;
    public float delaySwimBackTime = 5.0f;
    public float drag = 0.1f;
    public ParticleSystem waveParticle;
    public float particleDelay = 0.5f;

    private Vector3 origin;
    private float swimBackTimer = 0.0f;
    private Rigidbody rig;

	// Use this for initialization
	void Start () {
        rig = GetComponent<Rigidbody>();
        origin = transform.position;
        StartCoroutine(CheckParticles());
	}

    void Update()
    {
        if (swimBackTimer < delaySwimBackTime)
        {
            swimBackTimer += Time.deltaTime;
            if (rig.velocity.magnitude > 0.1f)
            {
                // Lerp by drag moves the velocity a fixed fraction toward zero each frame, so drag
                // 0.1 turns a speed of 5 into 4.5; speeds at or below 0.1 are left alone.
                rig.velocity = Vector3.Lerp(rig.velocity, Vector3.zero, drag);
            }
        }
        else
        {
            Vector3 diff = origin - transform.position;
            float dist = diff.magnitude;
            Vector3 dir = diff.normalized;
            if (dist > 0.1f)
            {
                // Log scaling slows the prop near its origin: 9 units away gives a factor of 1,
                // and 0.5 units gives about 0.18. Within 0.1 units no velocity is set.
                float spd = Mathf.Log10(1 + dist);
                rig.velocity = dir * moveSpd * spd;
            }
        }
    }

    void ShowParticles()
    {
        waveParticle.Play();
    }

    void OnEnable()
    {
        // Restarting the timer makes every release wait the full delay before swimming back.
        swimBackTimer = 0.0f;
        waveParticle.Stop();
    }

    void OnDisable()
    {
        this.Invoke("ShowParticles", particleDelay);
    }

    /// <summary>
    /// Coroutines keep running while the component is disabled, stopping only with the GameObject,
    /// hence the enabled check.
    /// </summary>
    IEnumerator CheckParticles()
    {
        while (true)
        {
            if (enabled && waveParticle.isPlaying)
            {
                waveParticle.Stop();
            }
            yield return new WaitForSeconds(0.3f);
        }
    }
}
