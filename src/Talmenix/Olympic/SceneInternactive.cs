using UnityEngine;

namespace Talmenix.Olympic
{
    /// <summary>
    /// 奇奇当前所在的互动背景
    /// </summary>
    public class SceneInternactive : MonoBehaviour
    {
        public int currentSceneID;
    }
}
