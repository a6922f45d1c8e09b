// Stand-in for the Unity engine (UnityEngine), not Unity itself: only the members this project calls, with the
// behaviour the scripts rely on (life cycle, coroutines, Invoke, scene objects), and the player loop that the
// host (example/) steps frame by frame. Nothing is rendered; what would reach the outside world prints a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            return ReferenceEquals(a, b) || ((a is null || a.destroyed) && (b is null || b.destroyed));
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original) {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Takes effect at once and never sends OnDestroy; Unity delays destruction until after the
        /// current Update loop and does send OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj) {
            obj.transform.SetParent(null, false);
            obj.DestroyTree();
        }

        // Active objects of type T, in the order their objects were made.
        public static T[] FindObjectsOfType<T>() where T : Component {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Every object gets a RectTransform here, whereas in Unity a plain GameObject has a
        /// Transform.
        /// </summary>
        public RectTransform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) {
            this.name = name;
            activeSelf = true;
            transform = new RectTransform();
            Attach(transform);
            all.Add(this);
        }

        /// <summary>
        /// Matches the whole name only; Unity's GameObject.Find also treats a name containing a
        /// slash as a path.
        /// </summary>
        public static GameObject Find(string name) {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// Activation only awakens components not yet awoken; Unity also sends OnEnable and
        /// OnDisable, which this stub never calls.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
            if (activeInHierarchy) {
                AwakeTree();
            }
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        IEnumerable<GameObject> Tree() {
            return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
        }

        void Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null) {
                behaviour.awoken = behaviour.started = false;
                PlayerLoop.behaviours.Add(behaviour);
                if (activeInHierarchy) {
                    behaviour.RunAwake();
                }
            }
        }

        void AwakeTree() {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
                behaviour.RunAwake();
            }
            foreach (Transform child in transform.children.ToArray()) {
                if (child.gameObject.activeSelf) {
                    child.gameObject.AwakeTree();
                }
            }
        }

        internal GameObject Copy(Transform parent) {
            GameObject copy = new GameObject(name);
            copy.activeSelf = false;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            // Components are copied with MemberwiseClone, so a clone shares each reference field,
            // such as a list, dictionary or delegate, with the original; Unity's Instantiate
            // copies by serialization, and fields it does not serialize start fresh.
            foreach (Component component in components.Where(c => c != transform)) {
                copy.Attach(component.Clone());
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Copy(copy.transform);
            }
            copy.SetActive(activeSelf);
            return copy;
        }

        internal void DestroyTree() {
            foreach (GameObject g in Tree().ToList()) {
                g.destroyed = true;
                all.Remove(g);
                foreach (Component component in g.components) {
                    component.destroyed = true;
                }
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public RectTransform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal Component Clone() {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public bool isActiveAndEnabled { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        internal void RunAwake() {
            if (!awoken) {
                awoken = true;
                SendMessage("Awake");
            }
        }

        // Unity finds message methods by name, whatever their access.
        internal void SendMessage(string methodName) {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null) {
                    method.Invoke(this, null);
                    return;
                }
            }
        }

        // Runs the routine at once up to its first yield, then once a frame as it asks.
        public void StartCoroutine(IEnumerator routine) {
            PlayerLoop.Routine running = new PlayerLoop.Routine { owner = this, routine = routine };
            if (running.Resume()) {
                PlayerLoop.routines.Add(running);
            }
        }

        // As Unity documents it: a name stops only coroutines started by that name (StartCoroutine(string)),
        // which nothing here does; those started from an IEnumerator run on.
        public void StopCoroutine(string methodName) {
        }

        public void Invoke(string methodName, float time) {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, methodName = methodName, due = PlayerLoop.time + time });
        }
    }

    // The player loop, stepped by the host one frame at a time (a stand-in's own member, not Unity's API).
    public static class PlayerLoop {
        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double due;

            public bool Resume() {
                if (!routine.MoveNext()) {
                    return false;
                }
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                due = time + (wait != null ? wait.seconds : 0);
                return true;
            }
        }

        internal class Invocation {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
        }

        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static double time;
        internal static string sceneToLoad;

        public static void Step(float seconds) {
            StartPending();
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
                if (behaviour.started && behaviour.isActiveAndEnabled) {
                    behaviour.SendMessage("Update");
                }
            }
            foreach (Routine running in routines.ToArray()) {
                // Only destruction drops an owner's coroutines here; Unity also stops them when
                // the owner's GameObject is deactivated.
                if (running.owner.destroyed) {
                    routines.Remove(running);
                } else if (running.due <= time + 1e-6 && !running.Resume()) {
                    routines.Remove(running);
                }
            }
            foreach (Invocation invocation in invokes.ToArray()) {
                if (invocation.due <= time + 1e-6) {
                    invokes.Remove(invocation);
                    if (!invocation.owner.destroyed) {
                        invocation.owner.SendMessage(invocation.methodName);
                    }
                }
            }
            if (sceneToLoad != null) {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject g in GameObject.all.ToArray()) {
                    g.DestroyTree();
                }
                behaviours.Clear();
                routines.Clear();
                invokes.Clear();
                SceneManagement.SceneManager.builders[scene]();
                StartPending();
            }
        }

        // Start runs once, in the order the behaviours were added, before their first active frame.
        static void StartPending() {
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
                if (behaviour.awoken && !behaviour.started && behaviour.isActiveAndEnabled) {
                    behaviour.started = true;
                    behaviour.SendMessage("Start");
                }
            }
        }
    }

    public static class Time {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }

        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept; Unity, given true, changes the
        /// local values so the world position stays.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays) {
            if (parent != null) {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null) {
                parent.children.Add(this);
            }
        }

        /// <summary>
        /// Looks at direct children by exact name only; Unity's Transform.Find also follows a
        /// slash-separated path.
        /// </summary>
        public Transform Find(string childName) {
            return children.FirstOrDefault(t => t.name == childName);
        }
    }

    public class RectTransform : Transform {
    }

    public struct Vector3 {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Color {
        public float r, g, b, a;
        public static readonly Color white = new Color(1, 1, 1);

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() {
            return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
        }
    }

    public class Material : Object {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string propertyName, Color color) {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName) {
            Color color;
            return colors.TryGetValue(propertyName, out color) ? color : Color.white;
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            if (!mute) {
                Console.WriteLine("music: " + clip.name + (loop ? " (loop)" : ""));
            }
        }

        public void PlayOneShot(AudioClip oneShot) {
            if (!mute) {
                Console.WriteLine("sound: " + oneShot.name);
            }
        }
    }

    public class AudioListener : Behaviour {
    }

    public class Rigidbody : Component {
        public bool isKinematic;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute {
    }

    // Art and sound files are not part of the project: a load gives a blank placeholder named by its path.
    public static class Resources {
        /// <summary>
        /// Unlike Unity, which returns null when no asset is at the path and hands back the same
        /// asset on repeated loads, this always makes a new object.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() {
            return new T { name = path };
        }
    }

    public static class Application {
        public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RacingGame");
        public static event Action quitting;

        public static void Quit() {
            Console.WriteLine("quit");
            if (quitting != null) {
                quitting();
            }
        }
    }

    // The phone's Java side: a call prints the method and its arguments.
    public class AndroidJavaObject {
        protected readonly string className;

        public AndroidJavaObject(string className) {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) {
            Console.WriteLine("java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) {
        }

        /// <summary>
        /// Reads no Java field: it returns an object named after the class and field, where Unity
        /// returns the static field's value.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
