// Stand-in for the Unity player loop. The host (the example or a test) drives it: Engine.RunFrames /
// RunSeconds run frames of dt seconds; each frame runs pending Starts, FixedUpdate, Update, due Invokes,
// coroutines, then the frame's Destroys and a pending scene load. Lifecycle methods are found by
// reflection, private ones included, as the engine does. Also Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal class InvokeItem { public MonoBehaviour owner; public string method; public float due; }
        internal static readonly List<InvokeItem> invokes = new List<InvokeItem>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        internal static int assetScope;

        /// <summary>Objects created inside the scope are assets (prefabs): outside the scene, no lifecycle.</summary>
        public static IDisposable AssetScope() { assetScope++; return new Scope(() => assetScope--); }
        sealed class Scope : IDisposable { readonly Action end; public Scope(Action end) { this.end = end; } public void Dispose() { end(); } }

        internal static List<GameObject> loading;
        /// <summary>As a scene load does: objects created inside the scope wake (Awake, OnEnable) only
        /// when it ends, once every field is set, in the order they were made.</summary>
        public static IDisposable LoadingScope()
        {
            if (loading != null) return new Scope(() => { });
            loading = new List<GameObject>();
            return new Scope(() =>
            {
                var made = loading; loading = null;
                foreach (GameObject g in made) g.loading = false;
                foreach (GameObject g in made)
                    if (!g.destroyed && g.live)
                        foreach (Component c in g.components.ToArray()) if (g.live) Activate(c);
            });
        }

        /// <summary>Forgets every object, timer, registration and input; PlayerPrefs are read again from their file.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); pendingStart.Clear();
            assetScope = 0; loading = null;
            Time.Reset(); Input.Reset(); Resources.Clear(); SceneManagement.SceneManager.Clear();
            PlayerPrefs.Reload();
        }

        public static void RunFrames(int count, float dt = 1f / 60f) { for (int i = 0; i < count; i++) Frame(dt); }
        public static void RunSeconds(float seconds, float dt = 1f / 60f) { RunFrames(Mathf.CeilToInt(seconds / dt - 0.0001f), dt); }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.Advance(dt);
            for (int guard = 0; guard < 10 && pendingStart.Count > 0; guard++)
            {
                var list = pendingStart.ToArray(); pendingStart.Clear();
                foreach (Behaviour b in list)
                {
                    if (b.destroyed || b.started) continue;
                    if (!b.gameObject.live || !b.enabled) { pendingStart.Add(b); continue; }
                    b.started = true; Call(b, "Start");
                }
                if (pendingStart.All(b => !b.gameObject.live || !b.enabled)) break;
            }
            // FixedUpdate runs exactly once per frame here, whatever dt is. Unity runs it once per
            // fixed timestep instead, so a frame may see it zero times or several times.
            ForEachActive("FixedUpdate");
            ForEachActive("Update");
            foreach (InvokeItem i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.due - 1e-5f) continue;
                invokes.Remove(i);
                if (i.owner.destroyed) continue;
                Call(i.owner, i.method, true);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            ForEachActive("LateUpdate");
            foreach (var d in destroys.ToArray())
                if (Time.time >= d.due - 1e-5f) { destroys.Remove(d); DestroyNow(d.obj); }
            SceneManagement.SceneManager.ProcessPending();
            Input.EndFrame();
        }

        static void ForEachActive(string method)
        {
            foreach (GameObject go in LiveObjects().ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.started && b.enabled && !b.destroyed && go.live) Call(b, method);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject r in roots.ToArray())
                if (!r.destroyed)
                    foreach (Transform t in r.transform.SelfAndDescendants()) yield return t.gameObject;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[(type, name)] = m;
            return m;
        }

        internal static object Call(Component c, string method, bool logMissing = false, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m == null) { if (logMissing) Debug.LogError("Trying to Invoke method: " + c.GetType().Name + "." + method + " couldn't be called."); return null; }
            // An exception thrown by a script's method is rethrown with its own stack trace and
            // leaves Frame, so it reaches the host. Unity logs such an exception and goes on
            // calling the other scripts.
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : args.Length > 0 ? args : new object[m.GetParameters().Length]); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>Sends a message the host delivers (OnApplicationPause, OnTriggerEnter, ...) to every script of the object.</summary>
        public static void Send(GameObject go, string method, params object[] args)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Call(c, method, false, args);
        }
        /// <summary>Sends a message to every script of every live object (OnApplicationPause, OnApplicationQuit, ...).</summary>
        public static void SendToAll(string method, params object[] args)
        {
            foreach (GameObject go in LiveObjects().ToArray()) Send(go, method, args);
        }

        // ---- activation ----
        internal static HashSet<GameObject> ActiveSet(GameObject go)
        {
            return new HashSet<GameObject>(go.transform.SelfAndDescendants().Select(t => t.gameObject).Where(g => g.live));
        }

        internal static void ApplyActivation(GameObject go, HashSet<GameObject> before)
        {
            var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
            foreach (GameObject g in all)
            {
                bool now = g.live;
                if (now && !before.Contains(g)) foreach (Component c in g.components.ToArray()) { if (g.live) Activate(c); }
                else if (!now && before.Contains(g))
                {
                    foreach (Component c in g.components.ToArray()) if (c is Behaviour b && b.enabled && b.awoken) CallDisable(b);
                    foreach (Coroutine co in coroutines) if (co.owner.gameObject == g) co.done = true;
                }
            }
        }

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) return;
            if (!b.awoken) { b.awoken = true; if (b is MonoBehaviour) Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.live) CallEnable(b);
        }

        internal static void CallEnable(Behaviour b)
        {
            if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
            if (b is MonoBehaviour) Call(b, "OnEnable");
        }
        internal static void CallDisable(Behaviour b) { if (b is MonoBehaviour) Call(b, "OnDisable"); }

        internal static void MarkInScene(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants()) t.gameObject.isAsset = false;
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var before = ActiveSet(go);
                var all = go.transform.SelfAndDescendants().Reverse().Select(t => t.gameObject).ToList();
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b && b.enabled && b.awoken && before.Contains(g)) CallDisable(b);
                        if (c is Behaviour b2 && b2.awoken) Call(c, "OnDestroy");
                    }
                foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
                Transform p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform); else roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b && b.enabled && b.awoken && c.gameObject.live) CallDisable(b);
                if (c is Behaviour b2 && b2.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (Coroutine co in coroutines) if (co.owner.destroyed) co.done = true;
        }

        // ---- invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new InvokeItem { owner = owner, method = method, due = Time.time + time });
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy || owner.gameObject.isAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines) if (c.owner == owner && match(c)) c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            object w = c.wait;
            // WaitForFixedUpdate resumes in the next frame's coroutine pass, which comes after
            // that frame's Update. Unity resumes it right after the next FixedUpdate step.
            if (w == null || w is WaitForEndOfFrame || w is WaitForFixedUpdate) return Time.frameCount >= c.resumeFrame;
            if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= c.resumeAt - 1e-5f;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            return Time.frameCount >= c.resumeFrame;
        }

        static void Step(Coroutine c)
        {
            while (!c.done && c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                // An exception from a coroutine is logged and then rethrown out of Step, so it
                // reaches the host through Frame or StartCoroutine. Unity logs it and only ends
                // that coroutine.
                try { more = top.MoveNext(); }
                catch (Exception e) { c.done = true; Debug.LogError(e.ToString()); throw; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.resumeFrame = Time.frameCount + (y is WaitForEndOfFrame ? 0 : 1);
                if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
                if (y is WaitForSecondsRealtime wr) c.resumeAt = Time.realtimeSinceStartup + wr.waitTime;
                // Ready always holds once resumeFrame has been set to the current frame, so this
                // branch is always taken. WaitForEndOfFrame therefore resumes in the next frame's
                // coroutine pass, whereas Unity resumes it at the end of the current frame, after
                // rendering.
                if (y is WaitForEndOfFrame && Ready(c)) { c.resumeFrame = Time.frameCount + 1; }
                return;
            }
            c.done = true;
        }

        // ---- instantiate ----
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // Any other object is copied member by member, so the copy shares lists and arrays
            // with the original and keeps its name. Unity's Instantiate copies serialized data in
            // depth and appends "(Clone)" to the name.
            if (srcGo == null) return (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            using (AssetScope()) copy = CopyTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
            bool toAsset = assetScope > 0 || (parent != null && parent.gameObject.isAsset);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            if (!toAsset)
            {
                var before = new HashSet<GameObject>();
                MarkInScene(copy);
                if (parent == null) roots.Add(copy);
                ApplyActivation(copy, before);
            }
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            if (src.transform is RectTransform srt) { go.UpgradeToRect(); ((RectTransform)go.transform).sizeDelta = srt.sizeDelta; }
            typeof(GameObject).GetField("_activeSelf", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(go, src.activeSelf);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go; map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                InitSerialized(nc);
                nc.gameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledSilently(b.enabled);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool internalState = f.DeclaringType.Assembly == typeof(Engine).Assembly;
                    if (!internalState && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsNotSerialized && !internalState) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, f.FieldType));
                }
        }

        static object CopyValue(object v, Dictionary<object, object> map, Type declared)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            // Delegate fields that are public or marked SerializeField are copied here, and any
            // target inside the copied tree is swapped for its copy. Unity does not serialize
            // delegate fields, so in its clone they keep whatever value the new instance starts
            // with.
            if (v is Delegate d)
            {
                return Delegate.Combine(d.GetInvocationList().Select(x =>
                    x.Target != null && map.TryGetValue(x.Target, out object nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray());
            }
            if (t.IsArray)
            {
                var a = (Array)v; var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, t.GetElementType()), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)v; var nl = (IList)Activator.CreateInstance(t);
                foreach (object x in l) nl.Add(CopyValue(x, map, t.GetGenericArguments()[0]));
                return nl;
            }
            if (t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) return v;
            if (t.IsSerializable || t.Assembly == typeof(Engine).Assembly)
            {
                object n = t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized) f.SetValue(n, CopyValue(f.GetValue(v), map, f.FieldType));
                return n;
            }
            return v;
        }

        /// <summary>As Unity's serializer does, a new component's serialized fields are never null:
        /// events, arrays, lists, strings and serializable classes start empty.</summary>
        internal static void InitSerialized(object target, int depth = 0)
        {
            if (depth > 5) return;
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Engine).Assembly && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(target) != null) continue;
                    object v = EmptyValue(f.FieldType, depth);
                    if (v != null) f.SetValue(target, v);
                }
        }
        static object EmptyValue(Type ft, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (typeof(Events.UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract) return Activator.CreateInstance(ft);
            if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
            {
                object o = Activator.CreateInstance(ft);
                InitSerialized(o, depth + 1);
                return o;
            }
            return null;
        }
    }
}
