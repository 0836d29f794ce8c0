using UnityEngine;

namespace Talmenix.ParentCenter.Practical
{
    public static class Utility
    {
        /// <summary>
        /// 从Resources读取面板，放到父物体下
        /// </summary>
        public static T LoadPanel<T>(string path, Transform parent) where T : Component
        {
            GameObject obj = Object.Instantiate(Resources.Load<GameObject>(path), parent);
            return obj.GetComponent<T>();
        }
    }
}
