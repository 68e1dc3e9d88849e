// Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only what the
// game's scripts and the start call: objects and components, Find, SendMessage, levels, the frame
// loop with coroutines, the maths, a camera, input, raycasts and a plain rigidbody. Effects that
// have no state to show (a sound, a clip started, a vibration, a level loaded, a log) print a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Start")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public override string ToString() => name;
        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>
        /// Without a delay the object goes at once here, even in the middle of a frame; Unity
        /// destroys it only at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0) Engine.delayed.Add((obj, Time.time + t));
            else Engine.Remove(obj);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var go = Engine.Copy((GameObject)original, null);
            go.name = original.name + "(Clone)";
            go.transform.position = position;
            go.transform.rotation = rotation;
            // Every script in the copied tree gets Awake here, active or not, whereas Unity only
            // wakes active objects; and the original must be a GameObject or the cast throws.
            foreach (var c in go.Tree().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Engine.Call(c, "Awake");
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Animation animation => gameObject.animation;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            AddComponent<Transform>();
            foreach (var type in types) AddComponent(type);
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity, where switching an object on or
        /// off calls them on its scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public void SetActiveRecursively(bool state)
        {
            foreach (var o in Tree()) o.activeSelf = state;
        }

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() where T : Component =>
            Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // Awake runs here even on an inactive object; Unity waits until the object is first
            // active.
            if (!Engine.loading && c is MonoBehaviour script) Engine.Call(script, "Awake");
            return c;
        }

        /// <summary>Calls the method on each script of this object, as Unity does; inactive objects get nothing.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(c, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            // The local position is kept, so the world position moves with the new parent; Unity's
            // parent setter keeps the world position instead.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => parent ? parent.rotation * localPosition + parent.position : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
    }

    /// <summary>Mass 1 and no gravity; each physics step moves the body by its velocity.</summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Quaternion rotation => transform.rotation;
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    /// <summary>A box of the given size around the object's position.</summary>
    public sealed class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = new(1, 1, 1);
    }

    public struct ContactPoint { public Vector3 point; }

    public sealed class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        /// <summary>The nearest active, enabled collider box that the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (var c in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.collider).Where(c => c && c.enabled))
            {
                float near = 0, far = float.MaxValue;
                Vector3 p = c.transform.position;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = p[i] - c.size[i] / 2, hi = p[i] + c.size[i] / 2;
                    if (d == 0) { if (o < lo || o > hi) far = -1; continue; }
                    float toLow = (lo - o) / d, toHigh = (hi - o) / d;
                    near = Math.Max(near, Math.Min(toLow, toHigh));
                    far = Math.Min(far, Math.Max(toLow, toHigh));
                }
                if (near <= far && near < nearest) { nearest = near; hit.collider = c; }
            }
            return hit.collider;
        }
    }

    /// <summary>100 screen pixels to a world unit; screen (0,0) is at the camera, which looks along +z.</summary>
    public sealed class Camera : Component
    {
        /// <summary>
        /// The first active camera is taken whatever its tag; Unity returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
        public Vector3 ScreenToWorldPoint(Vector3 p) => new(transform.position.x + p.x / 100, transform.position.y + p.y / 100, p.z);
        public Ray ScreenPointToRay(Vector3 p) => new(ScreenToWorldPoint(new Vector3(p.x, p.y, transform.position.z)), Vector3.forward);
    }

    public sealed class AnimationState { public float speed = 1, length; }

    public sealed class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new();
        string defaultClip;
        internal string playing;
        /// <summary>
        /// An unknown clip name throws KeyNotFoundException here; Unity returns null.
        /// </summary>
        public AnimationState this[string name] => states[name];

        public void AddClip(string name, float length)
        {
            states[name] = new AnimationState { length = length };
            defaultClip ??= name;
        }

        public void Play() => Play(defaultClip);

        public void Play(string name)
        {
            playing = name;
            // An unknown clip throws here after playing is already set; Unity logs an error and
            // returns false.
            Engine.Say($"{this.name}: plays {name} at speed {states[name].speed:0.00}");
        }
    }

    public sealed class AudioClip : Object { }
    public class Texture : Object { }
    public sealed class Texture2D : Texture { }

    public sealed class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public void Play() => Engine.Say($"{name}: sound {clip} at pitch {pitch:0.00}");
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Say($"sound {clip} at {position}");
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public sealed class Material
    {
        public Texture mainTexture;
        public Color color = new(1, 1, 1, 1);
    }

    public sealed class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new();
    }

    public sealed class TextMesh : Component { public string text; }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Say("vibrate");
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Say(message?.ToString());
        public static void LogError(object message) => Engine.Say("error: " + message);
    }

    public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        static string persistentPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Goalkeeper");
        public static string dataPath = AppContext.BaseDirectory;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName => Engine.levels[loadedLevel].name;

        public static string persistentDataPath
        {
            get { System.IO.Directory.CreateDirectory(persistentPath); return persistentPath; }
            set => persistentPath = value;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void LoadLevel(string name) => LoadLevel(Engine.levels.FindIndex(l => l.name == name));
    }

    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;
        static float scale = 1;
        internal static float frameDelta;
        internal static bool inFixedStep;
        /// <summary>
        /// Stays the frame's time even inside FixedUpdate; Unity returns the fixed-step time there.
        /// </summary>
        public static float time { get; internal set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;

        public static float timeScale
        {
            get => scale;
            set { if (value < 0) Debug.LogError("Time.timeScale is out of range."); else scale = value; }
        }
    }

    public enum TouchPhase { Began, Moved }
    public enum KeyCode { KeypadPlus, KeypadMinus, KeypadMultiply }
    public struct Touch { public TouchPhase phase; public Vector2 position; }

    /// <summary>Set by the start for one frame.</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new();
        public static readonly HashSet<KeyCode> keys = new();
        public static int touchCount => touches.Count;
        public static Vector3 mousePosition => touches.Count > 0 ? touches[0].position : default(Vector3);
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The host's side: levels, the frame loop and calls into the scripts.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(string name, Action build)> levels = new();
        internal static readonly List<(Object obj, float due)> delayed = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
        internal static int? pending;
        internal static bool loading;
        static float fixedTime;

        public static void Say(string line) => Console.WriteLine(line);

        public static void SetLevels(params (string name, Action build)[] builders)
        {
            levels.Clear();
            levels.AddRange(builders);
        }

        /// <summary>Takes a built object and its children out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var o in go.Tree()) objects.Remove(o);
            return go;
        }

        public static void Frame()
        {
            Time.frameDelta = 0.02f * Time.timeScale;
            Time.time += Time.frameDelta;
            foreach (var c in Live().Where(c => !c.started)) if (c && c.gameObject.activeInHierarchy) { c.started = true; Call(c, "Start"); }
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Each("FixedUpdate");
                foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody).Where(b => b).ToList())
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
                Time.inFixedStep = false;
            }
            Each("Update");
            foreach (var r in routines.Where(r => r.due <= Time.time).ToList()) { routines.Remove(r); Step(r.owner, r.routine); }
            Each("LateUpdate");
            foreach (var d in delayed.Where(d => d.due <= Time.time).ToList()) { delayed.Remove(d); Remove(d.obj); }
            Input.touches.Clear();
            Input.keys.Clear();
            if (pending is int level) { pending = null; Load(level); }
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string method)
        {
            foreach (var c in Live()) if (c && c.started && c.gameObject.activeInHierarchy) Call(c, method);
        }

        static void Load(int level)
        {
            foreach (var o in objects.ToList()) Remove(o);
            routines.Clear();
            delayed.Clear();
            Application.loadedLevel = level;
            loading = true;
            levels[level].build();
            loading = false;
            // Scripts on inactive objects get Awake too; Unity leaves them until the object is
            // first active.
            foreach (var c in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Call(c, "Awake");
            Say("level " + levels[level].name + " loaded");
        }

        /// <summary>Calls a script's method by name, public or private; an IEnumerator it returns starts as a coroutine.</summary>
        internal static bool Call(MonoBehaviour c, string method, object arg = null)
        {
            var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null) return false;
            try
            {
                if (m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null) is IEnumerator routine) Step(c, routine);
            }
            catch (Exception e)
            {
                var error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.LogError($"{c.name}.{method}: {error.GetType().Name}: {error.Message}");
            }
            return true;
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner) return;
            try
            {
                // A routine started in Start or Update that yields null is resumed again in the
                // same frame, because Frame checks due routines after Update; Unity resumes it in
                // the next frame.
                if (routine.MoveNext()) routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
            }
            catch (Exception e) { Debug.LogError($"{owner.name}: {e.GetType().Name}: {e.Message}"); }
        }

        internal static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var o in go.Tree().ToList())
                {
                    o.destroyed = true;
                    objects.Remove(o);
                    o.components.ForEach(c => c.destroyed = true);
                }
                go.transform.parent = null;
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            var go = (GameObject)source.Copy();
            // The copy is shallow: each copied script's fields still point at the source's
            // objects, whereas Unity points references inside the copied tree at the copies.
            go.components = source.components.Select(c => (Component)c.Copy()).ToList();
            go.components.ForEach(c => c.gameObject = go);
            go.transform.children = new();
            go.transform.parent = parent;
            objects.Add(go);
            foreach (var child in source.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }
    }
}
