using System;
using UnityEngine;

//花园里的奇奇
public class QiQiFlowerControl : MonoBehaviour
{
    public static QiQiFlowerControl Ins;
    //奇奇和花是否可以互动(地鼠跳出时不可以)
    [HideInInspector]
    public bool isCanInteract = true;

    void Awake()
    {
        Ins = this;
    }

    //停止奇奇和花互动时说的话(这些话是当作场景音效播放的)
    public void StopQiQiSound(bool isImmediately)
    {
        foreach (FlowerKind kind in Enum.GetValues(typeof(FlowerKind)))
        {
            string name = FlowerData.GetName(kind);
            SoundMaster.Ins.StopSound(name + "与奇奇互动反馈1奇奇", true);
            SoundMaster.Ins.StopSound(name + "与奇奇互动反馈2奇奇", true);
        }
    }
}
