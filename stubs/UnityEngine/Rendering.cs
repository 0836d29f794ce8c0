// Stand-in for Unity's rendering objects (plain; renders nothing): renderers, materials, shaders, textures,
// sprites, meshes and particle systems keep the values set on them and give them back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public Material[] m_Materials = new Material[0];

        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = value ?? new Material[0]; }
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => m_Materials = new[] { value }; }

        // as in Unity, .material/.materials give this renderer its own copies of its materials on first use
        public Material[] materials { get { Own(); return (Material[])m_Materials.Clone(); } set => sharedMaterials = value; }
        public Material material
        {
            get { if (m_Materials.Length == 0) m_Materials = new[] { new Material() }; Own(); return m_Materials[0]; }
            set => sharedMaterial = value;
        }

        void Own() => m_Materials = Array.ConvertAll(m_Materials, m => m == null || m.owner == this ? m : new Material(m) { name = m.name + " (Instance)", owner = this });
    }

    public partial class MeshRenderer : Renderer { }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out var w) ? w : 0f;
    }

    public partial class Mesh : Object { }

    public partial class Shader : Object { }

    public partial class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        internal Renderer owner;

        public Material() { }
        public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        T Get<T>(string name, T none) => props.TryGetValue(name, out var v) ? (T)v : none;
        public float GetFloat(string name) => Get(name, 0f);
        public void SetFloat(string name, float value) => props[name] = value;
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetColor(string name, Color value) => props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetTexture(string name, Texture value) => props[name] = value;
    }

    public partial class Texture : Object { }

    public partial class Sprite : Object { }

    public partial class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Report("particle played: " + name);
        }
        public void Stop() => isPlaying = false;
    }
}
