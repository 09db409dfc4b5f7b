// Stand-in for the Unity engine's object model and frame loop (plain stand-in: objects, components, transforms that
// keep world positions, message methods found by reflection, coroutines, deferred destroy, scenes built by the host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
    string _name = "";
    [NonSerialized] internal bool destroyed;

    public virtual string name { get { return _name; } set { _name = value; } }

    // As in Unity, a destroyed object compares equal to null and tests false.
    static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
    public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return !Dead(o); }
    public override bool Equals(object o) { return o is Object x ? this == x : o == null && destroyed; }
    public override int GetHashCode() { return base.GetHashCode(); }
    public override string ToString() { return name; }

    internal Object Copy() { return (Object)MemberwiseClone(); }

    public static Object Instantiate(Object original) { return World.Instantiate(original); }
    public static void Destroy(Object obj) { if (!Dead(obj) && !World.toDestroy.Contains(obj)) World.toDestroy.Add(obj); }
    public static void DontDestroyOnLoad(Object target) {
        var go = target as GameObject ?? (target as Component)?.go;
        if (go != null) go.transform.Root.go.kept = true;
    }
}

public sealed class GameObject : Object {
    public string tag = "Untagged";
    public int layer;
    internal bool selfActive = true, inScene, kept;
    internal readonly List<Component> components = new List<Component>();

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, true) { }
    // inScene false: an asset template (a Resources prefab) that only Instantiate copies.
    internal GameObject(string name, bool inScene) {
        this.name = name;
        this.inScene = inScene;
        transform = (Transform)World.Attach(this, typeof(Transform));
        if (inScene) World.objects.Add(this);
    }

    public Transform transform { get; private set; }
    public GameObject gameObject { get { return this; } }
    public bool active { get { return selfActive; } set { World.SetActive(this, value); } }
    // Active itself and through every parent (the host uses it to print what is on screen).
    public bool activeInHierarchy { get { return selfActive && (transform.parentT is null || transform.parentT.go.activeInHierarchy); } }

    public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
    public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
    public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }
    // Depth first, this object first; inactive children are searched too.
    public T GetComponentInChildren<T>() where T : class {
        // Unity's GetComponentInChildren without the include-inactive argument skips components on
        // inactive objects. This stub returns them too.
        return GetComponent<T>() ?? transform.children.Select(c => c.go.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }
    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component AddComponent(Type type) { var c = World.Attach(this, type); World.Created(c); return c; }
    public Component AddComponent(string className) {
        var type = Type.GetType("UnityEngine." + className) ?? AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
        return type == null ? null : AddComponent(type);
    }

    // Calls the named method on every script of an active object; a missing method is ignored.
    public void SendMessage(string methodName, object value = null) {
        if (!activeInHierarchy) return;
        // A script with no method of that name is skipped silently here, while Unity's
        // SendMessage, by default, logs an error when no script on the object receives the
        // message.
        foreach (var b in components.OfType<MonoBehaviour>().ToArray()) World.Send(b, methodName, value);
    }

    public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Camera camera { get { return GetComponent<Camera>(); } }
    public Animation animation { get { return GetComponent<Animation>(); } }
    public GUIText guiText { get { return GetComponent<GUIText>(); } }

    // Active objects only, by name anywhere in the tree; "a/b" finds child b of an object a. As in Unity 3, an
    // object's own active flag counts, not its parents' (PlayerNamesScript and Globals.ToggleChildren rely on it).
    public static GameObject Find(string name) {
        string head = name.TrimStart('/'), rest = null;
        int i = head.IndexOf('/');
        if (i >= 0) { rest = head.Substring(i + 1); head = head.Substring(0, i); }
        foreach (var go in World.objects) {
            if (go.destroyed || go.name != head || !go.active) continue;
            var t = rest == null ? go.transform : go.transform.Find(rest);
            if (!(t is null) && t.go.active) return t.go;
        }
        return null;
    }
}

public class Component : Object {
    internal static GameObject constructing;
    internal GameObject go;

    public Component() { go = constructing; }

    public GameObject gameObject { get { return go; } }
    public Transform transform { get { return go.transform; } }
    public override string name { get { return go.name; } set { go.name = value; } }
    public string tag { get { return go.tag; } set { go.tag = value; } }
    public bool active { get { return go.active; } set { go.active = value; } }

