using UnityEngine;

//种子杯列表(左右按钮翻动)
public class ClickLeftRightButton : MonoBehaviour
{
    public GameObject[] CupObjs;
    //被拖出列表的种子杯, 没有时为null
    [HideInInspector]
    public GameObject moveOutObj;
}
