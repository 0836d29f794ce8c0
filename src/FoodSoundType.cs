/*
 * Plays food voice lines chosen by the food index read from the CharFoodPainter on the same
 * object: a taste reaction, a praise line or the food's name. It also gives the length of the
 * taste reaction.
 */
using System;
using UnityEngine;

public class FoodSoundType : MonoBehaviour {
	public enum FoodType {
		kugua,
		lajiao,
		li,
		luobo,
		nainao,
		ningmeng,
		xigua,
		qiezi,
		qingpingguo,
		nangua,
		xiangjiao,
		xilanhua,
	}
	
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Only indices 0, 1 and 5 have a taste sound; every other index plays nothing.
	/// </summary>
	public void PlayFoodSound () {
		int index = GetComponent<CharFoodPainter>().nowFoodIndex;
		//根据食物索引播放食物口味的音效
		switch (index) {
		case 0://苦瓜
			SoundMaster.Ins.PlayObjectSound("苦");
			break;
		case 1://辣椒
			SoundMaster.Ins.PlayObjectSound("辣");
			break;
		case 5://柠檬
			SoundMaster.Ins.PlayObjectSound("酸");
			break;
		}
	}
	public void PlayTasty () {
		int index = GetComponent<CharFoodPainter>().nowFoodIndex;
		
		//特殊食物播放特殊语音
		switch (index) {
		case 8://苹果
			SoundMaster.Ins.PlayObjectSound("苹果好吃");
			break;
		case 13://包子
			SoundMaster.Ins.PlayObjectSound("包子好吃");
			break;
		case 17://饼干
			SoundMaster.Ins.PlayObjectSound("饼干好吃");
			break;
		default:
			// Int Range excludes 3, so any other food gets tasty0_speech, tasty1_speech or
			// tasty2_speech at random.
			int k = UnityEngine.Random.Range(0, 3);
			string key = "tasty" + k + "_speech";
			SoundMaster.Ins.PlayObjectSound(key);
			
			break;
		}
	}
	
	//根据食物获得时长
	public float GetSoundLenth (int index) {
		// Uses the same keys as PlayFoodSound for indices 0, 1 and 5, returns a fixed 3 seconds
		// for index 6, and returns 0 for every other index.
		float time = 0;
		//根据食物索引播放食物口味的音效
		switch (index) {
		case 0://苦瓜
			time = SoundMaster.Ins.GetObjectSoundLength("苦");
			break;
		case 1://辣椒
			time = SoundMaster.Ins.GetObjectSoundLength("辣");
			break;
		case 5://柠檬
			time = SoundMaster.Ins.GetObjectSoundLength("酸");
			break;
		case 6://西瓜
			time = 3;
			break;
		}
		return time;
	}
	
	//播放食物名字
	public void PlayFoodNameSound(int index) {
		// Indices run from 0 to 17, beyond the twelve FoodType entries; any other index logs an
		// error.
		switch (index) {
		case 0:
			SoundMaster.Ins.PlayObjectSound("苦瓜");
			break;
		case 1:
			SoundMaster.Ins.PlayObjectSound("辣椒");
			break;
		case 2:
			SoundMaster.Ins.PlayObjectSound("梨");
			break;
		case 3:
			SoundMaster.Ins.PlayObjectSound("胡萝卜");
			break;
		case 4:
			SoundMaster.Ins.PlayObjectSound("奶酪");
			break;
		case 5:
			SoundMaster.Ins.PlayObjectSound("柠檬");
			break;
		case 6:
			SoundMaster.Ins.PlayObjectSound("西瓜");
			break;
		case 7:
			SoundMaster.Ins.PlayObjectSound("茄子");
			break;
		case 8:
			SoundMaster.Ins.PlayObjectSound("苹果");
			break;
		case 9:
			SoundMaster.Ins.PlayObjectSound("南瓜");
			break;
		case 10:
			SoundMaster.Ins.PlayObjectSound("香蕉");
			break;
		case 11:
			SoundMaster.Ins.PlayObjectSound("西兰花");
			break;
		case 12:
			SoundMaster.Ins.PlayObjectSound("雪糕");
			break;
		case 13:
			SoundMaster.Ins.PlayObjectSound("包子");
			break;
		case 14:
			SoundMaster.Ins.PlayObjectSound("吐司");
			break;
		case 15:
			SoundMaster.Ins.PlayObjectSound("布丁");
			break;
		case 16:
			SoundMaster.Ins.PlayObjectSound("水饺");
			break;
		case 17:
			SoundMaster.Ins.PlayObjectSound("饼干");
			break;
		default:
			Debug.LogError("食物名字索引错误");
			break;
		}
	}
	
}
