/*
 * Scales three About rects on Awake from the screen aspect ratio: it resets them to 1, then uses
 * 0.5 when the width is not greater than the height, else 1.5.
 */
using UnityEngine;

namespace Talmenix.ParentCenter.UI
{
public class PCAUphoto : MonoBehaviour
{
	public RectTransform About1;
	public RectTransform About2;
	public RectTransform About3;

	// Use this for initialization
	void Awake(){

		ScreenResolutionDefaut();

		// The float cast avoids integer division. For example, 1080 by 1920 gives 0.5625 and picks
		// the 0.5 scale, while 1920 by 1080 gives about 1.78 and picks 1.5.
		float screenresolution=(float)Screen.width/Screen.height;

		Debug.LogError(screenresolution);

		if(screenresolution <= 1){

			ScreenResolutionOne();

		}else{
			
			ScreenResolutionTwo();

		}

	}

	// Update is called once per frame
	void Update ()
	{

	}

	void ScreenResolutionDefaut(){

		this.About1.localScale = new Vector3 (1f, 1f, 1f);
		this.About2.localScale = new Vector3 (1f, 1f, 1f);
		this.About3.localScale = new Vector3 (1f, 1f, 1f);

	}

	void ScreenResolutionOne(){
		
		this.About1.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		this.About2.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		this.About3.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		
	}

	void ScreenResolutionTwo(){
		
		this.About1.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		this.About2.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		this.About3.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		
	}
}
}
