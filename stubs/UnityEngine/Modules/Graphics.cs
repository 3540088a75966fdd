// Stand-in for UnityEngine's rendering types (Renderer family, Material, Shader, Texture2D, Sprite, Mesh, Camera,
// Light, ParticleSystem): they hold what the game sets and give it back; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private static readonly List<string> names = new List<string>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = names.Count;
                names.Add(name);
                ids[name] = id;
            }
            return id;
        }

        internal static string IDToName(int id)
        {
            return names[id];
        }
    }

    public class ShaderVariantCollection : Object
    {
    }

    public class Material : Object
    {
        public Shader shader;
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            vectors = new Dictionary<string, Vector4>(source.vectors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            keywords = new HashSet<string>(source.keywords);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        /// <summary>
        /// The int overloads look the name up by index, so an id not returned by PropertyToID
        /// throws here, whereas Unity takes any int as a property id.
        /// </summary>
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IDToName(nameID), value); }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public float GetFloat(int nameID) { return GetFloat(Shader.IDToName(nameID)); }

        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color v) ? v : Color.white; }

        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 v) ? v : Vector4.zero; }

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private byte[] encoded = new byte[0];

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Holds the given image bytes; EncodeToJPG hands them back (no real encoding).
        public bool LoadImage(byte[] data)
        {
            // Always returns true and leaves width and height as they were, whereas Unity decodes
            // the image, resizes the texture to it and returns false on data it cannot read.
            encoded = data;
            return true;
        }

        public byte[] EncodeToJPG()
        {
            return encoded;
        }
    }

    public enum SpriteMeshType
    {
        FullRect,
        Tight
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public List<string> blendShapeNames = new List<string>();

        public int blendShapeCount => blendShapeNames.Count;

        public string GetBlendShapeName(int shapeIndex)
        {
            return blendShapeNames[shapeIndex];
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material[] shared = new Material[0];
        private readonly HashSet<Material> owned = new HashSet<Material>();

        // Like Unity: reading material(s) gives this renderer its own copies of the shared materials, once.
        public Material material
        {
            get { return shared.Length > 0 ? Own(0) : null; }
            set
            {
                if (shared.Length == 0)
                {
                    shared = new Material[1];
                }
                shared[0] = value;
            }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++)
                {
                    Own(i);
                }
                return (Material[])shared.Clone();
            }
            set { shared = (Material[])value.Clone(); }
        }

        private Material Own(int i)
        {
            if (shared[i] != null && !owned.Contains(shared[i]))
            {
                shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                owned.Add(shared[i]);
            }
            return shared[i];
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        private readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public float GetBlendShapeWeight(int index)
        {
            return weights.TryGetValue(index, out float w) ? w : 0f;
        }

        public void SetBlendShapeWeight(int index, float value)
        {
            weights[index] = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public int cullingMask = -1;

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            // Divides by the full screen size, whereas Unity maps relative to the camera's own
            // pixel rect; with the default 1920 by 1080 screen, (960, 540, z) gives (0.5, 0.5, z).
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public int shadowCustomResolution = -1;
    }

    public class ParticleSystem : Component
    {
        private bool looping = true;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool loop
            {
                get { return system.looping; }
                set { system.looping = value; }
            }
        }
    }
}
