// Stand-in for the engine's built-in components and assets: cameras, lights, physics bodies and colliders, renderers, audio, animation, art placeholders.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;

        public static Camera main => EngineHost.Components(true).OfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        /// <summary>
        /// Nothing is drawn here: the camera's scripts only get OnPreRender and then OnPostRender,
        /// with no rendering between them as in Unity.
        /// </summary>
        public void Render()
        {
            foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
                EngineHost.Send(m, "OnPreRender");
            foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
                EngineHost.Send(m, "OnPostRender");
        }

        /// <summary>
        /// These have empty bodies here; in Unity they change which shaders the camera renders with
        /// and undo a custom view matrix.
        /// </summary>
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetWorldToCameraMatrix() { }
        public void ResetProjectionMatrix() => projectionMatrix = Matrix4x4.identity;
    }

    public class Light : Behaviour
    {
    }

    public enum RigidbodyInterpolation
    {
        None,
        Interpolate,
        Extrapolate
    }

    public class Rigidbody : Component
    {
        bool sleeping;
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;

        public void Sleep()
        {
            sleeping = true;
            velocity = Vector3.zero;
        }
        public void WakeUp() => sleeping = false;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 connectedAnchor;
    }

    public class ConfigurableJoint : Joint
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        internal Collision(GameObject other, Collider collider, Vector3 relativeVelocity)
        {
            gameObject = other;
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }
        public GameObject gameObject { get; }
        public Collider collider { get; }
        public Transform transform => gameObject.transform;
        public Vector3 relativeVelocity { get; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        /// <summary>
        /// This is a box at the position sized by lossyScale, not Unity's world-space box around
        /// the drawn geometry.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public float spatialBlend;

        /// <summary>
        /// Playback is judged by the clock alone: Play stamps unscaled time, and a clip plays for
        /// clip.length or forever when looping; pitch and pausing, which affect Unity's playback,
        /// play no part here.
        /// </summary>
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);
        public void Play() => startedAt = Time.unscaledTime;
        public void Stop() => startedAt = -1f;
    }

    public class AudioHighPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000f;
        public float highpassResonanceQ = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
    }
}
