/*
 * Plays idle chatter on the Animator. While the base layer is in "idle", a random 5–8 second timer
 * counts down. Odd expiries toggle randomBool and retrigger "idle", and even expiries play a talk
 * line chosen by randomBool, so the two lines alternate. Outside idle, the timer is rerolled every
 * frame.
 */
using UnityEngine;
using DraveTia;

public class Internactive : MonoBehaviour
{
	public Animator qiqi;
	public AnimatorStateInfo info;
	[Tooltip("待机")]
	public float waitTime;
	[Tooltip("随机安静的时间")]
	public float random;
	[Tooltip("待机次数")]
	public int idleTime;
	public bool randomBool;
    void Start()
    {
		qiqi = GetComponent<Animator>();
		// Random.Range with float bounds gives a value between 5 and 8 seconds.
		random = Random.Range(5f, 8f);
    }

    // Update is called once per frame
    void Update()
    {
		info = qiqi.GetCurrentAnimatorStateInfo(0);
		if (info.IsName("idle"))
		{
			if (random > 0)
			{
				random -= Time.deltaTime;
				if (random <= 0)
				{
					idleTime++;
					if (idleTime % 2 == 0)
					{
						if(!randomBool)
						{
							qiqi.SetTrigger("说话1");
							SoundMaster.Ins.PlayObjectSound("穿哪个好呢？帮我挑一件吧！", -1);
							random = Random.Range(5f, 8f) + 4.80f;
						}
                        else
                        {
							SoundMaster.Ins.PlayObjectSound("帮我换件新衣服吧！", -1);
							qiqi.SetTrigger("说话2");
							random = Random.Range(5f, 8f) + 2.30f;
						}
					}
					else
					{
						randomBool = !randomBool;
						qiqi.SetTrigger("idle");
						random = Random.Range(5f, 8f);
					}       
				}
			}            
		}
		else
		{
			random = Random.Range(5f, 8f);
		}
		// idleTime resets only outside both "待机安静" and "idle", so the odd/even alternation
		// survives moves between those two states.
		if (!info.IsName("待机安静") && !info.IsName("idle"))
		{
			idleTime = 0;
		}
	}
}
