/*
 * Bobs an object up and down on a sine wave around its starting Y and drifts it toward a random X
 * offset that changes every few seconds. ChangeDirection picks a target within ±xMovingRange of
 * the starting X. It then reschedules itself with Invoke after a random delay within
 * changeXDurationRange. Update applies both motions each frame.
 */
using UnityEngine;

public class PropFloatingCloud : MonoBehaviour
{
    public float amplitude = 0.2f;
    public float floatingSpd = 2f;
    public float xMovingSpd = 0.5f;
    public float xMovingRange = 0.2f;
    public Vector2 changeXDurationRange = new Vector2(3, 5);

    private float initX;
    private float targetX;
    private float initY;
    private float time;

    void Start()
    {
        initX = transform.position.x;
        initY = transform.position.y;
        // A random starting phase, so several clouds do not bob in step.
        time = Random.Range(0, 65.535f);
        ChangeDirection();
    }

    void OnDestroy()
    {
        // Cancels the pending self-scheduled call.
        CancelInvoke("ChangeDirection");
    }

    void Update()
    {
        float floatingOffset = Mathf.Sin(time * floatingSpd) * amplitude;
        transform.position = new Vector3(transform.position.x, initY + floatingOffset, transform.position.z);
        
        time += Time.deltaTime;
        
        // Lerp by xMovingSpd * deltaTime covers a fraction of the remaining gap each frame; 0.5 *
        // 0.02 is 1 percent, so the cloud eases toward the target.
        transform.position = Vector3.Lerp(transform.position, new Vector3(initX + targetX, transform.position.y, transform.position.z),
            xMovingSpd * Time.deltaTime);
    }

    void ChangeDirection()
    {
        targetX = Random.Range(-xMovingRange, xMovingRange);
        this.Invoke("ChangeDirection", Random.Range(changeXDurationRange.x, changeXDurationRange.y));
    }
}
