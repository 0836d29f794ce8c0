using DraveTia.Event;
using DG.Tweening;
using UnityEngine;

//Describes animating the opaqueness (transparency?) of an object. 
//Each object has one or more materials.
public class SpecialStateTransparentAlpha : CharSpecialStateBase {
	public string Name {get {return stateName;}}
	
    public Material[] materials; 
	public AnimationCurve curve;
	public string propName = "_Alpha"; //name in shader shading in material//http://answers.unity3d.com/questions/605426/how-to-change-color-tint-in-transparentdiffuse-tex.html
	public float targetAlpha = 0.5f; //color, between 0 and 1
	public float duration = 1f; //Transparancy change duration
	
	/// <summary>
	/// originAlphas are the Awake values restored on destroy. alphas are the values captured at
	/// Begin, which Stop fades back to.
	/// </summary>
	float[] originAlphas;
	float[] alphas;
	
	/// <summary>
	/// Changes to Material assets outlive this object, so OnDestroy writes these values back.
	/// </summary>
	void Awake() {
		originAlphas = new float[materials.Length];
		alphas = new float[materials.Length];
		for (int i = 0; i < materials.Length; i++) {
			originAlphas[i] = materials[i].GetFloat(propName);
		}
	}
	
	void OnDestroy() {
		for (int i = 0; i < materials.Length; i++) {
			materials[i].SetFloat(propName, originAlphas[i]);
		}
	}

	public override void Begin () {
		for (int i = 0; i < materials.Length; i++) {
			// Captured at every Begin, so Stop returns to the alpha current then, which may be
			// mid-tween.
			alphas[i] = materials[i].GetFloat(propName);
			materials[i].DOFloat(targetAlpha, propName, duration).SetEase(curve);
		}
	}
				
	public override void Stop () {
		for (int i = 0; i < materials.Length; i++) {
			materials[i].DOFloat(alphas[i], propName, duration).SetEase(curve);
		}
	}
}
