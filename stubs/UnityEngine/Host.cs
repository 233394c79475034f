// The host's side of the engine stand-in: what Unity's player does. The start (or a test) registers how
// each scene is built and which objects the Resources paths give, then runs frames: triggers (while time runs), Start,
// Update, invokes, coroutines, LateUpdate, scene loads and destruction, in that order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds of game time one frame advances at timeScale 1.</summary>
        public static float step = 1f / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool buildingAsset;
        static int deferWake;
        static readonly List<GameObject> deferred = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string pendingScene;
        /// <summary>Exceptions thrown by the game's scripts; Unity logs them and goes on, and so does this.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>Forgets every object, scene and resource, for a new run in the same process.</summary>
        public static void Reset()
        {
            objects.Clear(); deferred.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear();
            scenes.Clear(); resources.Clear(); loaded.Clear(); errors.Clear();
            pendingScene = null; deferWake = 0; buildingAsset = false;
            Time.Reset(); Input.Reset(); Physics2D.Reset(); SceneManager.Reset();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterResource(string path, Func<Object> make) => resources[path] = make;

        /// <summary>Makes an asset (a prefab): its objects are not in any scene and never wake.</summary>
        public static T Asset<T>(Func<T> make)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return make(); }
            finally { buildingAsset = was; }
        }

        internal static Object LoadResource(string path)
        {
            if (loaded.TryGetValue(path, out Object o)) return o;
            Object made = resources.TryGetValue(path, out Func<Object> make) ? Asset(make) : DataFiles.Load(path);
            if (made != null) made.name = path.Substring(path.LastIndexOf('/') + 1);
            return loaded[path] = made;
        }

        /// <summary>Loads a scene at once, as the first scene of the game is loaded.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.persistent && !go.destroyed) DestroyNow(go);
            SceneManager.activeName = name;
            BeginDefer();
            try { build(); }
            finally { EndDefer(); }
            SceneManager.RaiseLoaded(name);
        }
        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            pendingScene = name;
        }

        internal static void Register(GameObject go)
        {
            if (go.isAsset) return;
            objects.Add(go);
            if (deferWake > 0) deferred.Add(go);
        }
        internal static bool Live(GameObject go) => !go.isAsset && !go.destroyed && !deferred.Contains(go);

        internal static void BeginDefer() => deferWake++;
        internal static void EndDefer() { if (--deferWake == 0) WakeDeferred(); }

        static void WakeDeferred()
        {
            GameObject[] list = deferred.ToArray();
            deferred.Clear();
            foreach (GameObject go in list)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || c.destroyed) return;
            mb.awoken = true;
            Safe(() => Messages.Call(mb, "Awake", null, true));
            if (mb.enabledValue && mb.gameObject.activeInHierarchy && !mb.destroyed) Safe(() => Messages.Call(mb, "OnEnable", null, true));
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!Live(go)) return;
            if (nowActive)
            {
                if (!go.activeInHierarchy) return;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || c.destroyed || !go.activeInHierarchy) continue;
                    if (!mb.awoken) Wake(mb);
                    else if (mb.enabledValue) Safe(() => Messages.Call(mb, "OnEnable", null, true));
                }
            }
            else
            {
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabledValue && !c.destroyed)
                    {
                        StopAllCoroutines(mb);
                        Safe(() => Messages.Call(mb, "OnDisable", null, true));
                    }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfValue) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void QueueDestroy(Object o) { if (!ReferenceEquals(o, null) && !toDestroy.Contains(o)) toDestroy.Add(o); }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // No OnDestroy message is sent to the scripts of a destroyed object or component,
            // whereas Unity calls OnDestroy on each script whose object had been active.
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                go.destroyed = true;
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) { c.destroyed = true; StopAllCoroutines(c as MonoBehaviour); CancelAll(c as MonoBehaviour); }
                go.transform.parentValue?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabledValue && c.gameObject.activeInHierarchy)
                    Safe(() => Messages.Call(mb, "OnDisable", null, true));
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                StopAllCoroutines(c as MonoBehaviour); CancelAll(c as MonoBehaviour);
            }
            else o.destroyed = true;
        }

        internal static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { errors.Add(e); Console.Error.WriteLine(e); }
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = mb, methodName = name };
            if (routine == null) return co;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)mb && co.methodName == name) co.done = true;
        }
        static void StopAllCoroutines(MonoBehaviour mb)
        {
            if (mb == null) return;
            foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.done = true;
        }

        // Runs a coroutine until it yields something it must wait for.
        static void Advance(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { errors.Add(e); Console.Error.WriteLine(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        /// <summary>
        /// A yielded value other than WaitForSeconds or a Coroutine resumes on the next frame,
        /// whereas Unity resumes a WaitForEndOfFrame at the end of the same frame.
        /// </summary>
        static bool Ready(Coroutine co) => Time.frameCount > co.yieldFrame && co.waitingFor switch
        {
            WaitForSeconds _ => Time.time >= co.resumeAt,
            Coroutine other => other.done,
            _ => true,
        };

        internal static void Invoke(MonoBehaviour mb, string name, float time) => invokes.Add((mb, name, Time.time + time));
        internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(i => i.mb == (object)mb && i.name == name);
        static void CancelAll(MonoBehaviour mb) { if (mb != null) invokes.RemoveAll(i => i.mb == (object)mb); }

        // ---- the frame ----
        static IEnumerable<MonoBehaviour> Running() =>
            objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(m => m.awoken && m.enabledValue && !m.destroyed).ToArray();

        static bool Runs(MonoBehaviour m) => !m.destroyed && m.enabledValue && m.gameObject.activeInHierarchy;

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            // Every frame advances by the fixed step, whereas in Unity deltaTime is the real time
            // the previous frame took.
            Time.Advance(step);
            if (Time.timeScale > 0) Safe(Physics2D.SendTriggers);
            foreach (MonoBehaviour mb in Running())
                if (!mb.started && Runs(mb)) { mb.started = true; Safe(() => Messages.Call(mb, "Start", null, true)); }
            foreach (MonoBehaviour mb in Running())
                if (mb.started && Runs(mb)) Safe(() => Messages.Call(mb, "Update", null, true));
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.mb.destroyed) Safe(() => Messages.Call(inv.mb, inv.name, null, true));
            }
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co) && Runs(co.owner)) { co.waitingFor = null; Advance(co); }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Running())
                if (mb.started && Runs(mb)) Safe(() => Messages.Call(mb, "LateUpdate", null, true));
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames for that many seconds of real time (frames of <see cref="step"/>).</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-6f; t += step) Frame();
        }

        /// <summary>Taps the active button of that name, as a finger on the screen: its onClick runs.</summary>
        public static bool Tap(string name)
        {
            Button b = objects.Where(g => !g.destroyed && g.name == name && g.activeInHierarchy)
                .Select(g => g.GetComponent<Button>()).FirstOrDefault(x => x != null && x.interactable && x.enabled);
            if (b == null) return false;
            Safe(() => b.onClick.Invoke());
            return true;
        }

        /// <summary>The texts on screen now (active Text and TextMeshPro components that are not empty).</summary>
        public static List<string> ScreenTexts() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components)
                .Select(c => c is Text t && t.enabled ? t.text : c is TMPro.TMP_Text m && m.enabled ? m.text : null)
                .Where(s => !string.IsNullOrEmpty(s)).ToList();

        /// <summary>The live objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed);
    }
}
