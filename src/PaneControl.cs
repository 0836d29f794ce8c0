using System;
using UnityEngine;

//换装面板: 记下奇奇当前选中的配饰; 面板上的衣服按钮换上衣服和它的互动背景
public class PaneControl : MonoBehaviour
{
    public string currentAttribute;
    public GameObject deleteButton;
    public string[] dresses;
    [Tooltip("和 dresses 一一对应的互动背景, 父物体的第一个子物体是正在显示的")]
    public GameObject[] dressBackgrounds;

    public void AddAttribute(string attribute)
    {
        currentAttribute = attribute;
    }

    //衣服按钮: 发换装, 面板滑动时挡住交互, 显示删除按钮, 换上衣服的背景 (放到第一个), 然后发切换背景结束
    public void ChangeDress(string dress)
    {
        GNotify.Player.Send("换装", dress);
        GNotify.Player.Send("禁止交互", "0.5");
        deleteButton.SetActive(true);
        var bg = dressBackgrounds[Array.IndexOf(dresses, dress)];
        bg.transform.parent.GetChild(0).gameObject.SetActive(false);
        bg.transform.SetAsFirstSibling();
        bg.SetActive(true);
        GNotify.Player.Send("切换背景结束");
    }
}
