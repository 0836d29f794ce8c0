/*
 * A singleton that reports events through BabySystem.Event. It uses PlayerPrefs keys so that the
 * first launch, each first use of a PlayInteractive key and the second QiQi click are sent only
 * while their key is absent.
 */
using UnityEngine;
using Talmenix.Olympic;

public class LeagueTotal : Singleton<LeagueTotal>
{
    public int id;
	protected override void Awake()
	{
		base.Awake();
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	void Start()
	{
		if (!PlayerPrefs.HasKey("firstenter"))
		{
			PlayerPrefs.SetString("firstenter","enter");
			BabySystem.Event("qq028","qq028");
		}
	}

	public void PlayInteractive(string value)
	{
		if (!PlayerPrefs.HasKey(value))
		{
			PlayerPrefs.SetString(value,value);
			BabySystem.Event(value,value);
		}
	}
   
	public void PlayWithObject(string key)
	{
		BabySystem.Event(key,key);
	}
    public void ClickQiQi()
    {
        id++;
        // id counts calls since this object started, and the event fires only on exactly the
        // second call.
        if (!PlayerPrefs.HasKey("Dress_Click") && id == 2)
        {
            PlayerPrefs.SetString("Dress_Click", "click");
            BabySystem.Event("qq034", "qq034");
        }
    }

}
