using UnityEngine;
using UnityEngine.SceneManagement;

namespace Talmenix.StartupRe
{
    /// <summary>
    /// 启动页: 显示推荐应用, 开始游戏
    /// </summary>
    public class StartupReCtrl : MonoBehaviour
    {
        public static StartupReCtrl Instance;

        public StartupReData AppData;
        public AppItem[] Items;
        public BirdCtrl Bird;
        public PlayBtnCtrl PlayBtn;
        public AudioSource Audio;
        public AudioClip ClickClip;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            var list = AppData.GetData();
            for (int i = 0; i < Items.Length; i++)
            {
                if (i < list.Count)
                {
                    Items[i].InitData(list[i]);
                }
                else
                {
                    Items[i].gameObject.SetActive(false);
                }
            }
            Bird.Play();
            PlayBtn.Play();
        }

        /// <summary>
        /// 播放点击音效, 返回音效时长
        /// </summary>
        public float PlayClickAudio()
        {
            Audio.PlayOneShot(ClickClip);
            return ClickClip.length;
        }

        public void StartPlayGame()
        {
            SceneManager.LoadScene(1);//游戏主场景
        }
    }
}
