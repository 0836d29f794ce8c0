using UnityEngine;

//花园: 管理土里的花
public class FlowerControl : MonoBehaviour
{
    public static FlowerControl Ins;
    //各种花的花苗(按FlowerKind顺序)
    public GameObject[] huaMiaos;
    //三叶草消失后重新长出(不播放出现动画)
    [HideInInspector]
    public bool isCloverAgain;
    //土壤状态 0:空闲(地鼠可以跳出) 1:花正在播放动画
    [HideInInspector]
    public int soilState;
    FlowerBase nowFlower;

    void Awake()
    {
        Ins = this;
        nowFlower = GetComponentInChildren<FlowerBase>();
    }

    void Start()
    {
        Sprinkler.Ins.Watering += OnWatering;
    }

    //浇水时花播放动画2
    void OnWatering()
    {
        nowFlower.SprinklerFlower();
    }

    public void FlowerPlayAnima1()
    {
        soilState = 1;
    }

    public void OnCompleteAnima()
    {
        soilState = 0;
        FlowerUIControl.Ins.uiMove.Move(false);
    }

    //花第一次出现的动画结束, 提示选种子
    public void OnCompleteStartAnima()
    {
        isCloverAgain = false;
        FlowerUIControl.Ins.seedTips.Shake();
    }

    //长出新的花苗
    public void PlayHuaMiao(FlowerKind kind)
    {
        GameObject obj = Instantiate(huaMiaos[(int)kind]) as GameObject;
        obj.transform.SetParent(transform);
        obj.transform.localPosition = nowFlower.transform.localPosition;
        Destroy(nowFlower.gameObject);
        nowFlower = obj.GetComponent<FlowerBase>();
    }
}
