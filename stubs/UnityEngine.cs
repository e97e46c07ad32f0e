// A plain stand-in for the Unity engine: no rendering, physics or audio output, only the object
// model, the messages and the frame loop that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original, null, original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Clone(original, parent, original.name + "(Clone)");
        }

        public static void Destroy(Object obj)
        {
            Engine.destroys.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Casts its argument to GameObject, so passing a component throws here, while Unity
            // keeps that component's GameObject.
            Engine.kept.Add((GameObject)target);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.ActiveComponents().OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// Sends no OnEnable on activation and wakes or disables only this object's own behaviours;
        /// Unity calls OnEnable and applies the change to the children's behaviours too.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == active)
                return;
            active = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                if (value)
                    Engine.Wake(behaviour);
                else if (behaviour.awoken && behaviour.enabled)
                    behaviour.Send("OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            Engine.Attach(this, component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            // Checks only the object's own active flag; Unity's GameObject.Find also skips objects
            // under an inactive parent.
            return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // Uses the same own-flag check as Find; in Unity, FindWithTag skips objects that are
            // inactive in the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            // Setting true sends no OnEnable in this stub; Unity calls OnEnable when an awake
            // behaviour is enabled on an active object.
            set
            {
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (isEnabled && !value && behaviour != null && behaviour.awoken && gameObject.active)
                    behaviour.Send("OnDisable");
                isEnabled = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.coroutines.Remove(routine);
        }

        // Calls a message such as Start or Update by name, private ones included; an exception is
        // logged and the frame goes on, as in the engine.
        internal void Send(string message)
        {
            MethodInfo method = Engine.Message(GetType(), message);
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;

        internal void Step()
        {
            if (!routine.MoveNext())
                Engine.coroutines.Remove(this);
            else if (routine.Current is WaitForSeconds wait)
                resumeAt = Time.time + wait.seconds;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The engine's own side, not an engine API: the scenes by build index, the mouse button and
    /// the frame loop, driven by the start and the tests.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool mouseButton;
        internal static bool down, up, loading;
        internal static int? pendingScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroys = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool held;

        /// <summary>
        /// One frame: the due Starts, Update, coroutines, LateUpdate, destroys, then a pending
        /// scene load.
        /// </summary>
        public static void Frame()
        {
            down = mouseButton && !held;
            up = !mouseButton && held;
            held = mouseButton;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            Each("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // A coroutine of an inactive object is paused here and resumes once the object is
                // active again; Unity stops a MonoBehaviour's coroutines when its GameObject is
                // deactivated.
                if (coroutine.owner.gameObject.active && Time.time >= coroutine.resumeAt)
                    coroutine.Step();
            }
            Each("LateUpdate");
            while (destroys.Count > 0)
            {
                Object obj = destroys[0];
                destroys.RemoveAt(0);
                Kill(obj);
            }
            if (pendingScene != null)
                Load(pendingScene.Value);
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return behaviour.awoken && behaviour.enabled && behaviour.gameObject.active;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && Live(behaviour))
                    behaviour.Send(message);
            }
        }

        static void Load(int index)
        {
            pendingScene = null;
            foreach (GameObject obj in objects.ToArray())
            {
                if (!kept.Contains(obj) && obj.transform.parent == null)
                    Kill(obj);
            }
            // Fields are set after AddComponent while the scene is built, so Awake waits for the
            // whole scene.
            loading = true;
            scenes[index]();
            loading = false;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                Wake(behaviour);
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                foreach (Transform child in gameObject.transform.children.ToArray())
                    Kill(child.gameObject);
                foreach (Component component in gameObject.components.ToArray())
                    Kill(component);
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                objects.Remove(gameObject);
                kept.Remove(gameObject);
            }
            else
            {
                Component component = (Component)obj;
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.awoken)
                {
                    if (behaviour.enabled && behaviour.gameObject.active)
                        behaviour.Send("OnDisable");
                    behaviour.Send("OnDestroy");
                }
                behaviours.Remove(behaviour);
                coroutines.RemoveAll(c => c.owner == behaviour);
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        internal static void Attach(GameObject gameObject, Component component)
        {
            component.gameObject = gameObject;
            gameObject.components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                behaviours.Add(behaviour);
                Wake(behaviour);
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (loading || behaviour.awoken || !behaviour.gameObject.active)
                return;
            behaviour.awoken = true;
            behaviour.Send("Awake");
        }

        internal static GameObject Clone(GameObject original, Transform parent, string name)
        {
            GameObject copy = new GameObject(name) { tag = original.tag, active = original.active };
            Transform from = original.transform, to = copy.transform;
            to.SetParent(parent);
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                    continue;
                Component clone = component.Copy();
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                    behaviour.awoken = behaviour.started = false;
                Attach(copy, clone);
            }
            foreach (Transform child in from.children)
                Clone(child.gameObject, to, child.gameObject.name);
            return copy;
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(o => o.active).SelectMany(o => o.components);
        }

        internal static MethodInfo Message(Type type, string name)
        {
            MethodInfo method;
            if (!messages.TryGetValue((type, name), out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, name)] = method;
            }
            return method;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// localPosition, localRotation and lossyScale are internal here, so game scripts cannot
        /// use them; in Unity they are public properties.
        /// </summary>
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Cannot be assigned here; in Unity, setting parent reparents as SetParent does.
        /// </summary>
        public Transform parent { get; private set; }

        internal Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), Vector3.Inverse(parent.lossyScale)); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * new Vector3(1, 0, 0); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        // Keeps the world position, rotation and scale.
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            localScale = parent == null ? worldScale : Vector3.Scale(worldScale, Vector3.Inverse(parent.lossyScale));
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Rotates by euler angles about the object's own axes.
        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }

    public static class Time
    {
        internal static float time;

        public static float deltaTime
        {
            get { return 1f / Application.targetFrameRate; }
        }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Engine.up;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (float)(random.Next() / (double)(int.MaxValue - 1));
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Kept in a file under the user's local application data folder, so values outlive the
    /// program.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-stand-in", "PlayerPrefs.txt");
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            return Prefs.TryGetValue(key, out value) ? value : 0;
        }

        /// <summary>
        /// Writes the file on every change; Unity keeps changes in memory until PlayerPrefs.Save is
        /// called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/<path>.txt beside the program.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only text files are read, and any T other than TextAsset gives null; Unity's
            // Resources.Load loads assets of any type.
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        English,
        Japanese,
    }

    public static class Application
    {
        /// <summary>
        /// Set to 60 here, where Unity's default is -1, the platform's own rate. It also fixes
        /// every frame's length, through Time.deltaTime, at 1/60 s, whereas Unity measures each
        /// frame's real length.
        /// </summary>
        public static int targetFrameRate = 60;

        // Taken from the environment's LANG.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG"))
                    return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh"))
                    return SystemLanguage.Chinese;
                return lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
            }
        }

        // The browser is a host program, not rebuilt: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Empty in this stub, so no state changes; Unity's Animator switches to the named state.
        /// </summary>
        public void Play(string stateName)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    // No audio output: a source only keeps its settings and whether it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Stays true until Stop even for a clip that does not loop; Unity's isPlaying turns
            // false when the clip ends.
            isPlaying = enabled;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class Rigidbody : Component
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();

        // Each copy gets its own material, as renderer.material does in the engine.
        internal override Component Copy()
        {
            MeshRenderer copy = (MeshRenderer)base.Copy();
            copy.material = new Material { mainTexture = material.mainTexture };
            return copy;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Plays until Stop in this stub; a Unity particle system that does not loop stops on
            // its own after its duration.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;

        public Transform rectTransform
        {
            // Gives the plain Transform; Unity's rectTransform on a UI graphic is a RectTransform.
            get { return transform; }
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
