// Stand-in for Unity's rendering types (materials, textures, meshes, renderers, lights, cameras, GUI) kept as data.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // An unknown name makes and caches a new Shader here, so Find never gives null; Unity
            // returns null for a shader it cannot find.
            if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        internal Renderer owner;
        Dictionary<string, object> props = new Dictionary<string, object>();

        /// <summary>
        /// The shader argument is ignored, so the material keeps no shader; in Unity a material
        /// holds on to its shader.
        /// </summary>
        public Material(Shader shader) { }

        public Material(Material source)
        {
            name = source.name;
            props = new Dictionary<string, object>(source.props);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out object v) ? (float)v : 0f;
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out object v) ? (Color)v : Color.white;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => props.TryGetValue(name, out object v) ? (Texture)v : null;

        internal override Object CloneAsset() => new Material(this);
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>
        /// Both do nothing in this stub. In Unity, ReadPixels copies from the active render target
        /// into the texture, and Apply uploads the changes to the GPU.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Sprite : Object { }

    public class Font : Object
    {
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    // Getters hand out copies and setters store copies; the arrays are replaced, never written in place.
    public class Mesh : Object
    {
        internal MeshFilter owner;
        Vector3[] verts = new Vector3[0];

        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }

        public void RecalculateBounds() { }

        public void RecalculateNormals() { }

        public void Optimize() { }

        /// <summary>
        /// Only vertex positions are merged here. Unity also combines triangles, normals, UVs and
        /// other mesh data.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            var v = new List<Vector3>();
            foreach (CombineInstance c in combine)
            {
                if (c.mesh == null) continue;
                foreach (Vector3 p in c.mesh.verts) v.Add(c.transform.MultiplyPoint3x4(p));
            }
            verts = v.ToArray();
        }

        internal override Object CloneAsset()
        {
            var m = (Mesh)MemberwiseClone();
            m.owner = null;
            return m;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        // Unity semantics: the first read gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) sharedMesh = new Mesh { owner = this };
                else if (sharedMesh.owner != this)
                {
                    sharedMesh = (Mesh)sharedMesh.CloneAsset();
                    sharedMesh.name += " Instance";
                    sharedMesh.owner = this;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                if (value != null && value.owner == null) value.owner = this;
            }
        }
    }

    // material/materials give this renderer its own instances "<name> (Instance)" on first read;
    // sharedMaterials are the assets as assigned.
    public class Renderer : Component
    {
        Material[] mats = new Material[0];

        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }

        Material Own(int i)
        {
            Material m = mats[i];
            if (m != null && m.owner != this)
                mats[i] = m = new Material(m) { name = m.name + " (Instance)", owner = this };
            return m;
        }

        public Material material
        {
            get => mats.Length > 0 ? Own(0) : null;
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; Take(value); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++) Own(i);
                return (Material[])mats.Clone();
            }
            set
            {
                mats = (Material[])value.Clone();
                foreach (Material m in mats) Take(m);
            }
        }

        void Take(Material m)
        {
            if (m != null && m.owner == null) m.owner = this;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public struct LOD
    {
        /// <summary>
        /// The arguments are dropped, and SetLODs does nothing, so no level-of-detail switching
        /// happens; Unity stores the levels and switches renderers by screen height.
        /// </summary>
        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers) { }
    }

    public class LODGroup : Component
    {
        public void SetLODs(LOD[] scriptingLODs) { }
        public void RecalculateBounds() { }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The enabled Camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, LowerLeft = 6 }

    // Immediate-mode GUI: keeps the state the scripts set; drawing is a no-op.
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image) { }
    }
}
