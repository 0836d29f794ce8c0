namespace DraveTia.Tools
{
    using UnityEngine;

    public static class TransformExtensions
    {
        /// <summary>
        /// 给角色穿上模型的衣服: 合并蒙皮时把模型的蒙皮网格放到角色身上(骨骼按名字对应), 否则直接显示模型
        /// </summary>
        public static void AddSkinnedMeshFromModle(this Transform root, Transform modle, bool isSkinCombine)
        {
            if (!isSkinCombine)
            {
                modle.gameObject.SetActive(true);
                return;
            }
            SkinnedMeshRenderer from = modle.GetComponentInChildren<SkinnedMeshRenderer>(true);
            SkinnedMeshRenderer to = root.GetComponent<SkinnedMeshRenderer>();
            if (to == null)
            {
                to = root.gameObject.AddComponent<SkinnedMeshRenderer>();
            }
            to.sharedMesh = from.sharedMesh;
            to.sharedMaterials = from.sharedMaterials;
            Transform[] bones = new Transform[from.bones.Length];
            for (int i = 0; i < bones.Length; i++)
            {
                bones[i] = FindByName(root, from.bones[i].name);
            }
            to.bones = bones;
            to.rootBone = FindByName(root, from.rootBone.name);
        }

        static Transform FindByName(Transform parent, string name)
        {
            if (parent.name == name)
            {
                return parent;
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform t = FindByName(parent.GetChild(i), name);
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }
    }
}
