// Stand-in for the Unity engine (UnityEngine): objects, components and the player loop, written for
// this project from what its scripts call. It renders nothing, plays no sound and simulates no
// physics; it keeps the values the scripts set and runs Awake, OnEnable, Start, Update, OnGUI,
// OnDisable, coroutines, delayed destruction and scene loads the way the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.Clone(null, copies);
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                behaviour.Remap(copies);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Refresh(copy);
            return copies[original];
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.doomed.Add(new KeyValuePair<Object, double>(obj, Engine.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).transform.root().gameObject.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";

        public bool activeSelf { get; private set; }

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            Type kind = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)Activator.CreateInstance(kind);
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components.Where(t => t != kind))
            {
                AddComponent(type);
            }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only an exact name matches in this stub; Unity's GameObject.Find also accepts a
        /// hierarchy path such as "Canvas/HUD".
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Any string works as a tag in this stub, so an undefined tag gives null; Unity throws for
        /// a tag missing from the project's tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        /// <summary>
        /// This stub also searches inactive children; Unity's GetComponentInChildren skips inactive
        /// objects unless includeInactive is true.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
        }

        /// <summary>Calls the named method on every script of this object, as physics does for triggers.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no script takes is dropped silently here; Unity's SendMessage logs an
            // error by default when nothing receives it.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            copies[this] = copy;
            foreach (Component component in components)
            {
                Component twin = component.Copy(copy);
                copies[component] = twin;
                copy.components.Add(twin);
            }
            copy.transform = (Transform)copies[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(copy.transform);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform, copies);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        internal virtual Component Copy(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;

        /// <summary>
        /// The routine starts here whatever the object's state, and nothing is returned; Unity's
        /// StartCoroutine returns a Coroutine and will not start one on an inactive object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal override Component Copy(GameObject owner)
        {
            var copy = (MonoBehaviour)base.Copy(owner);
            copy.awoken = copy.running = copy.started = false;
            return copy;
        }

        /// <summary>Points references into the copied object at their copies, as Instantiate does.</summary>
        internal void Remap(Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object copy;
                    if (field.GetValue(this) is Object value && copies.TryGetValue(value, out copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;

        /// <summary>
        /// Position and rotation are stored as set and do not follow the parent; in Unity, moving
        /// or turning a parent moves and turns its children too.
        /// </summary>
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                Engine.Refresh(gameObject);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }

        internal Transform root()
        {
            return parent == null ? this : parent.root();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's side of the stand-in: it builds scenes through SceneBuilder, runs frames and
    /// presses keys, where Unity's player would.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static double now;
        static int frame;
        static bool building;
        internal static string pendingScene;

        /// <summary>Builds the named scene's objects; called for the first scene and every load.</summary>
        public static Action<string> SceneBuilder;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Forgets every object, saved value and setting, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList())
            {
                DestroyNow(o);
            }
            doomed.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            AudioListener.pause = false;
            Input.pressed.Clear();
            now = 0;
            pendingScene = null;
            QuitRequested = false;
        }

        /// <summary>Unloads every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                DestroyNow(o);
            }
            Application.loadedLevelName = name;
            building = true;
            SceneBuilder(name);
            building = false;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
            {
                Refresh(o);
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        /// <summary>One frame of the player loop, of the given length in unscaled seconds.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Input.down = new HashSet<KeyCode>(Input.pressed);
            Input.pressed.Clear();
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.running && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.running && b.started)
                {
                    Call(b, "Update");
                }
            }
            foreach (Routine r in routines.Where(r => r.frame < frame && r.at <= now + 1e-6).ToList())
            {
                if (routines.Contains(r))
                {
                    Step(r);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.running)
                {
                    Call(b, "OnGUI");
                }
            }
            foreach (var d in doomed.Where(d => d.Value <= now + 1e-6).ToList())
            {
                doomed.Remove(d);
                DestroyNow((GameObject)d.Key);
            }
            Input.down.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            // Any other yielded value, including a nested IEnumerator, only waits one frame here;
            // Unity runs a yielded IEnumerator as a nested coroutine and resumes once it ends.
            var wait = r.body.Current as WaitForSeconds;
            r.at = now + (wait != null ? wait.seconds : 0);
            r.frame = frame;
            routines.Add(r);
        }

        /// <summary>Runs Awake, OnEnable and OnDisable for the object and its children as their state asks.</summary>
        internal static void Refresh(GameObject o)
        {
            if (building || o == null)
            {
                return;
            }
            bool active = o.activeInHierarchy;
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (active && b.enabled && !b.running)
                {
                    b.running = true;
                    Call(b, "OnEnable");
                }
                else if ((!active || !b.enabled) && b.running)
                {
                    b.running = false;
                    if (!active)
                    {
                        routines.RemoveAll(r => r.owner == b);
                    }
                    Call(b, "OnDisable");
                }
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                Refresh(child.gameObject);
            }
        }

        /// <summary>
        /// No OnDestroy is sent in this stub; Unity calls OnDestroy on the scripts of a destroyed
        /// object.
        /// </summary>
        static void DestroyNow(GameObject o)
        {
            if (o.destroyed)
            {
                return;
            }
            o.SetActive(false);
            foreach (Transform child in o.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            if (o.transform.parent != null)
            {
                o.transform.parent.children.Remove(o.transform);
            }
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo method;
            string key = b.GetType().FullName + "." + name + args.Length;
            if (!methods.TryGetValue(key, out method))
            {
                method = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        /// <summary>Like Unity's console: a script's exception is written out and the loop goes on.</summary>
        static void Report(Exception e)
        {
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }
    }
}