    public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
    public Component GetComponent(Type type) { return go.GetComponent(type); }
    public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
    public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }

    public AudioSource audio { get { return go.audio; } }
    public Rigidbody rigidbody { get { return go.rigidbody; } }
    public Renderer renderer { get { return go.renderer; } }
    public Camera camera { get { return go.camera; } }
    public Animation animation { get { return go.animation; } }
    public GUIText guiText { get { return go.guiText; } }
}

public class Behaviour : Component {
    bool _enabled = true;
    public bool enabled {
        get { return _enabled; }
        set {
            if (_enabled && !value && this is MonoBehaviour b && World.Runs(b)) World.Send(b, "OnDisable");
            _enabled = value;
        }
    }
}

public class MonoBehaviour : Behaviour {
    [NonSerialized] internal bool awoken, started;
    public static void print(object message) { Debug.Log(message); }
}

// Keeps world position, rotation and scale; moving a transform moves its children by the same amount.
public class Transform : Component, IEnumerable {
    internal Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();
    Vector3 pos;
    Quaternion rot = Quaternion.identity;

    public Vector3 position {
        get { return pos; }
        set { var d = value - pos; Move(d); }
    }
    void Move(Vector3 d) { pos = pos + d; foreach (var c in children) c.Move(d); }
    /// <summary>
    /// Setting the rotation turns only this transform. Its children keep their own rotation and
    /// world position, while in Unity they turn around it with it.
    /// </summary>
    public Quaternion rotation { get { return rot; } set { rot = value; } }
    public Vector3 eulerAngles { get { return rot.eulerAngles; } set { rot = Quaternion.Euler(value); } }
    public Vector3 localScale = Vector3.one;
    public Vector3 up { get { return rot * Vector3.up; } }
    public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(pos, rot, localScale); } }
    public void Rotate(Vector3 eulerAngles) { rot = rot * Quaternion.Euler(eulerAngles); }

    // Setting the parent keeps the world position, as Unity does.
    public Transform parent {
        get { return parentT; }
        set {
            parentT?.children.Remove(this);
            parentT = value is null || value.destroyed ? null : value;
            parentT?.children.Add(this);
        }
    }
    internal Transform Root { get { return parentT is null ? this : parentT.Root; } }

    public int childCount { get { return children.Count; } }
    public int GetChildCount() { return children.Count; }
    public Transform GetChild(int index) { return children[index]; }
    // Direct children by name (inactive ones too); "a/b" walks down.
    public Transform Find(string name) {
        Transform t = this;
        foreach (var part in name.Split('/')) {
            t = t.children.FirstOrDefault(c => c.name == part);
            if (t is null) return null;
        }
        return t;
    }
    public Transform FindChild(string name) { return Find(name); }
    public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

    internal void CopyPlacement(Transform from) { pos = from.pos; rot = from.rot; localScale = from.localScale; }
}

// The host's side of the engine: it registers the scene builder and drives frames, input and resets.
public static class Host {
    public static Action<string> SceneLoader;
    public static readonly List<string> OpenedUrls = new List<string>();    // Application.OpenURL calls
    public static readonly List<string> JavaCalls = new List<string>();     // AndroidJavaClass/Object calls
    public static bool QuitRequested { get; internal set; }                 // Application.Quit was called

    public static void LoadScene(string name) { World.LoadNow(name); }
    public static void Frame(float step) { World.Frame(step); }
    public static void SetPointer(Vector3 screenPosition, bool down) { Input.Set(screenPosition, down); }
    public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }
    public static void ResetPlayerPrefs() { PlayerPrefs.Forget(); }
    public static IEnumerable<GameObject> Objects { get { return World.objects.Where(g => !g.destroyed).ToArray(); } }
    // Turns a built object tree into an asset template (a prefab): it leaves the scene, and only Instantiate copies it.
    public static GameObject Prefab(GameObject go) { World.MakeAsset(go); return go; }

    // Destroys every object (no messages sent), and puts time, input and the records back to the start.
    public static void Reset() {
        foreach (var go in World.objects) World.MarkDead(go);
        World.objects.Clear(); World.toDestroy.Clear(); World.routines.Clear();
        World.pendingLevel = null; World.batch = null; Component.constructing = null;
        Application.loadedLevelName = "";
        Time.Reset(); Input.Clear(); AudioListener.volume = 1f;
        OpenedUrls.Clear(); JavaCalls.Clear(); QuitRequested = false;
    }
}

