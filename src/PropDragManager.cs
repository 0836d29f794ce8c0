using UnityEngine;
using DG.Tweening;

public class PropDragManager : MonoBehaviour
{
    public Camera raycastCamera;
    public LayerMask propLayerMask;
    public GameObject[] props;
    public float dragSpd;

    private Collider col;
    private int propIndex = -1;

	// Use this for initialization
	void Start () {
        col = GetComponent<Collider>();
        foreach (GameObject prop in props)
        {
            prop.GetComponent<PropDragCollision>().OnCollideWithEdge += OnPropHitEdge;
        }
	}

    void OnPropHitEdge(GameObject obj)
    {
        int index = props.Length;
        while (index-- > 0)
        {
            if (props[index] == obj) break;
        }

        if(index == propIndex)
        {
            props[propIndex].GetComponent<PropSwimBack>().enabled = true;
            propIndex = -1;
        }
    }
}
