using UnityEngine;
using DG.Tweening;

//界面移出(true)/移回原位(false)
public class UIMove : MonoBehaviour
{
    public Vector3 moveOffset;
    Vector3 startPosi;

    void Awake()
    {
        startPosi = transform.localPosition;
    }

    public void Move(bool isMoveOut)
    {
        transform.DOKill();
        transform.DOLocalMove(isMoveOut ? startPosi + moveOffset : startPosi, 0.5f);
    }
}
