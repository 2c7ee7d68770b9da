// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): only what src/ calls, plus the
// host's part in Engine. No renderer and no sound device; physics is unit-box overlaps, raycasts and gravity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x; this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // As Unity's: nearly equal counts as equal.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        /// <summary>
        /// A fixed hash, unlike Unity's, which mixes x, y and z. Vectors that are equal within the
        /// tolerance therefore always share a hash.
        /// </summary>
        public override int GetHashCode() => 0;
        public override string ToString() => $"({x + 0f:0.##}, {y + 0f:0.##}, {z + 0f:0.##})";

        // Lands exactly on target once it is within one step.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float dist = d.magnitude;
            if(dist <= maxDistanceDelta || dist == 0f)
            {
                return target;
            }
            return current + d * (maxDistanceDelta / dist);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // q and -q are the same rotation.
        public static bool operator ==(Quaternion a, Quaternion b) => Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.99999f;
        public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
        public override bool Equals(object other) => other is Quaternion q && this == q;
        public override int GetHashCode() => 0;
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public enum Space { World, Self }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        /// <summary>
        /// Left null on a new object, whereas Unity names a new GameObject "New Game Object".
        /// </summary>
        public string name;

        // A kept object stays when another scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // The components of this type on the loaded, active objects.
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes. Unity also calls OnEnable or OnDisable on the object's scripts,
        /// which this stub never sends.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        // Awake runs as the component is added.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Only Awake is sent. Unity also sends OnEnable to an enabled script as it is added.
            Engine.Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 per frame, whereas Unity's deltaTime is the measured time since the last
        /// frame, so every run here moves things by the same amounts.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Component
    {
        // No sound device: the host is told which clip played.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale and AudioListener.volume are ignored. Unity scales the one-shot by both.
            Engine.log("sound " + clip.name);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Camera : Component
    {
        // A camera looking straight down: screen (x, y) lies over world (x, z).
        public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = new Vector3(pos.x, transform.position.y, pos.y), direction = new Vector3(0f, -1f, 0f) };
    }

    // A unit box at its transform's position.
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        internal Vector3 velocity;
    }

    public static class Physics
    {
        // The nearest collider on layerMask that the ray enters.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach(Collider c in Object.FindObjectsOfType<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float t = Enter(ray, c.transform.position);
                if(t >= 0f && t <= maxDistance)
                {
                    maxDistance = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                    hit = true;
                }
            }
            return hit;
        }

        // Slab test: how far along the ray it enters the unit box at p, or -1.
        static float Enter(Ray ray, Vector3 p)
        {
            float[] o = { ray.origin.x - p.x, ray.origin.y - p.y, ray.origin.z - p.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float near = 0f, far = float.MaxValue;
            for(int i = 0; i < 3; i++)
            {
                if(d[i] == 0f)
                {
                    if(Math.Abs(o[i]) > 0.5f)
                    {
                        return -1f;
                    }
                    continue;
                }
                float a = (-0.5f - o[i]) / d[i], b = (0.5f - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            // A ray that starts inside a box gets a hit at distance 0 here. Unity's Raycast does
            // not detect a collider that contains the ray's origin.
            return near <= far ? near : -1f;
        }
    }

    // The host's side of the engine: the build settings, the frame loop and the serializer.
    public static class Engine
    {
        public static Action<string> log = line => { };
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int activeIndex, pending = -1;
        static Action[] scenes;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Starts the player on scene 0 of the build settings, each scene a builder.
        public static void Boot(params Action[] buildSettings)
        {
            scenes = buildSettings;
            objects.Clear();
            Load(0);
        }

        // What LoadScene asks for, done at the end of a frame: only kept objects stay.
        static void Load(int index)
        {
            pending = -1;
            objects.RemoveAll(g => !g.kept);
            touching.Clear();
            activeIndex = index;
            log("scene " + index);
            scenes[index]();
        }

        // One frame: Start before a script's first Update, Update, gravity, contacts, then a pending load.
        public static void Frame()
        {
            MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach(MonoBehaviour m in scripts.Where(m => !m.started))
            {
                m.started = true;
                Send(m, "Start");
            }
            foreach(MonoBehaviour m in scripts.Where(m => m.gameObject.activeSelf))
            {
                Send(m, "Update");
            }
            foreach(Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.velocity.y -= 9.81f * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            Contacts();
            if(pending >= 0)
            {
                Load(pending);
            }
        }

        // Boxes overlap when closer than a unit on every axis, so touching faces do not.
        static void Contacts()
        {
            // Every overlapping pair gets messages, even when neither has a Rigidbody. Unity sends
            // trigger and collision messages only when the pair includes a Rigidbody. Solid boxes
            // here are never pushed apart.
            Collider[] all = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for(int i = 0; i < all.Length; i++)
            {
                for(int j = i + 1; j < all.Length; j++)
                {
                    Vector3 d = all[i].transform.position - all[j].transform.position;
                    if(Math.Abs(d.x) < 0.999f && Math.Abs(d.y) < 0.999f && Math.Abs(d.z) < 0.999f)
                    {
                        now.Add((all[i], all[j]));
                    }
                }
            }
            foreach((Collider, Collider) pair in now)
            {
                Contact(pair, touching.Contains(pair) ? "Stay" : "Enter");
            }
            foreach((Collider, Collider) pair in touching.Where(p => !now.Contains(p)))
            {
                Contact(pair, "Exit");
            }
            touching = now;
        }

        // Triggers get the other collider, solid pairs a Collision.
        static void Contact((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach((Collider to, Collider from) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                object other = trigger ? from : new Collision { gameObject = from.gameObject };
                foreach(MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    Send(m, (trigger ? "OnTrigger" : "OnCollision") + phase, other);
                }
            }
        }

        // Calls a script's message method by name, private or not, when it has one.
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if(method != null && method.GetParameters().Length == args.Length)
            {
                method.Invoke(target, args);
            }
        }

        // What the serializer does for a [SerializeField] field.
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeIndex };

        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }
    }
}
