// Stand-in for Unity (UnityEngine): Camera, Renderer, SpriteRenderer and Material, as plain data (nothing is drawn).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera, active in the scene, whose object is tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.cameras)
                {
                    if (!c.destroyed && c.enabled && c.go.tag == "MainCamera" && c.go.Live)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            orthographicSize = ((Camera)src).orthographicSize;
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class Renderer : Component
    {
        private Material mat;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        // Each renderer has its own material (made on first use, copied by Instantiate).
        public Material material
        {
            get { return mat ?? (mat = new Material()); }
            set { mat = value; }
        }

        internal override void CopyFrom(Component src)
        {
            var r = (Renderer)src;
            enabled = r.enabled;
            sortingOrder = r.sortingOrder;
            sortingLayerName = r.sortingLayerName;
            mat = r.mat == null ? null : new Material(r.mat);
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            color = ((SpriteRenderer)src).color;
        }
    }
}
