// Stand-in for the Unity engine (UnityEngine), written from its callers in src/: only the types and members the
// game's scripts use, plus the host side (Engine) that example/ and tests/ drive: scene loading, frame steps, prefabs,
// messages. No rendering and no physics beyond a Rigidbody moving by its velocity; a child follows its parent's
// position, not its rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the object with its children and components; references inside the copy point into it.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Clone(null, map);
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in c.GetType().GetFields())
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object inCopy)) f.SetValue(c, inCopy);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Unity's Destroy also takes a component and removes just that one. This stub casts to
        /// GameObject, so passing a component throws InvalidCastException.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A new object joins the loaded scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            inScene = true;
            Engine.objects.Add(this);
        }

        /// <summary>Host side: takes the object and its children out of the scene, to be used as a prefab.</summary>
        public GameObject AsPrefab()
        {
            Engine.Remove(this);
            return this;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is sent; turning an object on only runs any Awake
        /// still owed.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            // A message that no behaviour handles is ignored here, whereas Unity by default logs
            // an error for a missing receiver.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                foreach (FieldInfo f in c.GetType().GetFields()) f.SetValue(n, f.GetValue(c));
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName, null);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>Critically damped spring toward target, reaching it in about smoothTime.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Unity raises smoothTime to at least 0.0001, caps the speed and stops at the target
            // rather than passing it. None of that happens here, so a smoothTime of 0 divides by
            // zero.
            float omega = 2f / smoothTime, t = omega * Time.deltaTime;
            float decay = 1f / (1f + t + 0.48f * t * t + 0.235f * t * t * t);
            Vector3 change = current - target;
            Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * decay;
            return target + (change + temp) * decay;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360f, s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, z, w);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The int overload excludes max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// NextSingle stays below 1, so max itself never comes back, while Unity's float Range can
        /// return it.
        /// </summary>
        public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Returns the raw frame time, where Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        /// <summary>Scaled seconds since the host started.</summary>
        public static float time => (float)Engine.clock;
    }

    /// <summary>Saved values, kept in playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs => prefs ??= !File.Exists(FileName) ? new Dictionary<string, object>() :
            File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p =>
                p[1] == "int" ? int.Parse(p[2]) : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2]);

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" +
                (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key) => Prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Prefs.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => Prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(FileName);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Host side: set by Quit; the host stops running.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public class AsyncOperation
    {
        internal int sceneIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>Mass 1: the force changes the velocity over this frame.</summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Animator : Behaviour { }
    public class Camera : Behaviour { }
    public class Collider : Component { }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float dopplerLevel = 1f;
        /// <summary>
        /// A writable field here, but read-only in Unity. With no clip length, a playing source
        /// plays until Stop is called.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct ParticleCollisionEvent
    {
        public Component colliderComponent;
    }

    public static class ParticlePhysicsExtensions
    {
        static readonly List<(ParticleSystem system, GameObject other, ParticleCollisionEvent hit)> pending = new List<(ParticleSystem, GameObject, ParticleCollisionEvent)>();

        /// <summary>Host side: a particle of system hit collider, which belongs to other.</summary>
        public static void Record(ParticleSystem system, GameObject other, Component collider) =>
            pending.Add((system, other, new ParticleCollisionEvent { colliderComponent = collider }));

        /// <summary>Writes the collisions between system and other since the last call and returns their number.</summary>
        public static int GetCollisionEvents(ParticleSystem system, GameObject other, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            collisionEvents.AddRange(pending.Where(p => p.system == system && p.other == other).Select(p => p.hit));
            pending.RemoveAll(p => p.system == system && p.other == other);
            return collisionEvents.Count;
        }
    }

    /// <summary>
    /// Host side: the loaded scene's objects, scene loading, and the frame loop (Start, Update, coroutines, Invoke,
    /// Rigidbody motion, service answers, async loads, Destroy). Awake, Start, Update and messages are found by name.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        /// <summary>Scaled seconds since the host started; routines resume once it reaches their due time.</summary>
        internal static double clock;
        /// <summary>Service replies, such as sign-in's: each runs after the routines of this frame, or of the next one.</summary>
        internal static readonly List<Action> answers = new List<Action>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static AsyncOperation loading;
        static bool building;

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Removes the scene's objects, runs the scene's builder, then Awake on every active behaviour.</summary>
        public static void Load(int sceneIndex)
        {
            foreach (GameObject g in objects) g.inScene = false;
            objects.Clear();
            routines.Clear();
            destroyed.Clear();
            loading = null;
            building = true;
            scenes[sceneIndex]();
            building = false;
            foreach (GameObject g in objects.ToList()) Wake(g);
        }

        /// <summary>One frame of 1/60 s, scaled by Time.timeScale.</summary>
        public static void Step()
        {
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            List<MonoBehaviour> live = Live().ToList();
            foreach (MonoBehaviour b in live)
                if (!b.started && IsLive(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (MonoBehaviour b in live)
                if (IsLive(b)) Call(b, "Update", null);
            // Bodies move once per frame after Update, by velocity times deltaTime. Unity moves
            // them in fixed physics steps before Update.
            foreach (Rigidbody rb in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
                rb.transform.position += rb.velocity * Time.deltaTime;
            foreach (Routine r in routines.ToList())
                if (!r.owner.gameObject.inScene || (clock >= r.due && !Advance(r))) routines.Remove(r);
            foreach (Action answer in answers.ToList())
            {
                answers.Remove(answer);
                answer();
            }
            if (loading != null)
            {
                if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                else
                {
                    AsyncOperation op = loading;
                    Load(op.sceneIndex);
                    op.isDone = true;
                }
            }
            foreach (GameObject g in destroyed.ToList()) Remove(g);
            destroyed.Clear();
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Step();
        }

        static IEnumerable<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>());
        static bool IsLive(MonoBehaviour b) => b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        internal static void Remove(GameObject g)
        {
            g.inScene = false;
            objects.Remove(g);
            foreach (Transform child in g.transform.children) Remove(child.gameObject);
        }

        /// <summary>Runs Awake once for the behaviours of an active scene object and its children.</summary>
        internal static void Wake(GameObject g)
        {
            if (building || !g.inScene || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>Calls the named method, public or not, with value if it takes one; an IEnumerator result runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour b, string method, object value)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            if (result is IEnumerator routine) b.StartCoroutine(routine);
        }

        /// <summary>Runs the routine to its first yield; yield null waits a frame, WaitForSeconds scaled seconds.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            // Any yielded value other than WaitForSeconds waits one frame. Yielding an
            // AsyncOperation or a nested IEnumerator therefore does not wait for it, as it would
            // in Unity.
            r.due = clock + (r.body.Current is WaitForSeconds w ? w.seconds : 0f);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, int> names = new Dictionary<string, int>();

        /// <summary>Host side: registers a scene's builder under its build index and name.</summary>
        public static void Register(int buildIndex, string name, Action build)
        {
            Engine.scenes[buildIndex] = build;
            names[name] = buildIndex;
        }

        /// <summary>
        /// Loads at once, where Unity loads at the next frame. An unregistered name throws
        /// KeyNotFoundException, where Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.Load(names[sceneName]);

        /// <summary>Progress climbs to 0.9 over a few frames, then the scene loads and isDone turns true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { sceneIndex = sceneBuildIndex };
    }
}