// A running coroutine: a stack of nested enumerators and what the top one waits for (null: the next frame; WWW: done).
sealed class Routine {
    internal MonoBehaviour owner;
    internal int frame;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    object wait;

    internal bool Step() {
        if (wait is WWW w && !w.isDone) return true;
        wait = null;
        while (stack.Count > 0) {
            var top = stack.Peek();
            try {
                if (!top.MoveNext()) { stack.Pop(); continue; }
            } catch (Exception e) { Debug.LogError(e); return false; }
            if (top.Current is IEnumerator inner) { stack.Push(inner); continue; }
            // Any yielded value other than a nested enumerator or an unfinished WWW resumes the
            // routine on the next frame. Unity instead waits out yield instructions such as
            // WaitForSeconds for their full time.
            wait = top.Current;
            return true;
        }
        return false;
    }
}

static class World {
    internal static readonly List<GameObject> objects = new List<GameObject>();   // scene objects, creation order
    internal static readonly List<Object> toDestroy = new List<Object>();
    internal static readonly List<Routine> routines = new List<Routine>();
    internal static List<MonoBehaviour> batch;   // set while the scene loader builds a scene
    internal static string pendingLevel;
    static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

    internal static Component Attach(GameObject go, Type type) {
        Component.constructing = go;
        try {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            return c;
        } finally { Component.constructing = null; }
    }

    internal static void Created(Component c) {
        if (c is MonoBehaviour b && c.go.inScene && c.go.activeInHierarchy) Wake(b);
    }

    static void Wake(MonoBehaviour b) {
        if (b.awoken) return;
        if (batch != null) { if (!batch.Contains(b)) batch.Add(b); return; }
        b.awoken = true;
        // Waking sends Awake and nothing more. This stub never sends OnEnable, whether a script
        // wakes, its object is activated or it is enabled again, while Unity sends OnEnable in
        // each of these cases.
        Send(b, "Awake");
    }

