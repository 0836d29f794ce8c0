using System;

//花的数据
[Serializable]
public class FlowerData
{
    public FlowerKind flowerKind;

    //花的中文名(拼音效名用)
    public static string GetName(FlowerKind kind)
    {
        switch (kind)
        {
            case FlowerKind.Cactus:
                return "仙人掌";
            case FlowerKind.Clover:
                return "三叶草";
            default:
                return "玉米";
        }
    }
}

//花的种类
public enum FlowerKind
{
    Cactus,
    Clover,
    Corn
}
