/*
 * A singleton that attaches scene behaviour to the character when the background changes. IBing
 * rows map a background component type to a character component type, a music key and a scene ID.
 * On "切换背景结束", AddInteractive enables the background's component and adds the mapped component
 * plus a SceneInternactive with that ID. "换装" and "删除当前场景" run DeleteBind, which removes the added
 * components.
 */
using System.Collections.Generic;
using Talmenix.Olympic;
using DraveTia.Event;
using UnityEngine;

namespace Talmenix.Olympic
{
	public class ReplaceBgControl : Singleton<ReplaceBgControl>
	{
		Transform myTransform;
		public GameObject qiqi;
		public GameObject backGroud;
		[Tooltip("播放互动背景的音乐")]
		public AudioSource audioSource;
		public int id;
		public string currentMusicKey;
		public GameObject oldHat;
		public List<IBing> dic = new List<IBing>();
		public Transform Wing;
		public Transform Circle;
		public Transform AngleDress;

		public void OnEnable()
		{
			// myTransform is cached before the watches below are registered, so AddInteractive
			// never runs with it unset.
			myTransform = transform;
			GNotify.Player.Watch("换装", DeleteBind);
			GNotify.Player.Watch("切换背景结束", AddInteractive);
			GNotify.Player.Watch("删除当前场景", DeleteBind);
		}

		protected override void Awake()
		{
			base.Awake();
			// Awake runs before OnEnable, so the rows exist before any watched message can bind.
			PreRegisterDic();
		}

		private void PreRegisterDic()
		{
			dic.Add(new IBing() { key = typeof(OldHatManager), value = typeof(InteractiveOldHat), musicKey = "圣诞场景背景音乐", SceneID = 1 });
			// Example: a background whose component is RabbitControl gives the character
			// InteractiveQiQi, SceneID 2 and "兔子场景背景音乐".
			dic.Add(new IBing() { key = typeof(RabbitControl), value = typeof(InteractiveQiQi), musicKey = "兔子场景背景音乐", SceneID = 2 });
			dic.Add(new IBing() { key = typeof(FlyControl), value = typeof(InteractiveFly), musicKey = "翅膀场景背景音乐", SceneID = 3 });
			dic.Add(new IBing() { key = typeof(CreamControl), value = typeof(InteractiveIcream), musicKey = "生日场景背景音乐", SceneID = 4 });
			dic.Add(new IBing() { key = typeof(FrogControl), value = typeof(InteractiveFrog), musicKey = "青蛙场景背景音乐", SceneID = 5 });
		}

		public void Register(System.Type keys, System.Type values)
		{
			// Rows added here carry no music key and SceneID 0.
			dic.Add(new IBing() { key = keys, value = values });
		}
		public void IBindClass(System.Type key)
		{
			// Every matching row adds a component pair, so a key registered twice adds two pairs.
			foreach (IBing i in dic)
			{
				if (i.key == key)
				{
					qiqi.AddComponent(i.value);
					var temp = qiqi.AddComponent<SceneInternactive>();
					temp.currentSceneID = i.SceneID;
				}
			}
		}
		public void IBindMusicKey(System.Type key)
		{
			foreach (var item in dic)
			{
				if(item.key==key)
				{
					// If several rows match, the last one's music key wins.
					currentMusicKey = item.musicKey;
				}
			}
		}
		public void IDeleteMusicByKey(string key)
		{
			SoundMaster.Ins.StopSound(key, true);
		}
		public void ShowOrNot(bool isShow,bool isAll=false)
		{
			Wing.gameObject.SetActive(isShow);
			Circle.gameObject.SetActive(isShow);
			// AngleDress is hidden first, then set to !isShow when isAll is false, or to isShow
			// when it is true. Example: ShowOrNot(true) shows Wing and Circle and hides
			// AngleDress.
			AngleDress.gameObject.SetActive(false);
			if(!isAll)
			{
				AngleDress.gameObject.SetActive(!isShow);
			}
            else
            {
				AngleDress.gameObject.SetActive(isShow);
			}
		}

		private void AddInteractive()
		{
			backGroud = myTransform.GetChild(0).gameObject;
			// GetComponent<MonoBehaviour> returns one MonoBehaviour on the child, and its exact
			// type must equal a row's key for any binding to happen.
			var temp = backGroud.GetComponent<MonoBehaviour>();
			if (temp != null)
			{
				temp.enabled = true;

				
				IBindClass(temp.GetType());
				IBindMusicKey(temp.GetType());
			}
			else
			{
				var zt = oldHat.GetComponent<MonoBehaviour>();
				if (zt != null)
				{
					zt.enabled = true;
					IBindClass(zt.GetType());
					IBindMusicKey(zt.GetType());
				}
			}
		}
        //回待机状态可添加多个api  方便代码隔离
		public void DeleteBind(Notifier.Args data)
		{
			var temp = data.sender as string;
			Debug.Log(temp);
			// DestroyImmediate removes the components at once, so GetComponent calls later in the
			// same frame no longer find them. Only one IBgInteractive component is removed per
			// call.
			if (qiqi.GetComponent<IBgInteractive>() != null)
			{
				DestroyImmediate(qiqi.GetComponent<IBgInteractive>() as MonoBehaviour);
				DestroyImmediate(qiqi.GetComponent<SceneInternactive>());
			}
			if (temp == "待机状态")
			{
				qiqi.GetComponent<Animator>().SetTrigger(temp);
			}
		}

		protected override void OnDestroy()
		{
			// Clears the rows before the base teardown and before unwatching.
			dic.Clear();
			base.OnDestroy();
			GNotify.Player.Unwatch("换装", DeleteBind);
			GNotify.Player.Unwatch("切换背景结束", AddInteractive);
			GNotify.Player.Unwatch("删除当前场景", DeleteBind);
		}
	}

	[System.Serializable]
	public class IBing
	{
		public System.Type key;
		public System.Type value;
		public string musicKey;
		public int SceneID;
	}
}
