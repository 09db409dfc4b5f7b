// Stand-in for the Unity engine's built-in components (plain stand-in: nothing is drawn or heard; rigidbodies move
// by their velocity with no collisions, sounds and animations only keep time).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

// Mass 1 and no collisions (the host plays physics' part). Each frame the engine moves the transform by
// velocity * Time.deltaTime. AddForce adds the force to the velocity as given: the callers scale it by the frame time.
public class Rigidbody : Component {
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
    public float angularDrag { get; set; } = 0.05f;
    public Vector3 centerOfMass { get; set; }
    public void AddForce(Vector3 force) { velocity = velocity + force; }
}

public class Collider : Component {
    public bool isTrigger { get; set; }
}

// What OnCollisionEnter receives; the host builds it from the other object.
public class Collision {
    public Collision(GameObject other) { gameObject = other; }
    public GameObject gameObject { get; private set; }
    public Transform transform { get { return gameObject.transform; } }
    public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
}

// material and sharedMaterial are the same material here (no per-renderer copy).
public class Renderer : Component {
    public bool enabled { get; set; } = true;
    public Material[] materials { get; set; } = new Material[1];
    public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { materials = new[] { value }; } }
    public Material sharedMaterial { get { return material; } set { material = value; } }
}

public class Texture : Object { }

public class RenderTexture : Texture {
    public RenderTexture(int width, int height, int depth) { }
    public bool isPowerOfTwo { get; set; }
}

public class Material : Object {
    readonly Dictionary<string, object> values = new Dictionary<string, object>();
    public Material() { }   // for the host, which has no shader files to build materials from

    public Color GetColor(string propertyName) { return values.TryGetValue(propertyName, out var c) ? (Color)c : Color.white; }
    public void SetColor(string propertyName, Color color) { values[propertyName] = color; }
    public void SetTexture(string propertyName, Texture texture) { values[propertyName] = texture; }
    public void SetTextureOffset(string propertyName, Vector2 offset) { values[propertyName + ":offset"] = offset; }
    public void SetTextureScale(string propertyName, Vector2 scale) { values[propertyName + ":scale"] = scale; }
    public void SetMatrix(string propertyName, Matrix4x4 matrix) { values[propertyName] = matrix; }
}

public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

public class Camera : Behaviour {
    public float fieldOfView = 60f;
    public float nearClipPlane = 0.3f;
    public float farClipPlane = 1000f;
    public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
    public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
    public Color backgroundColor;
    public RenderTexture targetTexture;
    public Matrix4x4 worldToCameraMatrix = Matrix4x4.identity;
    public Matrix4x4 projectionMatrix = Matrix4x4.identity;
    public void ResetWorldToCameraMatrix() { worldToCameraMatrix = Matrix4x4.identity; }
    public void Render() { }

    // The first enabled, active camera on an object tagged "MainCamera".
    public static Camera main {
        get {
            return World.objects.Where(g => !g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        }
    }

    // Plain perspective mapping that ignores the camera's rotation: (sx, sy) pixels around the screen centre, depth in z.
    public Vector3 ScreenToWorldPoint(Vector3 p) {
        float upp = 2f * p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) / Screen.height;
        return transform.position + new Vector3((p.x - Screen.width / 2f) * upp, (p.y - Screen.height / 2f) * upp, p.z);
    }
}

public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

public class AnimationState {
    internal bool playing;
    public float time;
    public float speed = 1f;
    public float length { get { return 1f; } }   // every clip lasts 1 s
    public float normalizedTime { get { return time / length; } set { time = value * length; } }
}

// Clips are only names: a state is made on first use, plays for its 1 s length (or until Stop when looping).
public class Animation : Behaviour {
    public WrapMode wrapMode;
    [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

    public AnimationState this[string name] {
        get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState(); return s; }
    }
    public bool isPlaying { get { return states.Values.Any(s => s.playing); } }
    public void Play() { Play(states.Keys.FirstOrDefault() ?? ""); }
    // Plays from the state's current time (a finished clip starts again) and stops the others.
    public void Play(string name) {
        var state = this[name];
        foreach (var s in states.Values) s.playing = false;
        if (state.time >= state.length) state.time = 0f;
        state.playing = true;
    }
    public void Stop() { foreach (var s in states.Values) { s.playing = false; s.time = 0f; } }
    public void Rewind() { foreach (var s in states.Values) s.time = 0f; }

    internal void Advance(float dt) {
        foreach (var s in states.Values.Where(s => s.playing)) {
            s.time += dt * s.speed;
            if (wrapMode != WrapMode.Loop && s.time >= s.length) { s.playing = false; s.time = 0f; }
        }
    }
}

public class AudioClip : Object {
    internal AudioClip(string name, float length) { this.name = name; this.length = length; }
    public float length { get; private set; }
}

// Plays for the clip's length in unscaled frame time (sound ignores Time.timeScale), or until Stop/Pause unless loop.
public class AudioSource : Behaviour {
    public AudioClip clip;
    public float volume = 1f;
    public bool loop;
    public bool mute;
    [NonSerialized] bool playing, paused;
    [NonSerialized] float elapsed;

    public float time { get { return Mathf.Max(elapsed, 0f); } }
    public bool isPlaying { get { return playing; } }
    // After Pause, Play resumes where it stopped.
    public void Play() { if (!paused) elapsed = 0f; paused = false; playing = clip != null; }
    // delay in samples at 44.1 kHz
    public void Play(ulong delay) { Play(); elapsed = -(delay / 44100f); }
    public void Stop() { playing = paused = false; elapsed = 0f; }
    public void Pause() { if (playing) { playing = false; paused = true; } }

    internal void Advance(float step) {
        if (!playing || clip is null) return;
        elapsed += step;
        if (elapsed < clip.length) return;
        if (loop) elapsed %= clip.length;
        else { playing = false; elapsed = 0f; }
    }
}

public class AudioListener : Behaviour {
    public static float volume { get; set; } = 1f;
}

public class ParticleEmitter : Component {
    public float maxEmission;
    public float maxEnergy;
}

public class GUIText : Behaviour {
    public string text = "";
}
}
