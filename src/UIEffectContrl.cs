using UnityEngine;
using DG.Tweening;

//界面提示效果: 奇奇空闲互动时晃动一下
public class UIEffectContrl : MonoBehaviour {
	public void Shake() {
		transform.DOKill(true);
		transform.DOShakeRotation(1, new Vector3(0, 0, 20));
	}
}
