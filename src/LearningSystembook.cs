using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//学习系统书: 书页上下滚动(滚动值 0 顶部, 1 底部)
public class LearningSystembook : MonoBehaviour
{
	public static LearningSystembook Instance;
	//学习系统书是否打开
	public static bool learnSystemBook;

	public ScrollRect scrollRect;

	void Awake()
	{
		Instance = this;
	}
	void OnEnable()
	{
		learnSystemBook = true;
	}
	void OnDisable()
	{
		learnSystemBook = false;
	}

	public float ScrollBarValue()
	{
		return 1 - scrollRect.verticalNormalizedPosition;
	}
	public Tweener ToTop()
	{
		return MoveTo(0);
	}
	public Tweener ToBottom()
	{
		return MoveTo(1);
	}
	Tweener MoveTo(float value)
	{
		return DOTween.To((float n) => { scrollRect.verticalNormalizedPosition = 1 - n; }, ScrollBarValue(), value, 0.3f);
	}
}
