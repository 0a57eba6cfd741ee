// Stand-in for the Unity engine's objects, components, behaviours and transforms, and for the frame
// loop that Unity runs. Loop is the one API that Unity doesn't have: the host and the tests drive
// frames, input and scene building through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object o) => Loop.destroyQueue.Add(o);

        /// <summary>
        /// Only a GameObject can be cloned in this stub: a component passed in fails the cast.
        /// Unity instead clones the component's GameObject and returns the copy's matching
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)Loop.Clone((GameObject)(Object)original, ((GameObject)(Object)original).transform.position, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Loop.Clone((GameObject)(Object)original, position, rotation);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, where Unity gives a plain Transform to
            // objects outside a UI layout.
            transform = new RectTransform();
            Attach(transform);
            Loop.objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (!Loop.building) Loop.Print("active " + name + ": " + value);
            if (value) Loop.Wake(this); else Loop.Halt();
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Loop.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Loop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        public void SendMessage(string methodName, object value)
        {
            // A message that no script handles is ignored silently here, where Unity's SendMessage
            // by default logs an error when there is no receiver.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Loop.Call(b, methodName, new object[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Loop.Resume(new Loop.Routine { owner = this, body = routine });

        public void Invoke(string methodName, float time) =>
            Loop.timers.Add(new Loop.Routine { owner = this, method = methodName, due = Loop.now + time });

        public void CancelInvoke(string methodName) => Loop.timers.RemoveAll(t => t.owner == this && t.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // The world position only adds up the parents' positions, leaving out their rotation
            // and scale, which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 keep = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = keep;
        }

        /// <summary>
        /// Only a direct child with an exactly matching name is found, where Unity also reads a
        /// path such as "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public static class Loop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double due;
            public int frame;
        }

        /// <summary>The host's scene builder: it creates the objects of the named scene.</summary>
        public static Action<string> BuildScene;
        public static IEnumerable<GameObject> Objects => objects;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Routine> routines = new List<Routine>(), timers = new List<Routine>();
        internal static bool building;
        internal static string sceneToLoad;
        internal static double now;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Keeps an object and its children out of the scene: nothing runs on it until it is instantiated.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        /// <summary>Sets what Input holds: the touches last for the next frame.</summary>
        public static void SetInput(Vector3 mousePosition, params Touch[] touches)
        {
            Input.mousePosition = mousePosition;
            Input.touches = touches;
        }

        public static void Frame()
        {
            frame++;
            // Each frame here is a fixed sixtieth of a second times timeScale, where Unity uses
            // the measured time between frames.
            Time.deltaTime = Time.timeScale / 60f;
            now += Time.deltaTime;
            foreach (MonoBehaviour b in Running()) Begin(b);
            foreach (MonoBehaviour b in Running()) if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update");
            foreach (Routine t in timers.ToList())
                if (t.due <= now + 1e-6 && timers.Remove(t) && Alive(t.owner)) Call(t.owner, t.method);
            foreach (Routine r in routines.ToList())
                if (!(r.body.Current is WaitForEndOfFrame) && r.frame < frame
                    && (!(r.body.Current is WaitForSeconds) || r.due <= now + 1e-6)) Resume(r);
            foreach (Routine r in routines.ToList()) if (r.body.Current is WaitForEndOfFrame) Resume(r);
            Input.touches = new Touch[0];
            foreach (Object o in destroyQueue.ToList()) Kill(o);
            destroyQueue.Clear();
            Halt();
            if (sceneToLoad != null) Load();
        }

        static void Load()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.ToList()) Kill(go);
            routines.Clear();
            timers.Clear();
            building = true;
            BuildScene?.Invoke(name);
            building = false;
            foreach (GameObject go in objects.ToList()) Wake(go);
            foreach (MonoBehaviour b in Running()) Begin(b);
        }

        static List<MonoBehaviour> Running() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Begin(MonoBehaviour b)
        {
            if (b.started || b.destroyed) return;
            b.started = true;
            Call(b, "Start");
        }

        static bool Alive(MonoBehaviour b) => b && b.gameObject && b.gameObject.activeInHierarchy;

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy || building) return;
            foreach (Component c in go.components.ToList())
                if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>Stops the coroutines and Invokes of objects that are inactive or destroyed.</summary>
        internal static void Halt()
        {
            routines.RemoveAll(r => !Alive(r.owner));
            timers.RemoveAll(t => !Alive(t.owner));
        }

        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (!Alive(r.owner)) return;
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Print("log " + e.GetType().Name + ": " + e.Message);
                return;
            }
            r.frame = frame;
            if (r.body.Current is WaitForSeconds w) r.due = now + w.seconds;
            routines.Add(r);
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is Component c) { c.gameObject.components.Remove(c); return; }
            GameObject go = (GameObject)o;
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
            foreach (Component comp in go.components) comp.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion? rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation ?? original.transform.rotation;
            // Every instance field, private ones included, is copied, with references into the
            // copied objects remapped. Unity copies only serialized fields.
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform))
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object v = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, v != null && map.TryGetValue(v, out object mapped) ? mapped : v);
                        }
            Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject o, Dictionary<object, object> map)
        {
            GameObject c = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
            map[o] = c;
            map[o.transform] = c.transform;
            c.transform.localPosition = o.transform.localPosition;
            c.transform.localScale = o.transform.localScale;
            c.transform.rotation = o.transform.rotation;
            ((RectTransform)c.transform).sizeDelta = ((RectTransform)o.transform).sizeDelta;
            foreach (Component comp in o.components.Where(x => !(x is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(comp.GetType());
                c.Attach(n);
                map[comp] = n;
            }
            foreach (Transform child in o.transform.children) Copy(child.gameObject, map).transform.SetParent(c.transform, false);
            return c;
        }

        /// <summary>Calls a method found by name, private ones too, as SendMessage does; an exception is logged, as Unity does.</summary>
        public static void Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
                methods[(type, method)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
            try
            {
                m?.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Print("log " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void Print(string line) => Console.WriteLine(line);
    }
}
