using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

	//按场景序号加载场景
	public void LoadSceneIndex(int index) {
		SceneManager.LoadScene(index);
	}
}
