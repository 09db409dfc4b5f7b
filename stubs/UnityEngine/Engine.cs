// Stand-in for the Unity engine's services (plain stand-in: time and input fed by Host, preferences in a text file,
// resources read from a folder, a real HTTP GET for WWW, and a device bridge that only records calls).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

public static class Time {
    public static float deltaTime { get; private set; }   // the frame's step * timeScale
    public static float time { get; private set; }        // sum of the scaled steps
    public static int frameCount { get; private set; }
    public static float timeScale { get; set; } = 1f;

    internal static void Advance(float step) { deltaTime = step * timeScale; time += deltaTime; frameCount++; }
    internal static void Reset() { deltaTime = time = 0f; frameCount = 0; timeScale = 1f; }
}

public struct Touch {
    public Vector2 position;
}

// One pointer (mouse button 0, or a single touch while it is down) and key presses, set by Host between frames.
public static class Input {
    static bool down, pendingDown, pendingUp, downEdge, upEdge;
    internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
    static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

    public static Vector3 mousePosition { get; private set; }
    public static bool GetMouseButton(int button) { return button == 0 && down; }
    public static bool GetMouseButtonDown(int button) { return button == 0 && downEdge; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && upEdge; }
    public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    public static Touch[] touches { get { return down ? new[] { new Touch { position = mousePosition } } : new Touch[0]; } }

    internal static void Set(Vector3 position, bool isDown) {
        mousePosition = position;
        if (isDown && !down) pendingDown = true;
        if (!isDown && down) pendingUp = true;
        down = isDown;
    }
    internal static void BeginFrame() {
        downEdge = pendingDown; upEdge = pendingUp; pendingDown = pendingUp = false;
        keys.UnionWith(pendingKeys); pendingKeys.Clear();
    }
    internal static void EndFrame() { downEdge = upEdge = false; keys.Clear(); }
    internal static void Clear() { down = false; mousePosition = Vector3.zero; pendingKeys.Clear(); pendingDown = pendingUp = false; EndFrame(); }
}

public enum KeyCode { None, Escape }

public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }

public static class Application {
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;   // the host may change it
    public static bool isEditor { get { return false; } }
    public static string loadedLevelName { get; internal set; } = "";

    // The scene changes at the end of the current frame.
    public static void LoadLevel(string name) { World.pendingLevel = name; }
    public static object LoadLevelAsync(string name) { LoadLevel(name); return null; }
    public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
    public static void Quit() { World.Quit(); }
}

public static class Screen {
    public static int width { get; set; } = 480;     // the host may change the size
    public static int height { get; set; } = 800;
    public static int sleepTimeout { get; set; }
}

public static class SleepTimeout {
    public const int NeverSleep = -1;
}

// Kept in a text file (PLAYERPREFS_FILE, default PlayerPrefs.txt), one "type<TAB>key<TAB>value" line per key, escaped.
public static class PlayerPrefs {
    static Dictionary<string, object> data;

