using DraveTia.Event;
using UnityEngine;

//喂食: 按选中的蜡笔给食物和吃东西的粒子上色, 记下当前食物索引(与蜡笔索引一致)
public class CharFoodPainter : MonoBehaviour {
	public Material foodMaterial;
	public EatingParticleSetColor eatingParticle;
	[HideInInspector]
	public int nowFoodIndex;

	void Awake() {
		GNotify.Env.Watch("feed_crayon_color_change", OnColorChange);
	}
	void OnDestroy() {
		GNotify.Env.Unwatch("feed_crayon_color_change", OnColorChange);
	}

	void OnColorChange(Notifier.Args args) {
		CrayonSelectionData data = args.data as CrayonSelectionData;
		//3D蜡笔只发送颜色
		Color color = data != null ? data.color : (Color)args.data;
		if (data != null) {
			nowFoodIndex = data.index;
		}
		foodMaterial.color = color;
		eatingParticle.SetColor(color);
		eatingParticle.SetColor1(color);
	}
}
