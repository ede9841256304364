// Stand-in for the Unity engine (not Unity itself): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

// Engine bookkeeping that Instantiate does not copy.
[AttributeUsage(AttributeTargets.Field)] internal sealed class NoCopyAttribute : Attribute { }

public class UnityException : Exception { public UnityException(string m) : base(m) { } }

/// <summary>
/// Only RequireReceiver is declared here; Unity's SendMessageOptions also has DontRequireReceiver,
/// so no call can ask to skip a missing receiver.
/// </summary>
public enum SendMessageOptions { RequireReceiver }
/// <summary>
/// Only Self is declared here; Unity's Space also has World (0), so Rotate's world-space branch is
/// reached only through a cast value.
/// </summary>
public enum Space { Self = 1 }

public class Object
{
    static int nextId;
    [NoCopy] internal int id = ++nextId;
    [NoCopy] internal bool destroyed;
    [NoCopy] string _name = "";
    public virtual string name { get => _name; set => _name = value ?? ""; }
    public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
    public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
    public override int GetHashCode() => id;
    internal Object CloneShallow() { var c = (Object)MemberwiseClone(); c.id = ++nextId; c.destroyed = false; return c; }

    static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = !Alive(a), bn = !Alive(b);
        if (an || bn) return an && bn;
        return ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
    public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        var l = Engine.FindAll(typeof(T), false); var r = new T[l.Count];
        for (int i = 0; i < r.Length; i++) r[i] = (T)l[i];
        return r;
    }
    public static Object FindObjectOfType(Type t) { var l = Engine.FindAll(t, false, true); return l.Count > 0 ? l[0] : null; }

    public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, false, default, default, true);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        => (T)Engine.Instantiate(original, null, true, position, rotation, true);
}

public sealed class GameObject : Object
{
    [NoCopy] internal readonly List<Component> comps = new List<Component>();
    [NoCopy] internal Transform tr;
    [NoCopy] internal bool active = true;
    [NoCopy] internal string sceneName;
    /// <summary>
    /// Any string is accepted as a tag here; Unity throws a UnityException when a tag that is not
    /// defined in the project is assigned.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }

    public GameObject(string name) : this(name, null) { }
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        Engine.Register(this);
        tr = new Transform { go = this };
        comps.Add(tr);
        if (components != null) foreach (var t in components) AddComponent(t);
    }
    internal GameObject(string name, bool raw) { this.name = name; Engine.Register(this); }

    public Transform transform => tr;
    public GameObject gameObject => this;
    internal string RootScene => tr.root.gameObject.sceneName;
    public bool activeSelf => active;
    public bool activeInHierarchy => !destroyed && active && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);
    public void SetActive(bool value) { if (active == value) return; active = value; Engine.Sync(this); }

    public T AddComponent<T>() where T : Component => (T)Engine.Add(this, typeof(T));
    public Component AddComponent(Type t) => Engine.Add(this, t);
    public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
    public Component GetComponent(Type t) { foreach (var c in comps) if (t.IsInstanceOfType(c)) return c; return null; }
    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
        if (!includeInactive && !activeInHierarchy) return default;
        var c = GetComponent<T>(); if (c != null) return c;
        foreach (var ch in tr.children) { var r = ch.gameObject.GetComponentInChildren<T>(includeInactive); if (r != null) return r; }
        return default;
    }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive); return l.ToArray(); }
    void Collect<T>(List<T> l, bool inc)
    {
        if (!inc && !activeInHierarchy) return;
        foreach (var c in comps) if (c is T t) l.Add(t);
        foreach (var ch in tr.children) ch.gameObject.Collect(l, inc);
    }
    public T GetComponentInParent<T>()
    {
        for (var t = tr; t != null; t = t.parentT) if (t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
        return default;
    }

    public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, false);

    public static GameObject Find(string name) => Engine.FindGameObject(name);
}

public class Component : Object
{
    [NoCopy] internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go?.tr;
    public string tag { get => go.tag; set => go.tag = value; }
    public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
    public bool CompareTag(string t) => go.tag == t;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
}