    static string FilePath {
        get { var p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(p) ? "PlayerPrefs.txt" : p; }
    }
    static Dictionary<string, object> Data {
        get {
            if (data != null) return data;
            data = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath)) {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    var v = Unescape(p[2]);
                    data[Unescape(p[1])] = p[0] == "i" ? (object)int.Parse(v, CultureInfo.InvariantCulture) : v;
                }
            return data;
        }
    }
    static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
    static string Unescape(string s) {
        var sb = new StringBuilder();
        for (int i = 0; i < s.Length; i++) {
            char c = s[i];
            if (c == '\\' && i + 1 < s.Length) {
                c = s[++i];
                c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
            }
            sb.Append(c);
        }
        return sb.ToString();
    }

    public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
    public static void SetInt(string key, int value) { Data[key] = value; }
    public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    public static void SetString(string key, string value) { Data[key] = value ?? ""; }
    public static void Save() {
        File.WriteAllLines(FilePath, Data.Select(kv => (kv.Value is int ? "i\t" : "s\t") + Escape(kv.Key) + "\t"
            + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
    }
    internal static void Forget() { data = new Dictionary<string, object>(); File.Delete(FilePath); }
}

public class TextAsset : Object {
    internal TextAsset(string name, string text) { this.name = name; this.text = text; }
    public string text { get; private set; }
}

// Files under <program folder>/Resources; a path names a file with any extension. .txt/.json load as TextAsset,
// anything else as a blank asset: an AudioClip (1 s) when one is asked for, otherwise a template GameObject.
public static class Resources {
    static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

    public static Object Load(string path) { return Load(path, typeof(Object)); }
    public static Object Load(string path, Type type) {
        if (loaded.TryGetValue(type.Name + ":" + path, out var cached)) return cached;
        var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        var dir = Path.GetDirectoryName(full);
        var stem = Path.GetFileName(full);
        var file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem) : null;
        if (file == null) return null;
        var ext = Path.GetExtension(file).ToLowerInvariant();
        Object asset = ext == ".txt" || ext == ".json" ? new TextAsset(stem, File.ReadAllText(file))
            : type == typeof(AudioClip) ? new AudioClip(stem, 1f)
            : new GameObject(stem, false);
        return type.IsInstanceOfType(asset) ? loaded[type.Name + ":" + path] = asset : null;
    }
    public static void UnloadUnusedAssets() { }
}

public static class Debug {
    public static void Log(object message) { Console.Error.WriteLine(message); }
    public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
    public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
}

public static class QualitySettings {
    public static int pixelLightCount { get; set; } = 4;
}

public static class SystemInfo {
    public static bool supportsRenderTextures { get { return false; } }
}

public static class GL {
    public static void SetRevertBackfacing(bool revertBackFaces) { }
}

// HTTP GET started at construction; WWW_HOSTS ("host=ip:port;...") sends a URL's host to another address.
public class WWW {
    static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
    readonly Task<(string text, string error)> task;

    public WWW(string url) { var target = Rewrite(url); task = Task.Run(() => Fetch(target)); }

    // The frame that resumes a coroutine waiting on the request waits for the answer (up to the timeout), so
    // the host's fixed-step frames, which take no real time, see it on that frame.
    public bool isDone { get { task.Wait(); return true; } }
    public string error { get { return isDone ? task.Result.error : null; } }
    public string text { get { return isDone ? task.Result.text : ""; } }

    static async Task<(string, string)> Fetch(string url) {
        try {
            using (var response = await client.GetAsync(url)) {
                var body = await response.Content.ReadAsStringAsync();
                return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
            }
        } catch (Exception e) { return ("", e.Message); }
    }

    static string Rewrite(string url) {
        var hosts = Environment.GetEnvironmentVariable("WWW_HOSTS");
        if (string.IsNullOrEmpty(hosts) || !Uri.TryCreate(url, UriKind.Absolute, out var uri)) return url;
        foreach (var entry in hosts.Split(';')) {
            var kv = entry.Split('=');
            if (kv.Length != 2 || !kv[0].Trim().Equals(uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
            var to = new Uri("http://" + kv[1].Trim());
            return new UriBuilder(uri) { Host = to.Host, Port = to.Port }.Uri.ToString();
        }
        return url;
    }
}

// The device bridge: every call is recorded in Host.JavaCalls and answers a default value.
public class AndroidJavaObject {
    readonly string className;
    public AndroidJavaObject(string className, params object[] args) : this(className) { Record("new", args); }
    protected AndroidJavaObject(string className) { this.className = className; }

    protected void Record(string member, object[] args) {
        Host.JavaCalls.Add(className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));
    }
    public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
    public void Call(string methodName, params object[] args) { Record(methodName, args); }
    public T Get<T>(string fieldName) { Record(fieldName, null); return default(T); }
}

public class AndroidJavaClass : AndroidJavaObject {
    public AndroidJavaClass(string className) : base(className) { }
    public T GetStatic<T>(string fieldName) { Record(fieldName, null); return default(T); }
    public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
}
}
