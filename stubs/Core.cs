// Stand-in for the engine's object model and frame loop (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, Time, WaitForSeconds, Application, PlayerPrefs, Debug).
// The start and the tests drive it through Engine: a fixed time step, Start before the first
// Update, triggers, Update, then due Invokes and coroutines, then destroys and scene loads at the end
// of the frame. What a player would see or hear is printed through Engine.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float TimeStep = 1f / 30;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static int Frame { get; private set; }
        internal static bool quiet;

        public static IEnumerable<T> FindAll<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        public static void Log(string line)
        {
            if (!quiet) Console.WriteLine($"[{Time.time:0.00}] {line}");
        }

        /// <summary>Forgets every object, routine, stored pref and the time: a new run.</summary>
        public static void Reset()
        {
            objects.Clear(); routines.Clear(); toDestroy.Clear(); touching.Clear();
            Frame = 0; Time.time = 0; PlayerPrefs.ints.Clear();
            SceneManagement.SceneManager.Reset();
            GvrHead.deviceRotation = Quaternion.identity;
        }

        public static void Step()
        {
            Frame++;
            Time.deltaTime = TimeStep;
            Time.time = (float)(Frame * (double)TimeStep);
            List<MonoBehaviour> live;
            do
            {
                live = FindAll<MonoBehaviour>().Where(b => b.enabled && !b.started).ToList();
                foreach (MonoBehaviour b in live) { b.started = true; b.Call("Start"); }
            } while (live.Count > 0);
            Physics.Triggers();
            foreach (MonoBehaviour b in FindAll<MonoBehaviour>())
                if (b.enabled && b.started && !b.gameObject.destroyed) b.Call("Update");
            foreach (Routine r in routines.ToList())
                if (!r.owner.gameObject.destroyed && Frame >= r.frame && Time.time >= r.until) r.Resume();
            routines.RemoveAll(r => r.done || r.owner.gameObject.destroyed);
            foreach (GameObject o in toDestroy) o.Remove();
            toDestroy.Clear();
            SceneManagement.SceneManager.EndOfFrame();
        }
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public int frame;
        public float until;
        public bool done;

        public void Resume()
        {
            if (!body.MoveNext()) { done = true; return; }
            frame = Engine.Frame + 1;
            until = body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    /// <summary>
    /// Unlike Unity, which overloads == so that a destroyed object equals null, this stub has no
    /// such operator, so a destroyed object never compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Log($"{copy.name} made at {position}");
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.Log($"{obj.name} removed");
            // Unity's Destroy also takes a component; here anything but a GameObject fails the
            // cast and throws.
            Engine.toDestroy.Add((GameObject)obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Log($"{obj.name} removed");
            ((GameObject)obj).Remove();
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        internal bool destroyed, kept;
        private bool active = true;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && !destroyed && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value) Engine.Log($"{name} {(value ? "shown" : "hidden")}");
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            (c as MonoBehaviour)?.Call("Awake");
            return c;
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject Copy(GameObject newParent)
        {
            GameObject copy = new GameObject(newParent == null ? name + "(Clone)" : name) { layer = layer, active = active, parent = newParent };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Where(c => !(c is Transform)))
                copy.Attach(c.Clone());
            foreach (GameObject child in children)
                copy.children.Add(child.Copy(copy));
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (GameObject child in children) child.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value) Engine.Log($"{name}: {GetType().Name} {(value ? "on" : "off")}");
                isEnabled = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }

        /// <summary>Runs the routine now up to its first yield; it ends with this object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity stops an object's coroutines when the object is deactivated; here a routine
            // keeps running while its object is inactive and ends only when the object is
            // destroyed.
            Routine r = new Routine { owner = this, body = routine };
            Engine.routines.Add(r);
            r.Resume();
            return new Coroutine();
        }

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        private IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public Transform GetChild(int index) => gameObject.children[index].transform;

        public void SetParent(Transform newParent)
        {
            // Unlike Unity, a child here keeps its own world position and does not follow the
            // parent when the parent moves; a null parent throws instead of unparenting.
            gameObject.parent = newParent.gameObject;
            newParent.gameObject.children.Add(gameObject);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Setting this changes nothing in this stub; frames always advance by 1/30 s.
        /// </summary>
        public static int targetFrameRate = -1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Unlike Unity, prefs live only in memory and are lost at each Reset.
        /// </summary>
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Debug
    {
        /// <summary>An editor gizmo: the player never sees it.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
