// Stand-in for the Unity engine (not Unity itself): lifecycle, coroutines, cloning, scenes, the frame loop (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner; internal string method; internal IEnumerator root;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal int kind, frame; internal float until; internal object waitOn; internal bool done, byName;
}

internal static class Engine
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
    static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
    static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
    internal static int deferDepth;
    internal static string buildingScene;
    internal const string KeepScene = "DontDestroyOnLoad";

    internal sealed class InvokeEntry { internal MonoBehaviour owner; internal string name; internal float due, rate; internal bool dead; }

    internal static void Register(GameObject g) { objects.Add(g); g.sceneName = buildingScene ?? Application.loadedLevelName; }
    internal static List<GameObject> Live() { var l = new List<GameObject>(objects.Count); foreach (var g in objects) if (!g.destroyed) l.Add(g); return l; }

    // ---- messages ----
    static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
    const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static MethodInfo[] Methods(Type t, string name)
    {
        if (methodCache.TryGetValue((t, name), out var r)) return r;
        var l = new List<MethodInfo>();
        for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
            foreach (var m in b.GetMethods(Inst))
                if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
        return methodCache[(t, name)] = l.ToArray();
    }
    internal static bool Has(MonoBehaviour b, string name) => Methods(b.GetType(), name).Length > 0;
    internal static MethodInfo Pick(Type t, string name, object arg, bool hasArg)
    {
        var ms = Methods(t, name);
        if (hasArg)
            foreach (var m in ms)
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
            }
        foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
        return ms.Length > 0 ? ms[0] : null;
    }
    internal static object Invoke(MethodInfo m, object target, object arg, bool hasArg)
    {
        var ps = m.GetParameters();
        object[] args = ps.Length == 0 ? null : new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
        return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
    // Calls a message; an IEnumerator result runs as a coroutine. False when the behaviour has no such method.
    internal static bool Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false, bool coroutine = true)
    {
        var m = Pick(b.GetType(), name, arg, hasArg);
        if (m == null) return false;
        object r;
        try { r = Invoke(m, b, arg, hasArg); }
        catch (Exception e) { LogEx(e, b, name); return true; }
        if (coroutine && r is IEnumerator ie) StartCo(b, ie, name);
        return true;
    }
    internal static void LogEx(Exception e, Object ctx, string where)
    {
        Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + (ctx is null ? "?" : ctx.GetType().Name) + "." + where + ")");
        if (EngineHost.Echo) Console.Error.WriteLine(e.StackTrace);
    }
    internal static void Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions o, bool broadcast)
    {
        bool any = SendTo(g, name, arg, hasArg, broadcast);
        if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
    }
    static bool SendTo(GameObject g, string name, object arg, bool hasArg, bool broadcast)
    {
        if (g.destroyed || !g.activeInHierarchy) return false;
        bool any = false;
        foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b && !b.destroyed) any |= Call(b, name, arg, hasArg);
        if (broadcast) foreach (var ch in g.tr.children.ToArray()) any |= SendTo(ch.gameObject, name, arg, hasArg, true);
        return any;
    }

    // ---- components and lifecycle ----
    internal static Component Add(GameObject g, Type t)
    {
        if (g.destroyed) throw new UnityException("Cannot add a component to a destroyed GameObject");
        if (typeof(Transform).IsAssignableFrom(t))
            return t == typeof(RectTransform) && !(g.tr is RectTransform) ? ToRect(g) : g.tr;
        foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
            if (g.GetComponent(rc.type) == null) Add(g, rc.type);
        var c = (Component)Activator.CreateInstance(t, true);
        Attach(g, c);
        if (c is MonoBehaviour mb) { if (deferDepth > 0) deferred.Add(mb); else Wake(mb); }
        return c;
    }
    static void Attach(GameObject g, Component c)
    {
        c.go = g; g.comps.Add(c);
        if (c is MonoBehaviour mb) behaviours.Add(mb);
        if (c is Rigidbody rb) bodies.Add(rb);
    }
    static RectTransform ToRect(GameObject g)
    {
        var o = g.tr; var r = new RectTransform { go = g, lp = o.lp, lr = o.lr, ls = o.ls, parentT = o.parentT, children = o.children };
        foreach (var c in r.children) c.parentT = r;
        if (o.parentT != null) o.parentT.children[o.parentT.children.IndexOf(o)] = r;
        g.comps[g.comps.IndexOf(o)] = r; g.tr = r; o.destroyed = true;
        return r;
    }
    // Brings one behaviour's Awake / OnEnable / OnDisable up to date with its object's state.
    internal static void Wake(MonoBehaviour b)
    {
        if (deferDepth > 0 || b.destroyed || b.go == null) return;
        bool act = b.go.activeInHierarchy;
        if (act && !b.awoken)
        {
            b.awoken = true; Call(b, "Awake");
            if (b.destroyed) return;
            act = b.go.activeInHierarchy;
        }
        bool want = act && b.enabled && b.awoken;
        if (want && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
        else if (!want && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
        if (!b.go.activeInHierarchy) StopCoroutines(b);
    }
    internal static void Sync(GameObject g)
    {
        if (deferDepth > 0 || g.destroyed) return;
        foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b) Wake(b);
        foreach (var ch in g.tr.children.ToArray()) Sync(ch.gameObject);
    }
    static void Flush(bool all)
    {
        var l = deferred.ToArray(); deferred.Clear();
        foreach (var b in l) Wake(b);
        if (all) foreach (var g in Live()) if (g.tr.parentT == null) Sync(g);
    }
    internal static void RunBuilder(Action build, string scene)
    {
        var prev = buildingScene; buildingScene = scene; deferDepth++;
        try { build?.Invoke(); }
        catch (Exception e) { LogEx(e, null, "scene builder " + scene); }
        finally { deferDepth--; buildingScene = prev; }
        if (deferDepth == 0) Flush(true);
    }

    // ---- coroutines and invokes ----
    const int KFrame = 0, KTime = 1, KEnd = 2, KFixed = 3, KWait = 4;
    internal static Coroutine StartCo(MonoBehaviour b, IEnumerator e, string method, bool byName = false)
    {
        if (e == null) return null;
        if (b.destroyed || b.go == null || !b.go.activeInHierarchy)
        { Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!"); return null; }
        if (method == null) { var n = e.GetType().Name; int i = n.IndexOf('>'); method = n.StartsWith("<") && i > 0 ? n.Substring(1, i - 1) : n; }
        var c = new Coroutine { owner = b, root = e, method = method, byName = byName };
        c.stack.Push(e); coroutines.Add(c);
        Step(c);
        return c;
    }
    internal static void StopCoroutines(MonoBehaviour b) { foreach (var c in coroutines) if (c.owner == (object)b) c.done = true; }
    static void Step(Coroutine c)
    {
        for (int guard = 0; guard < 100000; guard++)
        {
            if (c.done || c.owner.destroyed) { c.done = true; return; }
            var top = c.stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { LogEx(e, c.owner, "coroutine " + c.method); c.done = true; return; }
            if (c.done) return;
            if (!more) { c.stack.Pop(); if (c.stack.Count == 0) { c.done = true; return; } continue; }
            var y = top.Current; c.waitOn = null;
            switch (y)
            {
                case WaitForSeconds w: c.kind = KTime; c.until = Time.time + w.seconds; return;
                case WaitForEndOfFrame _: c.kind = KEnd; return;
                case WaitForFixedUpdate _: c.kind = KFixed; return;
                case Coroutine _: case AsyncOperation _: c.kind = KWait; c.waitOn = y; return;
                case IEnumerator ie: c.stack.Push(ie); continue;
                default: c.kind = KFrame; c.frame = Time.frameCount; return;
            }
        }
    }
    static void Resume(int phase)
    {
        foreach (var c in coroutines.ToArray())
        {
            if (c.done) continue;
            if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
            bool ready = phase == KEnd || phase == KFixed ? c.kind == phase : c.kind switch
            {
                KFrame => Time.frameCount > c.frame,
                KTime => Time.time >= c.until,
                KWait => c.waitOn is Coroutine co ? co.done : ((AsyncOperation)c.waitOn).isDone,
                _ => false
            };
            if (ready) Step(c);
        }
        coroutines.RemoveAll(c => c.done);
    }
    static void RunInvokes()
    {
        foreach (var i in invokes.ToArray())
        {
            if (i.dead) continue;
            if (i.owner.destroyed) { i.dead = true; continue; }
            if (Time.time < i.due) continue;
            if (i.rate < 0) i.dead = true; else i.due += Math.Max(i.rate, 1e-4f);
            if (!Call(i.owner, i.name, coroutine: false))
                Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
        }
        invokes.RemoveAll(i => i.dead);
    }

    // ---- destroy ----
    internal static void Destroy(Object o, float t) { if (!(o is null) && !o.destroyed) doomed.Add((o, Time.time + t)); }
    internal static void DestroyNow(Object o)
    {
        if (o is null || o.destroyed) return;
        switch (o)
        {
            case GameObject g: KillTree(g); objects.RemoveAll(x => x.destroyed); break;
            case Transform _: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
            case Component c:
                if (c is MonoBehaviour b) { if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); } if (b.awoken) Call(b, "OnDestroy"); }
                c.destroyed = true; c.go?.comps.Remove(c); break;
            default: o.destroyed = true; break;
        }
    }
    static void KillTree(GameObject g)
    {
        var all = new List<GameObject>(); Gather(g, all);
        foreach (var x in all) foreach (var c in x.comps.ToArray())
                if (c is MonoBehaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
        foreach (var x in all)
        {
            foreach (var c in x.comps.ToArray()) { if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy"); c.destroyed = true; }
            x.destroyed = true;
        }
        g.tr.parentT?.children.Remove(g.tr);
    }
    static void Gather(GameObject g, List<GameObject> l) { l.Add(g); foreach (var c in g.tr.children) Gather(c.gameObject, l); }
    static void EndOfFrameDestroys()
    {
        for (int pass = 0; pass < 10; pass++)
        {
            var due = doomed.FindAll(d => d.due <= Time.time);
            if (due.Count == 0) return;
            doomed.RemoveAll(d => d.due <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }
    }
    internal static void KeepOnLoad(Object t)
    {
        var g = t as GameObject ?? (t as Component)?.gameObject;
        if (g == null) return;
        if (g.tr.parentT != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
        g.sceneName = KeepScene;
    }

    // ---- find ----
    internal static List<Object> FindAll(Type t, bool includeInactive, bool firstOnly = false)
    {
        var r = new List<Object>();
        foreach (var g in objects)
        {
            if (g.destroyed || !(includeInactive || g.activeInHierarchy)) continue;
            if (t.IsInstanceOfType(g)) r.Add(g);
            else foreach (var c in g.comps) if (t.IsInstanceOfType(c)) r.Add(c);
            if (firstOnly && r.Count > 0) break;
        }
        return r;
    }
    internal static GameObject FindGameObject(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        bool rootOnly = name.StartsWith("/"); if (rootOnly) name = name.Substring(1);
        int s = name.IndexOf('/');
        string first = s < 0 ? name : name.Substring(0, s);
        foreach (var g in objects)
        {
            if (g.destroyed || g.name != first || !g.activeInHierarchy || (rootOnly && g.tr.parentT != null)) continue;
            if (s < 0) return g;
            var t = g.tr.Find(name.Substring(s + 1));
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }

    // ---- Instantiate ----
    internal static Object Instantiate(Object orig, Transform parent, bool pose, Vector3 pos, Quaternion rot, bool worldStays)
    {
        if (orig is null || orig.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = orig as GameObject ?? (orig as Component)?.gameObject;
        if (src == null) { var o = orig.CloneShallow(); o.name = orig.name + "(Clone)"; return o; }
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        deferDepth++;
        GameObject g;
        try
        {
            g = CloneTree(src, map);
            foreach (var kv in new List<KeyValuePair<object, object>>(map)) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            g.name = src.name + "(Clone)";
            g.tr.lp = src.tr.parentT == null ? src.tr.lp : src.tr.position;
            g.tr.lr = src.tr.parentT == null ? src.tr.lr : src.tr.rotation;
            if (parent != null) g.tr.SetParent(parent, worldStays);
            if (pose) { g.tr.position = pos; g.tr.rotation = rot; }
        }
        finally { deferDepth--; }
        if (deferDepth == 0) Flush(false);
        return orig is Component oc ? (Object)map[oc] : g;
    }
    static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
    {
        var g = new GameObject(src.name, true) { active = src.active, tag = src.tag, layer = src.layer };
        map[src] = g;
        foreach (var c in src.comps)
        {
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            if (n is Transform t) g.tr = t;
            Attach(g, n); map[c] = n;
            if (n is MonoBehaviour mb) deferred.Add(mb);
        }
        foreach (var ch in src.tr.children)
        {
            var cg = CloneTree(ch.gameObject, map);
            cg.tr.parentT = g.tr; g.tr.children.Add(cg.tr);
        }
        return g;
    }
    static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
    static FieldInfo[] Fields(Type t)
    {
        if (fieldCache.TryGetValue(t, out var r)) return r;
        var l = new List<FieldInfo>();
        for (var b = t; b != null && b != typeof(object); b = b.BaseType)
            foreach (var f in b.GetFields(Inst))
                if (!f.IsDefined(typeof(NoCopyAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) l.Add(f);
        return fieldCache[t] = l.ToArray();
    }
    /// <summary>
    /// Every instance field is copied, private and unserialized ones included, except delegate
    /// fields and those marked NoCopy. Unity's Instantiate copies only serialized fields. A private
    /// field without SerializeField therefore keeps its initial value in a Unity clone, but here it
    /// takes the source's value.
    /// </summary>
    static void CopyFields(object src, object dst, Dictionary<object, object> map)
    {
        foreach (var f in Fields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
    }
    static object CopyValue(object v, Dictionary<object, object> map, int depth)
    {
        if (v == null || v is string || v.GetType().IsValueType) return v;
        if (map.TryGetValue(v, out var m)) return m;
        if (v is Object) return v;
        if (v is Events.UnityEventBase ev) return ev.CloneEvent();
        var t = v.GetType();
        if (v is Array a)
        {
            var na = (Array)a.Clone();
            if (!t.GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
            return na;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var nl = (IList)Activator.CreateInstance(t);
            foreach (var x in (IList)v) nl.Add(CopyValue(x, map, depth + 1));
            return nl;
        }
        if (depth < 8 && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") && !t.Assembly.GetName().Name.StartsWith("System"))
        {
            var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            foreach (var f in Fields(t)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
            return n;
        }
        return v;
    }

    // ---- scenes ----
    internal sealed class SceneDef { internal string name; internal int index; internal Action build; }
    internal sealed class Load { internal SceneDef def; internal bool additive; internal AsyncOperation op; }
    internal static readonly Dictionary<string, SceneDef> scenesByName = new Dictionary<string, SceneDef>();
    internal static readonly Dictionary<int, SceneDef> scenesByIndex = new Dictionary<int, SceneDef>();
    internal static readonly List<Load> pending = new List<Load>();
    internal static readonly List<string> loaded = new List<string>();
    internal static float levelStart;

    internal static SceneDef Resolve(object key)
    {
        SceneDef d = null;
        if (key is int i) scenesByIndex.TryGetValue(i, out d);
        else if (key is string s && s.Length > 0) scenesByName.TryGetValue(s, out d);
        return d;
    }
    internal static AsyncOperation QueueLoad(object key, bool additive)
    {
        var op = new AsyncOperation();
        var d = Resolve(key);
        if (d == null)
        {
            Debug.LogError("Scene '" + key + "' couldn't be loaded because it has not been added to the build settings.");
            op.isDone = true; return op;
        }
        pending.Add(new Load { def = d, additive = additive, op = op });
        return op;
    }
    static void RunLoads()
    {
        int n = pending.Count;
        for (int i = 0; i < n && pending.Count > 0; i++)
        {
            var l = pending[0];
            if (!l.op.allowSceneActivation) { l.op.progress = 0.9f; break; }
            pending.RemoveAt(0);
            DoLoad(l.def, l.additive, l.op);
        }
    }
    internal static void DoLoad(SceneDef d, bool additive, AsyncOperation op)
    {
        if (!additive)
        {
            foreach (var g in Live()) if (!g.destroyed && g.tr.parentT == null && g.sceneName != KeepScene) KillTree(g);
            objects.RemoveAll(x => x.destroyed);
            loaded.Clear();
            Application.loadedLevel = d.index; Application.loadedLevelName = d.name;
            levelStart = Time.time;
        }
        loaded.Remove(d.name); loaded.Add(d.name);
        RunBuilder(d.build, d.name);
        if (op != null) { op.isDone = true; op.progress = 1f; }
        foreach (var b in behaviours.ToArray())
            if (!b.destroyed && b.go.activeInHierarchy) Call(b, "OnLevelWasLoaded", d.index, true);
    }
    internal static bool Unload(object key)
    {
        var d = Resolve(key);
        if (d == null || !loaded.Contains(d.name)) { Debug.LogError("Scene to unload is invalid: " + key); return false; }
        foreach (var g in Live()) if (!g.destroyed && g.tr.parentT == null && g.sceneName == d.name) KillTree(g);
        objects.RemoveAll(x => x.destroyed);
        loaded.Remove(d.name);
        return true;
    }

    // ---- frame ----
    internal static void Frame(float dt)
    {
        Time.Advance(dt);
        RunLoads();
        RunStarts();
        // FixedUpdate, the physics step and the WaitForFixedUpdate resumes run exactly once per
        // frame, using that frame's delta time, and are skipped when it is 0. Unity instead runs
        // them zero or more times per frame on a fixed timestep.
        if (Time.deltaTime > 0)
        {
            Each("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Resume(KFixed);
        }
        Each("Update");
        RunInvokes();
        Resume(KFrame);
        Each("LateUpdate");
        Resume(KEnd);
        EndOfFrameDestroys();
        Input.EndFrame();
        behaviours.RemoveAll(b => b.destroyed);
        bodies.RemoveAll(b => b.destroyed);
    }
    static void RunStarts()
    {
        for (int pass = 0; pass < 8; pass++)
        {
            bool any = false;
            foreach (var b in behaviours.ToArray())
                if (!b.started && b.onEnabled && !b.destroyed) { b.started = true; any = true; Call(b, "Start"); }
            if (!any) return;
        }
    }
    static void Each(string msg)
    {
        foreach (var b in behaviours.ToArray())
            if (b.started && b.onEnabled && !b.destroyed && Has(b, msg)) Call(b, msg);
    }
    internal static void ResetAll()
    {
        foreach (var g in Live()) if (!g.destroyed && g.tr.parentT == null) KillTree(g);
        objects.Clear(); behaviours.Clear(); bodies.Clear(); coroutines.Clear(); invokes.Clear();
        deferred.Clear(); doomed.Clear(); pending.Clear(); loaded.Clear();
        deferDepth = 0; buildingScene = null; levelStart = 0;
    }
}

public static class EngineHost
{
    public static readonly List<string> Log = new List<string>();
    public static readonly List<string> Errors = new List<string>();
    public static readonly List<string> OpenedUrls = new List<string>();
    public static bool QuitCalled { get; set; }
    public static bool Echo { get; set; } = true;
    public static IReadOnlyList<string> LoadedScenes => Engine.loaded;

    public static void RegisterScene(string name, int buildIndex, Action build)
    {
        var d = new Engine.SceneDef { name = name, index = buildIndex, build = build };
        Engine.scenesByName[name] = d; Engine.scenesByIndex[buildIndex] = d;
    }
    // Loads a registered scene at once (not queued); Start runs in the next Frame.
    public static void LoadScene(int buildIndex, bool additive = false) => LoadNow(buildIndex, additive);
    static void LoadNow(object key, bool additive)
    {
        var d = Engine.Resolve(key);
        if (d == null) Debug.LogError("Scene '" + key + "' couldn't be loaded because it has not been added to the build settings.");
        else Engine.DoLoad(d, additive, null);
    }
    public static void Frame(float dt = 0.02f) => Engine.Frame(dt);
    public static void Step(float seconds, float dt = 0.02f)
    {
        int n = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-3));
        for (int i = 0; i < n; i++) Engine.Frame(dt);
    }
    public static void Reset()
    {
        Engine.ResetAll();
        PlayerPrefs.DeleteAll(); Input.Reset(); Time.Reset(); Application.Reset();
        Random.InitState(0); AudioListener.volume = 1; QualitySettings.level = 3;
        Log.Clear(); Errors.Clear(); OpenedUrls.Clear(); QuitCalled = false;
    }
    internal static void Write(string line) { lock (Log) Log.Add(line); if (Echo) Console.WriteLine(line); }
}
