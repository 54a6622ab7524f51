// Stand-in for the Unity engine's object model and player loop (UnityEngine,
// UnityEngine.SceneManagement): objects, components, transforms, messages sent by name,
// coroutines, scene loading and the frame loop. Plain: only what the game and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }
        internal virtual bool IsDestroyed => destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.IsDestroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be cloned in this stub: a component fails the cast and throws,
        /// where Unity copies the component's object and returns the copy's component. The copy
        /// also keeps the same name, where Unity appends (Clone).
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone(null);

        /// <summary>
        /// Destruction here is immediate and applies only to GameObjects, and a component passed in
        /// is ignored. Unity defers destruction to the end of the frame and removes a component
        /// passed to it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
                go.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, prefab;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            StandIn.Engine.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            MonoBehaviour[] subtree = GetComponentsInChildren<MonoBehaviour>(true);
            bool[] was = subtree.Select(b => b.gameObject.activeInHierarchy).ToArray();
            active = value;
            for (int i = 0; i < subtree.Length; i++)
                if (was[i] != subtree[i].gameObject.activeInHierarchy)
                    StandIn.Engine.Switch(subtree[i], !was[i]);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is MonoBehaviour behaviour)
                StandIn.Engine.Register(behaviour);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Subtree().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));

        /// <summary>
        /// The whole name is matched only; Unity also reads a name with slashes as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => StandIn.Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// Children go first, and awake, enabled behaviours of an active object get OnDisable. No
        /// OnDestroy is sent here, which Unity does send.
        /// </summary>
        internal void DestroyNow()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                if (activeInHierarchy) StandIn.Engine.Switch(b, false);
            StandIn.Engine.objects.Remove(this);
            transform.SetParent(null);
            destroyed = true;
        }

        // A copy of this object and its children with copies of their components, as Unity's
        // Instantiate makes from a prefab or a scene object.
        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.components.Clear();
            foreach (Component c in components)
            {
                Component cc = c.Copy();
                copy.Attach(cc);
                if (cc is Transform t) copy.transform = t;
            }
            copy.transform.SetParent(parent);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Clone(copy.transform);
            foreach (MonoBehaviour b in copy.GetComponents<MonoBehaviour>())
                StandIn.Engine.Register(b);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool IsDestroyed => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    // World pose only: a child keeps its own position when its parent moves.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        List<Transform> Siblings => parentTransform?.children ?? StandIn.Engine.objects.Select(o => o.transform).Where(t => t.parent == null).ToList();
        public int GetSiblingIndex() => Siblings.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, where Unity reorders it among the scene's roots.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Max(0, Math.Min(index, parentTransform.children.Count)), this);
        }

        internal override Component Copy()
        {
            var copy = (Transform)MemberwiseClone();
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax = new Vector2(1, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            routines.Add(coroutine);
            if (!coroutine.Step()) routines.Remove(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => routines.Remove(routine);
        public void StopAllCoroutines() => routines.Clear();

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)MemberwiseClone();
            copy.awoken = copy.started = false;
            copy.routines = new List<Coroutine>();
            return copy;
        }
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        float until;
        int frame;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        internal bool Ready(bool endOfFrame)
        {
            object wait = routine.Current;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= until;
            if (wait is WWW www) return www.isDone;
            // Any other yielded value, a nested IEnumerator or Coroutine included, waits one frame
            // here; Unity waits until that routine ends.
            return StandIn.Engine.frameCount > frame;
        }

        // Runs to the next yield; false when the routine has ended.
        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            frame = StandIn.Engine.frameCount;
            if (routine.Current is WaitForSeconds w) until = Time.time + w.seconds;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> build = new List<KeyValuePair<string, Action>>();
        static int pending = -1;
        static Scene active;

        // Stand-in for the build settings: the scene's name and the code that lays it out.
        public static void AddToBuild(string name, Action layout) => build.Add(new KeyValuePair<string, Action>(name, layout));

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        /// <summary>
        /// An unknown name gives index -1, which clears any pending load and loads nothing, without
        /// the error Unity logs.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = build.FindIndex(s => s.Key == sceneName);
        public static Scene GetActiveScene() => active;

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            foreach (GameObject go in StandIn.Engine.objects.Where(o => o.transform.parent == null && !o.keep).ToArray())
                go.DestroyNow();
            active = new Scene { name = build[index].Key };
            StandIn.Engine.building = true;
            build[index].Value();
            StandIn.Engine.building = false;
            foreach (MonoBehaviour b in StandIn.Engine.behaviours.ToArray())
                if (!b.awoken && b.gameObject.activeInHierarchy) StandIn.Engine.Switch(b, true);
        }
    }
}

namespace StandIn
{
    // Plays Unity's player loop: one fixed step of 0.02 s a frame, paced to real time.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool building;
        internal static int frameCount;
        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> Objects => objects;

        // Makes a prefab: kept out of the scene until instantiated.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        internal static void Register(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (!building && b.gameObject.activeInHierarchy) Switch(b, true);
        }

        internal static void Switch(MonoBehaviour b, bool on)
        {
            if (on && !building)
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
            }
            else if (!on && b.awoken)
            {
                if (b.enabled) Send(b, "OnDisable");
                b.routines.Clear();
            }
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            string key = b.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void SendAll(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                if (b.enabled && go.activeInHierarchy) Send(b, message, arg);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            behaviours.RemoveAll(b => b.gameObject.destroyed);
            return behaviours.ToArray().Where(b => b.enabled && b.awoken && b.gameObject.activeInHierarchy);
        }

        static void Phase(string message)
        {
            foreach (MonoBehaviour b in Live()) Send(b, message);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (MonoBehaviour b in Live())
                foreach (Coroutine c in b.routines.ToArray())
                    if (b.routines.Contains(c) && c.Ready(endOfFrame) && !c.Step())
                        b.routines.Remove(c);
        }

        public static void Frame()
        {
            var watch = Stopwatch.StartNew();
            SceneManager.LoadPending();
            Input.BeginFrame();
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // Update and LateUpdate see this same fixed step as deltaTime, where Unity gives them
            // the measured frame time.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            if (Time.timeScale > 0)
            {
                Phase("FixedUpdate");
                Physics.Step();
            }
            Phase("Update");
            Resume(false);
            Phase("LateUpdate");
            Resume(true);
            Time.time += Time.deltaTime;
            frameCount++;
            int rest = 20 - (int)watch.ElapsedMilliseconds;
            if (rest > 0) Thread.Sleep(rest);
        }

        // Ends a run: every object goes, kept ones too, as when the player closes.
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray())
                go.DestroyNow();
            behaviours.Clear();
            QuitRequested = false;
            Time.timeScale = 1;
        }
    }
}
