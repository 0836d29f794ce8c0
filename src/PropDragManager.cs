/*
 * Lets the player drag one prop at a time. On press, a raycast against propLayerMask picks a prop
 * from props and disables its PropSwimBack. While the button is held, the prop's velocity is aimed
 * at the point where the pointer ray meets this object's collider. On release, or when
 * PropDragCollision reports an edge hit for the dragged prop, swim-back is re-enabled and
 * propIndex resets to -1.
 */
using UnityEngine;
using DG.Tweening;

public class PropDragManager : MonoBehaviour
{
    public Camera raycastCamera;
    public LayerMask propLayerMask;
    public GameObject[] props;
    public float dragSpd;

    private Collider col;
    /// <summary>
    /// Index into props of the prop being dragged, or -1 when none is.
    /// </summary>
    private int propIndex = -1;

	// Use this for initialization
	void Start () {
        col = GetComponent<Collider>();
        foreach (GameObject prop in props)
        {
            // Every prop needs PropDragCollision, PropSwimBack and Rigidbody components.
            prop.GetComponent<PropDragCollision>().OnCollideWithEdge += OnPropHitEdge;
        }
	}

    //按住一个道具拖动: 速度把它拉向手指下水面上的点, 松手后它自己游回去
    void Update()
    {
        Ray ray = raycastCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, Mathf.Infinity, propLayerMask))
        {
            // A hit on an object that is on the mask but not in props gives -1, so nothing is
            // dragged.
            propIndex = System.Array.IndexOf(props, hit.collider.gameObject);
            if (propIndex >= 0)
            {
                props[propIndex].GetComponent<PropSwimBack>().enabled = false;
            }
        }
        else if (propIndex >= 0 && !Input.GetMouseButton(0))
        {
            props[propIndex].GetComponent<PropSwimBack>().enabled = true;
            propIndex = -1;
        }
        else if (propIndex >= 0 && col.Raycast(ray, out hit, Mathf.Infinity))
        {
            // Velocity is proportional to the remaining offset, so the prop slows as it nears the
            // point; an offset of 2 units with dragSpd 3 gives 6 units per second.
            props[propIndex].GetComponent<Rigidbody>().velocity = (hit.point - props[propIndex].transform.position) * dragSpd;
        }
    }

    void OnPropHitEdge(GameObject obj)
    {
        int index = props.Length;
        while (index-- > 0)
        {
            if (props[index] == obj) break;
        }

        // Only an edge hit by the prop being dragged ends the drag.
        if(index == propIndex)
        {
            props[propIndex].GetComponent<PropSwimBack>().enabled = true;
            propIndex = -1;
        }
    }
}
