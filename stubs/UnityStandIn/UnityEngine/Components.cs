// Stand-in for UnityEngine's built-in components and assets (Unity is not here): they keep what the game sets
// on them and do no rendering, physics or animation.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.AllComponents())
                    if (c is Camera cam && cam.enabled && cam.gameObject.activeInHierarchy && cam.CompareTag("MainCamera")) return cam;
                return null;
            }
        }
        /// <summary>
        /// Fixed at 1 and read-only in this stub; Unity's can be set.
        /// </summary>
        public float orthographicSize { get; } = 1f;
        // Viewport (0..1) <-> world with the camera's orthographic view centred on its position.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Vector3((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
        }
    }

    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }
        /// <summary>
        /// Both are ignored in this stub, unlike Unity, which sets the parameter on the controller.
        /// </summary>
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        /// <summary>
        /// Adds the force straight to velocity, with no mass or time step, unlike Unity's default
        /// force mode.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force;
        public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        public Material[] materials { get; } = new Material[0];
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class ParticleSystem : Component
    {
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class Material : Object
    {
        public int renderQueue { get; set; } = 2000;
    }
    public class Sprite : Object { }
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; } = new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
    }
}
