// 场景构建的小工具: 在代码里摆出场景里的物体 (场景文件不写出来)。
using System;
using UnityEngine;

namespace Qiqi.Example
{
    public static class SceneKit
    {
        /// <summary>Creates "a/b/c" under parent (or at the root), reusing what exists; returns the last one.</summary>
        public static GameObject Obj(string path, Transform parent = null, bool ui = false)
        {
            GameObject go = null;
            foreach (var part in path.Split('/'))
            {
                var found = parent == null ? null : parent.Find(part);
                go = found != null ? found.gameObject : ui ? new GameObject(part, typeof(RectTransform)) : new GameObject(part);
                if (found == null && parent != null) go.transform.SetParent(parent, false);
                parent = go.transform;
            }
            return go;
        }

        public static GameObject Obj(string path, GameObject parent, bool ui = false) { return Obj(path, parent.transform, ui); }

        public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
        {
            var c = go.AddComponent<T>();
            if (set != null) set(c);
            return c;
        }

        public static GameObject At(this GameObject go, float x, float y, float z = 0)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static GameObject Inactive(this GameObject go)
        {
            go.SetActive(false);
            return go;
        }
    }
}
