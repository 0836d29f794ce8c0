using UnityEngine;
using UnityEngine.UI;

namespace Talmenix.ParentCenter.Events{
	public class PorMenuManage : MonoBehaviour {
		public Button ExitButton;

		// Use this for initialization
		void Awake () {
			// The exit button goes back to the menu through PorManage.
			ExitButton.onClick.AddListener (OnExitButtonClick);
		}
		private void OnExitButtonClick(){
			PorManage.Instance.ShowMenu ();


		}
		// Update is called once per frame
		void Update () {
		
		}
	}
}
