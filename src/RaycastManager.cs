/*
 * Unless ignoreMouseMoveRaycast is set, each frame casts a ray from cam through the mouse
 * position. If the first object hit has an IRaycastReact component, its OnMouseMove receives the
 * mouse position.
 */
using UnityEngine;

public class RaycastManager : MonoBehaviour 
{
    public Camera cam;
    public bool ignoreMouseMoveRaycast = false;
    [HideInInspector]
    public int layerMask;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () {
        if (!ignoreMouseMoveRaycast)
        {
            IRaycastReact react = GetRaycastReact();
            if (react != null)
            {
                react.OnMouseMove(Input.mousePosition);
            }
        }
	}

    IRaycastReact GetRaycastReact()
    {
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform != null)
            {
                // Looks only on the hit transform's own GameObject, not its parents; the result is
                // null when that object has no IRaycastReact.
                return hit.transform.GetComponent<IRaycastReact>();
            }
        }
        return null;
    }
}
