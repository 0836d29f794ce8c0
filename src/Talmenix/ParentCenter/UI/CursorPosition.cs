/*
 * Exposes the last awakened instance statically and returns this object's screen position as seen
 * by UICamera.
 */
using UnityEngine;

namespace Talmenix.ParentCenter.UI
{
public class CursorPosition : MonoBehaviour {
	public Camera UICamera;
	public static CursorPosition _instance;

	void Awake(){
		_instance = this;
	}

	public Vector3  GetCursorPosition(){
		return UICamera.WorldToScreenPoint (this.gameObject.transform.position);
	}
}
}
