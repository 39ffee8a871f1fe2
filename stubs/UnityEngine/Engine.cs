// Stand-in for the Unity player loop (not Unity itself). The host builds each scene when asked, then calls
// Frame once a frame with the real time that passed; scripts get Awake, OnEnable, Start, Update,
// coroutines and LateUpdate in creation order, and Destroy and LoadLevel take effect at the frame's end.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static bool loading;
        internal static string pendingLevel;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> sceneBuilder;
        public static int frameCount;
        /// <summary>Exceptions thrown by scripts, which the engine logs and survives.</summary>
        public static int errors;

        /// <summary>Every live object in the scene, in creation order.</summary>
        public static IEnumerable<GameObject> sceneObjects { get { return objects.Where(o => !o.destroyed); } }

        /// <summary>Marks an object and its children as a prefab: kept out of the scene, it only serves Instantiate.</summary>
        public static GameObject Prefab(GameObject root)
        {
            root.asset = true;
            objects.Remove(root);
            foreach (Component c in root.components) if (c is Behaviour b) behaviours.Remove(b);
            foreach (Transform child in root.transform.children) Prefab(child.gameObject);
            return root;
        }

        /// <summary>Drops every object, even the kept ones, and restarts time: a new start of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Remove(go);
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            touching.Clear();
            pendingLevel = null;
            frameCount = errors = 0;
            Time.Reset();
            Input.Reset();
            Application.quitRequested = false;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.kept && go.transform.parent == null) Remove(go);
            Application.loadedLevelName = name;
            int first = behaviours.Count;
            loading = true;
            try { sceneBuilder(name); }
            finally { loading = false; }
            foreach (Behaviour b in behaviours.Skip(first).ToArray()) if (b.go.activeInHierarchy) Wake(b);
        }

        public static void Frame(float realDeltaTime)
        {
            frameCount++;
            Time.Advance(realDeltaTime);
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Behaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.awoken || !Live(b)) continue;
                    b.started = any = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours.ToArray()) if (b.started && Live(b)) Call(b, "Update");
            foreach (Behaviour b in behaviours.ToArray())
            {
                // An inactive object's coroutines are only skipped here, and they resume if it is
                // activated again; Unity stops every coroutine of an object when that object is
                // deactivated.
                if (!(b is MonoBehaviour m) || m.routines.Count == 0 || !m.go.activeInHierarchy) continue;
                foreach (MonoBehaviour.Routine r in m.routines.ToArray())
                    if (r.frame < frameCount && Time.time >= r.wakeAt && !m.destroyed && !Step(m, r)) m.routines.Remove(r);
            }
            // Triggers are checked once a frame, after Update and coroutines, for any pair in
            // which one collider is a trigger. Unity checks them in its physics step before
            // Update, and only when one of the pair has a Rigidbody. It also sends OnTriggerStay
            // and OnTriggerExit, which this stub never does.
            Triggers();
            foreach (Behaviour b in behaviours.ToArray()) if (b.started && Live(b)) Call(b, "LateUpdate");
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
            {
                if (d.Value > Time.time) continue;
                destroyQueue.Remove(d);
                if (d.Key is GameObject go) Remove(go);
                else if (d.Key is Component c && !c.destroyed) { c.destroyed = true; c.go.components.Remove(c); behaviours.Remove(c as Behaviour); }
            }
            Input.EndFrame();
            if (pendingLevel != null) LoadScene(pendingLevel);
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.isEnabled && b.go.activeInHierarchy; }

        /// <summary>
        /// Destroyed objects and their components get no OnDisable or OnDestroy here, while Unity
        /// sends both to the scripts of an object it destroys.
        /// </summary>
        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is Behaviour b) behaviours.Remove(b);
            }
        }

        /// <summary>Awake once, then OnEnable, for a behaviour that has come into an active object.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.isEnabled && !b.destroyed) Call(b, "OnEnable");
        }

        /// <summary>An object has become active: its behaviours and its children's wake or are enabled again.</summary>
        internal static void Enable(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b)) continue;
                if (!b.awoken) Wake(b);
                else if (b.isEnabled) Call(b, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray()) Enable(child.gameObject);
        }

        internal static MethodInfo Method(Type type, string name, bool withArgument)
        {
            string key = type.FullName + "." + name + withArgument;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= (withArgument ? 1 : 0) && (found == null || m.GetParameters().Length == 1)) found = m;
            return methods[key] = found;
        }

        internal static void Call(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name, false);
            if (m != null) Invoke(c, m, null);
        }

        internal static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                errors++;
                Debug.LogError(e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + m.Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
            }
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Step(MonoBehaviour owner, MonoBehaviour.Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                errors++;
                Debug.LogError(e.GetType().Name + " in coroutine " + owner.GetType().Name + "." + r.name + ": " + e.Message);
                return false;
            }
            r.frame = frameCount;
            r.wakeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            return true;
        }

        /// <summary>Copies an object with its whole hierarchy; references into the hierarchy point at the copies.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> made = new List<Component>();
            GameObject copy = CopyTree(source, map, made);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (!loading) foreach (Component c in made) if (c.go.activeInHierarchy) Wake(c);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component k = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)k).isEnabled = b.isEnabled;
                copy.Attach(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map, made).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>Public fields of scripts, and the engine components' own state, as a saved scene holds them.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Script fields are copied only when public, so a private field marked SerializeField
            // keeps its default in the copy, unlike in Unity. A field that holds a list or another
            // non-array reference is shared with the original rather than copied, where Unity
            // gives the clone its own list.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (!(value is Array a)) return value;
            Array b = (Array)a.Clone();
            for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
            return b;
        }

        /// <summary>OnTriggerEnter goes to both objects in the first frame a trigger overlaps another collider.</summary>
        static void Triggers()
        {
            List<Collider> all = Physics.Active().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger || a.go == b.go) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a.go, b);
                    Send(b.go, a);
                }
            touching = now;
        }

        static void Send(GameObject go, Collider other)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), "OnTriggerEnter", true) : null;
                if (m != null && m.GetParameters().Length == 1) Invoke(c, m, new object[] { other });
            }
        }
    }
}
