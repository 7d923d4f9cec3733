// Stand-in for the Unity player's loop: messages found by name, Awake/OnEnable/Start/Update order,
// coroutines, deferred Destroy, Instantiate with serialized fields, and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        /// <summary>Calls a Unity message; an exception is logged and the loop goes on.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1) ?? (arg == null ? null : FindMethod(b.GetType(), name, 0));
            if (m == null) return false;
            try
            {
                object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) StartCoroutine(b, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return true;
        }

        internal static void Report(Exception ex)
        {
            Host.Exceptions.Add(ex);
            Debug.LogException(ex);
        }

        /// <summary>Calls the message on every MonoBehaviour of the object; false when none has it.</summary>
        internal static bool Send(GameObject go, string name, object arg)
        {
            bool any = false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) any |= Call(b, name, arg);
            return any;
        }

        /// <summary>Awake once, then OnEnable when enabled, for a component on an active object.</summary>
        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        /// <summary>Runs a change to activeSelf or the parent, then the messages it causes.</summary>
        internal static void ChangeActivation(GameObject go, Action change) => ChangeActivation(new[] { go }, change);
        internal static void ChangeActivation(IEnumerable<GameObject> roots, Action change)
        {
            var before = roots.SelectMany(r => r.transform.Subtree()).Select(t => (t.gameObject, t.gameObject.activeInHierarchy)).ToList();
            change();
            foreach (var (g, was) in before)
            {
                if (g.activeInHierarchy == was) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (was) { if (c is MonoBehaviour b && b.awoken && b.enabled) Call(b, "OnDisable"); }
                    else Wake(c);
                }
                if (was) coroutines.RemoveAll(c => c.owner.gameObject == g);
            }
        }

        /// <summary>Unity's serializer leaves arrays, lists and strings empty, and creates [Serializable] classes.</summary>
        internal static void SerializedDefaults(object c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, string.Empty);
                else if (t.IsArray && t.GetArrayRank() == 1 && !t.GetElementType().IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object o = Activator.CreateInstance(t);
                    SerializedDefaults(o);
                    f.SetValue(c, o);
                }
            }
        }

        static bool IsSerializableClass(Type t) => t.IsClass && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t);

        /// <summary>Public and [SerializeField] fields of game types; every field of the engine's own types.</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            bool engine = type.Assembly == typeof(Object).Assembly;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => engine || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))));
            return list;
        }

        /// <summary>Copies the hierarchy and its components' serialized fields; references into the original
        /// point at the copy.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(src.transform, map);
            root.name = src.name + "(Clone)";
            root.transform.position = position ?? src.transform.position;
            root.transform.rotation = rotation ?? src.transform.rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (FieldInfo f in SerializedFields(pair.Key.GetType()))
                    f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
            ChangeActivation(root, () => root.activeFlag = src.activeFlag);
            return map[original];
        }

        static GameObject CopyTree(Transform t, Dictionary<Object, Object> map)
        {
            var go = new GameObject(t.name) { tag = t.gameObject.tag, layer = t.gameObject.layer, activeFlag = false };
            map[t.gameObject] = go;
            if (t is RectTransform) go.AddComponent<RectTransform>();
            map[t] = go.transform;
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            foreach (Component c in t.gameObject.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in t.children)
            {
                GameObject cg = CopyTree(child, map);
                cg.activeFlag = child.gameObject.activeFlag;
                cg.transform.parentTransform = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(CopyValue(e, map));
                    return nl;
            }
            if (!IsSerializableClass(v.GetType())) return v;
            object copy = Activator.CreateInstance(v.GetType());
            foreach (FieldInfo f in SerializedFields(v.GetType())) f.SetValue(copy, CopyValue(f.GetValue(v), map));
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine, startFrame = Time.frameCount };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception ex) { Report(ex); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            // Only WaitForSeconds delays a resume here. Any other yielded value, including
            // WaitForEndOfFrame or a nested coroutine, resumes on the next frame. Unity instead
            // waits for the end of the frame, or for the nested coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
        }

        static IEnumerable<MonoBehaviour> Live() => objects.ToArray().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live().ToArray())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        internal static void Starts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = Live().Where(b => b.enabled && !b.started).ToArray();
                if (pending.Length == 0) return;
                foreach (MonoBehaviour b in pending)
                    if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            }
        }

        internal static float fixedAccumulator;

        internal static void Frame(float dt)
        {
            Input.BeginFrame();
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Starts();
            fixedAccumulator += Time.deltaTime;
            // As many FixedUpdate and physics steps run as the accumulated time allows, with no
            // cap like Unity's maximum allowed timestep. For example, with a fixed step of 0.02 a
            // 0.1 s frame gives five steps. The 1e-6 tolerance keeps the fifth step when float
            // sums land just under 0.1.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                float keep = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = keep;
            }
            Input.SendMouseEvents();
            Starts();
            Broadcast("Update");
            NavMeshAgent.MoveAll();
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.startFrame != Time.frameCount && Time.time >= c.resumeAt) Step(c);
            Broadcast("LateUpdate");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToArray())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            if (Application.pendingLevel != null) Application.LoadNow();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.Subtree().Reverse().ToArray()) DestroyOne(t.gameObject);
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) Retire(b);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void DestroyOne(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Retire(b);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Retire(MonoBehaviour b)
        {
            if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
            if (b.awoken) Call(b, "OnDestroy");
            coroutines.RemoveAll(c => c.owner == b);
        }
    }
}
