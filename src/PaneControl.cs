using UnityEngine;

//换装面板: 记下奇奇当前选中的配饰
public class PaneControl : MonoBehaviour
{
    public string currentAttribute;

    public void AddAttribute(string attribute)
    {
        currentAttribute = attribute;
    }
}
