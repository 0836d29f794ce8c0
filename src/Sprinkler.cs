using System;
using UnityEngine;
using DG.Tweening;

//洒水壶: 移到花上方浇水, 浇完回到原位
public class Sprinkler : MonoBehaviour
{
    public static Sprinkler Ins;
    //开始浇水
    public event Action Watering;
    //浇水结束回到原位
    public event Action OnComplete;

    public Transform target;
    public ParticleSystem water;
    Vector3 startPosi;

    void Awake()
    {
        Ins = this;
        startPosi = transform.position;
    }

    public void MoveSprikler(bool isMoveIn)
    {
        transform.DOKill();
        CancelInvoke("MoveBack");
        if (isMoveIn)
        {
            transform.DOMove(target.position, 1f).OnComplete(StartWater);
        }
        else
        {
            water.Stop();
            transform.DOMove(startPosi, 1f).OnComplete(() =>
            {
                if (OnComplete != null)
                    OnComplete();
            });
        }
    }

    void StartWater()
    {
        water.Play();
        if (Watering != null)
            Watering();
        Invoke("MoveBack", 3f);
    }

    void MoveBack()
    {
        MoveSprikler(false);
    }
}