public class Behaviour : Component
{
    bool _enabled = true;
    public bool enabled
    {
        get => _enabled;
        set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour mb) Engine.Wake(mb); else EnabledChanged(); }
    }
    internal virtual void EnabledChanged() { }
}

public class MonoBehaviour : Behaviour
{
    [NoCopy] internal bool awoken, onEnabled, started;

    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
    public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, false);
    public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, value, true);
    Coroutine StartCoroutine(string methodName, object value, bool hasArg)
    {
        var m = Engine.Pick(GetType(), methodName, value, hasArg);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
        IEnumerator e;
        try { e = (IEnumerator)Engine.Invoke(m, this, value, hasArg); }
        catch (Exception ex) { Engine.LogEx(ex, this, methodName); return null; }
        return Engine.StartCo(this, e, methodName, true);
    }
    // As in Unity, a name stops only the coroutines started by that name.
    public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines) if (c.owner == (object)this && c.byName && c.method == methodName) c.done = true; }
    public void StopCoroutine(Coroutine routine) { if (routine == null) Debug.LogError("routine is null"); else routine.done = true; }

    public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.InvokeEntry { owner = this, name = methodName, due = Time.time + time, rate = -1 });
    public void InvokeRepeating(string methodName, float time, float repeatRate)
        => Engine.invokes.Add(new Engine.InvokeEntry { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });
    public void CancelInvoke(string methodName) { foreach (var i in Engine.invokes) if (i.owner == (object)this && i.name == methodName) i.dead = true; }

    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component, IEnumerable
{
    [NoCopy] internal Transform parentT;
    [NoCopy] internal List<Transform> children = new List<Transform>();
    internal Vector3 lp;
    internal Quaternion lr = Quaternion.identity;
    internal Vector3 ls = Vector3.one;

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value.Normalized(); }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 position
    {
        get => parentT == null ? lp : parentT.TransformPoint(lp);
        set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => parentT == null ? lr : parentT.rotation * lr;
        set => lr = (parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value).Normalized();
    }
    public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => lr.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

    public Transform parent { get => parentT; set => SetParent(value, true); }
    public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
    public Transform GetChild(int index)
    {
        if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
        return children[index];
    }
    public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == (object)parentT) return;
        for (var t = p; t != null; t = t.parentT) if (t == (object)this) { Debug.LogError("Cannot make a transform a child of itself."); return; }
        Vector3 wp = position, sc = lossyScale; Quaternion wr = rotation;
        string scene = gameObject.RootScene;
        parentT?.children.Remove(this);
        parentT = p;
        if (p != null) p.children.Add(this); else gameObject.sceneName = scene;
        if (worldPositionStays)
        {
            position = wp; rotation = wr;
            if (p != null) { var ps = p.lossyScale; ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z)); }
            else ls = sc;
        }
        Engine.Sync(gameObject);
    }
    static float Div(float a, float b) => b == 0 ? 0 : a / b;
    public Transform Find(string n)
    {
        var t = this;
        foreach (var part in n.Split('/'))
        {
            Transform hit = null;
            foreach (var c in t.children) if (c.gameObject.name == part) { hit = c; break; }
            if (hit == null) return null;
            t = hit;
        }
        return t;
    }

    /// <summary>
    /// Built from position, rotation and lossyScale alone, so under a rotated parent with
    /// non-uniform scale the point can differ from Unity, which applies the full local-to-world
    /// matrix, skew included.
    /// </summary>
    public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        var v = Quaternion.Inverse(rotation) * (p - position); var s = lossyScale;
        return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
    }

    public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        var d = worldPosition - position;
        if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
    }
    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
    {
        var q = Quaternion.Euler(eulers);
        if (relativeTo == Space.Self) localRotation = lr * q; else rotation = q * rotation;
    }
    public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
}

public sealed class RectTransform : Transform
{
    public Vector2 sizeDelta = new Vector2(100, 100);
    // Anchored position is kept as the local x/y position (anchors taken as centred).
    public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
}
