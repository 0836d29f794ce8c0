using UnityEngine;
using UnityEngine.EventSystems;
using Talmenix.ParentCenter.Events;

namespace Talmenix.ParentCenter.Events{
	public class PorPageManager : MonoBehaviour ,IPointerClickHandler{
		/// <summary>
		/// Any click on this area hides the menu through PorManage.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData){
			PorManage.Instance.HideMenu ();
		}
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
	}
}
