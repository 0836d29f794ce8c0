using System;
using UnityEngine;

//身体部位的一种互动反应: 触摸方式和参数条件都满足时触发triggerName
[Serializable]
public class CharInteractData {
	public GameObject bodyPart;
	public CharInteractMode mode;
	public CharInteractParam[] parameters;
	public string triggerName;
}

//触摸方式: 划动 或 点击
public enum CharInteractMode {
	Swipe,
	Point
}
