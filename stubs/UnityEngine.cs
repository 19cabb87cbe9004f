// Stand-in for the UnityEngine game engine (core): objects, components, transforms, the frame loop with
// coroutines, scenes, taps, input, time, PlayerPrefs and the small value types. Only the members that src/,
// the host and the tests call, each doing the engine's work plainly; nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Equals compares references only, so a destroyed object's Equals(null) gives false here,
        /// unlike Unity, where Equals goes through the same null check as == and gives true.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone(original);
            clone.transform.position = position;
            return clone;
        }
        /// <summary>
        /// The object and its children are destroyed at once, and OnDestroy runs during this call,
        /// unlike Unity, which delays Destroy until the end of the current frame.
        /// </summary>
        public static void Destroy(GameObject go) => Engine.DestroyObject(go);
        public static void DontDestroyOnLoad(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, isAsset;

        /// <summary>
        /// Added components are not awoken here; their Awake waits for the next AwakeActive, which
        /// Instantiate, AddComponent, SetActive or a scene load makes. Unity instead runs Awake
        /// during the constructor on an active object.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.Attach(this, components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Engine.Attach(this, (Component)Activator.CreateInstance(type, true));
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && !isAsset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Turning an object on or off only stops its coroutines or awakes new behaviours; no
        /// OnEnable or OnDisable is sent, unlike Unity, which sends them.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy) Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            if (!was && activeInHierarchy) Engine.AwakeActive();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            T component = Engine.Attach(this, new T());
            if (activeInHierarchy) Engine.AwakeActive();
            return component;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }
        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null) coroutine.done = true;
            Engine.coroutines.Remove(coroutine);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == (object)this)) c.done = true;
            Engine.coroutines.RemoveAll(c => c.owner == (object)this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
        internal bool done;
    }
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is the parent's position plus the local position, so a parent's scale
            // and rotation are ignored, unlike Unity, which applies both.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
        public void SetAsFirstSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Camera : Behaviour
    {
        // A plain mapping: screen coordinates are world coordinates relative to the camera.
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub; Unity stores the parameter on the animator controller.
        /// </summary>
        public void SetInteger(string name, int value) { }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing in this stub; Unity starts emitting particles.
        /// </summary>
        public void Play() { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Debug.Log("Sound: " + clip?.name);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("Sound: " + clip?.name);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, Escape }
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.heldKey == key && Engine.heldLastFrame != key;
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android }
    public static class Application
    {
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quit = true;
        }
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    // Kept in a file in the folder the program runs from, so progress survives a restart.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                    values[pair[0]] = pair[1];
            return values;
        }
        public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Values()[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => Values().TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values()[key] = value;
        public static void DeleteAll() => Values().Clear();
        public static void Save() => File.WriteAllLines(file, Values().Select(p => p.Key + "\t" + p.Value));
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => 0;
    }

    /// <summary>
    /// The engine's part that the scenes cannot see: the frame loop, scene loading, taps and held keys.
    /// The start program and the tests drive it.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 1f / 30f;
        public static bool quit;
        public static KeyCode heldKey;
        internal static KeyCode heldLastFrame;
        internal static double scaledTime;
        internal static int frameCount;
        internal static bool building;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
        static object pendingScene;

        public static void AddScene(int index, string name, Action build)
        {
            scenes.RemoveAll(s => s.index == index);
            scenes.Add((index, name, build));
        }

        /// <summary>Every live object of the scene, in creation order.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.isAsset);

        /// <summary>Marks an object as an asset (a prefab): it is not in the scene and only its clones are.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isAsset = true;
            return go;
        }

        /// <summary>Loads a scene at once, as the engine does at start.</summary>
        public static void LoadScene(object scene)
        {
            foreach (GameObject root in objects.Where(o => !o.kept && o.transform.parent == null).ToList()) DestroyObject(root);
            var entry = scenes.FirstOrDefault(s => s.index.Equals(scene) || s.name.Equals(scene));
            if (entry.build == null)
            {
                Debug.Log("Scene '" + scene + "' is not in the build: loaded empty");
                return;
            }
            building = true;
            try { entry.build(); }
            finally { building = false; }
            AwakeActive();
        }
        internal static void RequestScene(object scene) => pendingScene = scene;

        /// <summary>Runs one frame: Start, Update, coroutines, tweens, then a requested scene load.</summary>
        public static void Frame()
        {
            frameCount++;
            float delta = frameTime * Time.timeScale;
            scaledTime += delta;
            StartNew();
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && frameCount >= c.resumeFrame && scaledTime >= c.resumeAt - 1e-6) Step(c);
            LeanTween.Advance(delta);
            List<Action> actions = nextFrame.ToList();
            nextFrame.Clear();
            actions.ForEach(a => a());
            heldLastFrame = heldKey;
            if (pendingScene != null)
            {
                object scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>Runs frames for that much game time, without sleeping.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++) Frame();
        }

        /// <summary>The active object of that name (or any, with inactiveToo); the name may be a path, Parent/Child.</summary>
        public static GameObject Find(string path, bool inactiveToo = false)
        {
            string[] parts = path.Split('/');
            return Objects.FirstOrDefault(o => (inactiveToo || o.activeInHierarchy) && PathEnds(o.transform, parts));
        }
        static bool PathEnds(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != parts[i]) return false;
            return true;
        }

        /// <summary>A tap: the Start calls due, which the engine makes before it delivers input; the object's
        /// pointer-click handlers, then its enabled Button; then one frame.</summary>
        public static void Tap(GameObject target)
        {
            StartNew();
            foreach (IPointerClickHandler handler in target.components.OfType<IPointerClickHandler>().ToList())
                if (!(handler is Behaviour b) || b.enabled) handler.OnPointerClick(new PointerEventData());
            Button button = target.GetComponent<Button>();
            if (button != null && button.enabled) button.onClick.Invoke();
            Frame();
        }
        public static bool Tap(string path)
        {
            GameObject target = Find(path);
            if (target is null) return false;
            Tap(target);
            return true;
        }

        /// <summary>Ends the run: every object is destroyed and time starts again, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) DestroyObject(root);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            nextFrame.Clear();
            LeanTween.Advance(0);
            pendingScene = null;
            quit = false;
            heldKey = heldLastFrame = KeyCode.None;
            Time.timeScale = 1f;
        }

        internal static void Later(Action action) => nextFrame.Add(action);

        internal static T Attach<T>(GameObject go, T component) where T : Component
        {
            component.owner = go;
            go.components.Add(component);
            if (component is MonoBehaviour b) behaviours.Add(b);
            return component;
        }

        static void StartNew()
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.destroyed && b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        internal static void AwakeActive()
        {
            if (building) return;
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        internal static void Step(Coroutine c)
        {
            if (c.owner.destroyed || !c.routine.MoveNext())
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.resumeFrame = frameCount + 1;
            c.resumeAt = scaledTime + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static void Send(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            method?.Invoke(b, null);
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyObject(child.gameObject);
            foreach (Component c in go.components.ToList()) DestroyComponent(c);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                behaviours.Remove(b);
                if (b.awoken) Send(b, "OnDestroy");
            }
            coroutines.RemoveAll(co => co.owner == (object)c);
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(original, original.transform.parent, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            AwakeActive();
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : ""), source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            foreach (Component c in source.components.Skip(1)) map[c] = Attach(copy, (Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Copies the serialized fields; a field that points into the cloned hierarchy points to the copy.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform) return;
            // Only references to engine objects, arrays and generic lists are remapped or copied.
            // Any other class in a field is shared with the original, unlike Unity, which
            // deep-copies serializable class fields. Static fields are skipped here because
            // BindingFlags.Instance leaves them out. Fields marked NonSerialized are still copied,
            // which Unity does not do.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.Advertisements { }
namespace UnityEngine.Purchasing { }
