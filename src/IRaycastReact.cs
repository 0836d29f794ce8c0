using UnityEngine;

//鼠标在物体上移动时由RaycastManager通知
public interface IRaycastReact
{
    void OnMouseMove(Vector3 mousePosition);
}
