using System;

//道具动画同步: 收到triggerName时播放状态stateFullName
[Serializable]
public class AnimationTriggers {
	public string triggerName;
	public string stateFullName;
}
