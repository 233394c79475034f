// Stand-ins for UnityEngine's time, input, screen, log, camera, animator, audio, particle and renderer
// types. They keep the state the game sets and reads; pictures and sound are not produced.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Here this is just the last frame's deltaTime with no smoothing, whereas Unity averages
        /// the frame time over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledTime = 0; frameCount = 0; timeScale = 1; }
    }

    public enum KeyCode { None, A = 97, D = 100, I = 105, J = 106, K = 107, O = 111, S = 115, U = 117, W = 119 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        /// <summary>The host presses a key (held until released).</summary>
        public static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        /// <summary>The host releases a key.</summary>
        public static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 that anything may assign, whereas Unity's Screen.width and height
        /// are read-only and report the real window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the host may silence it.</summary>
        public static System.IO.TextWriter output = Console.Error;
        public static void Log(object message) => output?.WriteLine(message);
        public static void LogError(object message) => output?.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static string loadedLevelName => SceneManagement.SceneManager.activeName;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => Host.objects
            .Where(g => !g.destroyed && g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        /// <summary>
        /// Treats the camera as orthographic and unrotated and uses only its position, whereas
        /// Unity applies the camera's full transform and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>The state last played (the clips themselves are art and not here).</summary>
        public string currentState = "";
        /// <summary>Counts the plays that (re)started a state, so the host knows when a clip begins.</summary>
        public int playCount;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) { if (stateName != currentState) Play(stateName, -1, 0); }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; playCount++; }
        /// <summary>
        /// Any parameter name is accepted and remembered here, whereas Unity's Animator only knows
        /// the parameters its controller defines.
        /// </summary>
        public void SetBool(string n, bool v) => bools[n] = v;
        public bool GetBool(string n) => bools.TryGetValue(n, out bool v) && v;
        public void SetInteger(string n, int v) => ints[n] = v;
        public int GetInteger(string n) => ints.TryGetValue(n, out int v) ? v : 0;
        public void SetFloat(string n, float v) => floats[n] = v;
        public float GetFloat(string n) => floats.TryGetValue(n, out float v) ? v : 0;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, even for a clip that does not loop, whereas
        /// in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        /// <summary>How long one play emits, and how long an emitted particle lives, in seconds.</summary>
        public float duration = 1f, lifetime = 1f;
        public bool loop;
        public bool enableEmission = true;
        /// <summary>
        /// No particles are simulated: only the time emission stops and the time the last particle
        /// dies are kept. So isPlaying and IsAlive follow Time.time alone.
        /// </summary>
        [NonSerialized] float emittingUntil = float.NegativeInfinity, aliveUntil = float.NegativeInfinity;
        public bool isPlaying => Time.time < emittingUntil;
        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play(bool withChildren = true)
        {
            foreach (var p in Systems(withChildren)) p.emittingUntil = p.loop ? float.PositiveInfinity : Time.time + p.duration;
        }
        public void Stop(bool withChildren = true)
        {
            foreach (var p in Systems(withChildren))
                if (p.isPlaying) { p.aliveUntil = Math.Max(p.aliveUntil, Time.time + (p.enableEmission ? p.lifetime : 0)); p.emittingUntil = float.NegativeInfinity; }
        }
        public void Emit(int count) { if (count > 0) aliveUntil = Math.Max(aliveUntil, Time.time + lifetime); }
        public bool IsAlive(bool withChildren = true) =>
            Systems(withChildren).Any(p => Time.time < p.aliveUntil || (p.isPlaying && (p.loop || Time.time < p.emittingUntil + p.lifetime)));
    }

    public class Sprite : Object { }
    public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public Color color = Color.white;
    }
    public class Font : Object { public Material material = new Material(); }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// IDs count up from 1 in the order names are first asked for, for example the first name
        /// gets 1 and the next new one 2, so they differ from the IDs Unity hands out.
        /// </summary>
        public static int PropertyToID(string name) => ids.TryGetValue(name, out int id) ? id : ids[name] = ids.Count + 1;
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<int, Color> colors = new Dictionary<int, Color>();
        public void SetColor(int id, Color c) => colors[id] = c;
        public Color GetColor(int id) => colors.TryGetValue(id, out Color c) ? c : default;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material sharedMaterial;
        public bool enabled = true;
        [NonSerialized] MaterialPropertyBlock block = new MaterialPropertyBlock();
        public void SetPropertyBlock(MaterialPropertyBlock b) => block = new MaterialPropertyBlock { colors = new Dictionary<int, Color>(b.colors) };
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Vector2 size = Vector2.one;
        public Color color = Color.white;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color = Color.white;
        public string text = "";
    }

    public struct LayerMask
    {
        // The game's layers (its tags and layers are scene data): 11 blocks the hero, 12 is what enemies look for;
        // the strikes' hit boxes are on layers of their own.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "edie", "enemy", "enemyknock", "wall", "player", "playerskill", "dash", "knockdown", "playerattack", "enemyattack" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
    }
}
