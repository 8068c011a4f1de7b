// Stand-in for the Unity engine: the host's side, the frame loop that calls the scripts' messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static string pending;
        static float clock;
        public static string scene { get; private set; }
        public static readonly List<Exception> errors = new List<Exception>();

        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;
        internal static void Load(string sceneName) => pending = sceneName;

        // Components on live objects that are active in the hierarchy.
        public static T[] All<T>() => GameObject.all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// One frame with these keys held: Awake and OnEnable of new scripts, Start, FixedUpdate and
        /// a physics step (none while time is frozen), Update, then destroys and a scene load.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour m in All<MonoBehaviour>()) Wake(m);
            foreach (MonoBehaviour m in All<MonoBehaviour>().Where(m => m.enabled && !m.started))
            {
                m.started = true;
                Send(m, "Start");
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Each("Update");

            foreach (var d in doomed.Where(d => d.time <= clock).ToArray())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            if (pending != null)
            {
                scene = pending;
                pending = null;
                foreach (GameObject g in GameObject.all.ToArray()) if (!g.destroyed && !g.transform.root.gameObject.kept) Kill(g);
                scenes[scene]();
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour m in All<MonoBehaviour>())
                if (m.started && m.enabled && m.gameObject.activeInHierarchy) Send(m, message);
        }

        static void Wake(MonoBehaviour m)
        {
            if (m.awoken || !m.gameObject.activeInHierarchy) return;
            m.awoken = true;
            Send(m, "Awake");
            if (m.enabled) Send(m, "OnEnable");
        }

        // Scripts of objects that became active wake or hear OnEnable; those that became inactive hear OnDisable.
        internal static void Activated(GameObject[] before, GameObject[] after)
        {
            foreach (MonoBehaviour m in after.Except(before).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
                if (!m.awoken) Wake(m);
                else if (m.enabled) Send(m, "OnEnable");
            foreach (MonoBehaviour m in before.Except(after).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
                if (m.awoken && m.enabled) Send(m, "OnDisable");
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, clock + t));

        static void Kill(Object obj)
        {
            var g = (GameObject)obj;
            g.transform.SetParent(null);
            foreach (Transform t in g.transform.Walk())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(k => k.destroyed = true);
                GameObject.all.Remove(t.gameObject);
            }
        }

        /// <summary>Unloads every object, kept ones too, and thaws time: a fresh start.</summary>
        public static void Clear()
        {
            GameObject.all.ToList().ForEach(Kill);
            doomed.Clear();
            errors.Clear();
            Debug.logged.Clear();
            Time.timeScale = 1;
        }

        /// <summary>Calls a message by name on the script's class or its bases; an exception is written out.</summary>
        public static void Send(Object target, string message, object argument = null)
        {
            MethodInfo method = null;
            for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) method = t.GetMethod(message, Members);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Console.Error.WriteLine(e.InnerException);
            }
        }

        static FieldInfo Field(Type t, string name) => t.GetField(name, Members) ?? Field(t.BaseType, name);

        /// <summary>Sets a serialized field, private ones too, as the inspector does.</summary>
        public static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);
        public static T Get<T>(object target, string field) => (T)Field(target.GetType(), field).GetValue(target);

        // As the engine's serializer does, a serialized field of a plain class type is never null.
        internal static void Serialize(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null && !f.FieldType.IsSubclassOf(typeof(Object)) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }
    }
}