    internal static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.go.inScene && b.go.activeInHierarchy; }

    static IEnumerable<GameObject> Tree(GameObject go) { return new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.go))); }
    static IEnumerable<MonoBehaviour> Scripts(IEnumerable<GameObject> gos) { return gos.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

    internal static void SetActive(GameObject go, bool value) {
        if (go.selfActive == value) return;
        if (!value) {
            foreach (var b in Scripts(Tree(go)).Where(Runs)) Disable(b);
            go.selfActive = false;
        } else {
            go.selfActive = true;
            if (go.inScene && go.activeInHierarchy)
                foreach (var b in Scripts(Tree(go).Where(g => g.activeInHierarchy))) Wake(b);
        }
    }

    static void Disable(MonoBehaviour b) {
        routines.RemoveAll(r => r.owner == b);
        Send(b, "OnDisable");
    }

    // Message methods: instance methods, public or not, declared on the script's class or a base class.
    static MethodInfo[] Methods(Type t, string name) {
        if (!methods.TryGetValue((t, name), out var found)) {
            var list = new List<MethodInfo>();
            for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                list.AddRange(k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m)));
            methods[(t, name)] = found = list.ToArray();
        }
        return found;
    }

    // Calls a message method; like Unity, an exception in a script is logged and the frame goes on.
    internal static object Send(MonoBehaviour b, string name, object arg = null) {
        var all = Methods(b.GetType(), name);
        var m = all.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? all.FirstOrDefault();
        if (m == null) return null;
        try {
            return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
        } catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        catch (ArgumentException e) { Debug.LogError(name + ": " + e.Message); }
        return null;
    }

    static void StartRoutine(MonoBehaviour owner, IEnumerator e) {
        var r = new Routine { owner = owner, frame = Time.frameCount };
        r.stack.Push(e);
        if (r.Step()) routines.Add(r);
    }

    internal static void Frame(float step) {
        Time.Advance(step);
        Input.BeginFrame();
        var scripts = Scripts(objects.ToArray());
        foreach (var b in scripts)
            if (Runs(b) && !b.started) {
                b.started = true;
                if (Send(b, "Start") is IEnumerator e) StartRoutine(b, e);
            }
        foreach (var b in scripts) if (Runs(b) && b.started) Send(b, "Update");
        foreach (var r in routines.ToArray())
            if (r.frame < Time.frameCount && routines.Contains(r) && (r.owner.destroyed || !r.Step())) routines.Remove(r);
        foreach (var b in scripts) if (Runs(b) && b.started) Send(b, "LateUpdate");
        foreach (var go in objects.ToArray())
            if (!go.destroyed && go.activeInHierarchy)
                foreach (var c in go.components.ToArray()) {
                    if (c is Rigidbody rb) go.transform.position = go.transform.position + rb.velocity * Time.deltaTime;
                    else if (c is AudioSource a) a.Advance(step);
                    else if (c is Animation an) an.Advance(Time.deltaTime);
                }
        Flush();
        Input.EndFrame();
        if (pendingLevel != null) LoadNow(pendingLevel);
    }

    static void Flush() {
        while (toDestroy.Count > 0) {
            var list = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (var o in list) Kill(o);
        }
        objects.RemoveAll(g => g.destroyed);
    }

    static void Kill(Object o) {
        if (o.destroyed) return;
        if (o is GameObject go) {
            foreach (var b in Scripts(Tree(go)).Where(Runs)) Disable(b);
            go.transform.parent = null;
            MarkDead(go);
        } else if (o is Transform) {
            Debug.LogError("Destroying a Transform is not allowed; destroy its gameObject.");
        } else if (o is Component c) {
            if (c is MonoBehaviour b && Runs(b)) Disable(b);
            c.go.components.Remove(c);
            c.destroyed = true;
        } else o.destroyed = true;
    }

    internal static void MakeAsset(GameObject go) {
        foreach (var g in Tree(go)) {
            g.inScene = false;
            objects.Remove(g);
            batch?.RemoveAll(b => b.go == g);
        }
    }

    internal static void MarkDead(GameObject go) {
        go.destroyed = true;
        foreach (var c in go.components) c.destroyed = true;
        foreach (var t in go.transform.children) MarkDead(t.go);
    }

    // Unloads the scene (kept objects stay), then builds the named one; its scripts wake after the loader returns.
    internal static void LoadNow(string name) {
        pendingLevel = null;
        foreach (var go in objects.ToArray()) if (go.transform.parentT is null && !go.kept) Kill(go);
        Flush();
        Application.loadedLevelName = name;
        batch = new List<MonoBehaviour>();
        try { Host.SceneLoader?.Invoke(name); }
        finally {
            var built = batch;
            batch = null;
            foreach (var b in built) if (!b.destroyed && b.go.activeInHierarchy) Wake(b);
        }
    }

    // Deep copy of an object, its children and its components; references into the copied tree point to the copies.
    internal static Object Instantiate(Object original) {
        var root = original as GameObject ?? (original as Component)?.go;
        if (root == null) return original.Copy();
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var copy = CopyTree(root, null, map);
        copy.name = root.name + "(Clone)";
        foreach (var pair in map.ToArray())
            if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
        foreach (var c in map.Values.OfType<MonoBehaviour>().ToArray()) Created(c);
        return (Object)map[original];
    }

    static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map) {
        var go = new GameObject(from.name) { tag = from.tag, layer = from.layer, selfActive = from.selfActive };
        go.transform.CopyPlacement(from.transform);
        go.transform.parent = parent;
        map[from] = go;
        map[from.transform] = go.transform;
        foreach (var c in from.components) if (!(c is Transform)) map[c] = Attach(go, c.GetType());
        foreach (var child in from.transform.children) CopyTree(child.go, go.transform, map);
        return go;
    }

    static void CopyFields(object from, object to, Dictionary<object, object> map) {
        for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
    }

    // Arrays and lists get their own copy, so elements that point into the tree can point to the copies.
    static object Remap(object v, Dictionary<object, object> map) {
        if (v == null) return null;
        if (map.TryGetValue(v, out var mapped)) return mapped;
        if (v is Array a && a.Rank == 1) {
            var b = (Array)a.Clone();
            if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
            return b;
        }
        if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
            var n = (IList)Activator.CreateInstance(v.GetType());
            foreach (var x in l) n.Add(Remap(x, map));
            return n;
        }
        return v;
    }

    internal static void Quit() {
        Host.QuitRequested = true;
        foreach (var b in Scripts(objects.ToArray()).Where(Runs)) Send(b, "OnApplicationQuit");
        PlayerPrefs.Save();
    }
}
}
