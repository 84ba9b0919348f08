// Stand-in for the Unity 4 engine API (not Unity itself): Renderer, Material, Shader, Texture and Camera (nothing is drawn).
namespace UnityEngine
{
    public class Texture : Object { }

    public class Shader : Object
    {
        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        internal Renderer owner;

        public Material(Shader shader) { this.shader = shader; }
        internal Material(Material source) { name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color") color = value;
        }
    }

    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;

        // As in Unity, each renderer gets its own copy of a material it shares (e.g. after
        // Instantiate), so changing one object's colour leaves the others alone.
        public Material material
        {
            get
            {
                if (mat == null) mat = new Material((Shader)null);
                else if (mat.owner != this) mat = new Material(mat);
                mat.owner = this;
                return mat;
            }
            set { mat = value; }
        }
    }

    // Plain mapping: one screen pixel is one world unit, the screen centre is the camera's
    // position, the camera looks along +z (its rotation is not applied).
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.live)
                {
                    if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        Vector3 ScreenCentre { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); } }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + position - ScreenCentre; }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position - transform.position + ScreenCentre; }

        public Ray ScreenPointToRay(Vector3 position)
        {
            position.z = 0f;
            return new Ray(ScreenToWorldPoint(position), Vector3.forward);
        }
    }
}
