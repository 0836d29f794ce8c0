/*
 * Loads sound clips from Resources by language and plays them through AudioHelper, trying the
 * current language's folder, then "zh" when the language is "zht", then the plain Sounds folder.
 */
using UnityEngine;
using Talmenix.Framework.Extension;


namespace Talmenix.BabyModule
{
	///<summary>
	///播放声音 
	///</summary>
	public class BabySound
	{
		public BabySound ()
		{
		}

		/// <summary>
		/// 播放声音
		/// 支持普通播放和语言读音的播放
		///</summary>
		public static void PlaySound (string path)
		{
			AudioClip clip = LoadClip (path);
			// When no folder holds the clip, nothing plays and no error is raised.
			if (clip) {
				AudioHelper.Play (clip, false);
			}
		}

		public static AudioClip LoadClip (string path)
		{
			string fileName = "Sounds/" + BabySystem.GetLanguage () + "/" + path;
			AudioClip clip = Resources.Load (fileName, typeof(AudioClip)) as AudioClip;
			// For example, path "cat" under "zht" tries Sounds/zht/cat, then Sounds/zh/cat, then
			// Sounds/cat.
			if (clip == null && BabySystem.GetLanguage () == "zht") {
				fileName = "Sounds/zh/" + path;
				clip = Resources.Load (fileName, typeof(AudioClip)) as AudioClip;
			}
			if (clip == null) {
				fileName = "Sounds/" + path;
				clip = Resources.Load (fileName, typeof(AudioClip)) as AudioClip;
			}
			return clip;
		}
	}
}
