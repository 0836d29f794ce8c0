using UnityEngine;

//花园的种子界面
public class FlowerUIControl : MonoBehaviour
{
    public static FlowerUIControl Ins;
    public UIMove uiMove;
    public SeedUITips seedTips;

    void Awake()
    {
        Ins = this;
    }
}
