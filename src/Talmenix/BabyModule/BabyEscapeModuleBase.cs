using UnityEngine;

namespace Talmenix.BabyModule
{
    /// <summary>
    /// 返回键(Escape)处理
    /// </summary>
    public class BabyEscapeModuleBase : MonoBehaviour
    {
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnEscapeClick();
            }
        }

        public virtual void OnEscapeClick()
        {
        }
    }
}
