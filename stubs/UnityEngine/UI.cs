// Stand-ins for UnityEngine.UI (Text, Image, Button), UnityEngine.Events and UnityEngine.EventSystems.
// A button's onClick holds calls by method name on a target, as Unity's persistent calls do, so a copy
// of a prefab calls its own copy's methods; the host's tap runs them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);

    public class UnityEvent
    {
        public class PersistentCall
        {
            public Object target;
            public string methodName;
            public object argument;
        }
        List<PersistentCall> calls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction a) => (listeners ??= new List<UnityAction>()).Add(a);
        public void RemoveListener(UnityAction a) => listeners?.Remove(a);
        /// <summary>What the scene sets: call target.methodName(argument) on each invoke.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        public void Invoke()
        {
            foreach (PersistentCall c in calls.ToArray())
            {
                if (c.target == null) continue;
                MethodInfo m = c.target.GetType().GetMethod(c.methodName, BindingFlags.Instance | BindingFlags.Public);
                object[] args = m.GetParameters().Length == 0 ? null : new[] { c.argument };
                try { m.Invoke(c.target, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            if (listeners != null) foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        /// <summary>
        /// Does nothing in this stub. Unity's Image.SetNativeSize resizes the RectTransform to the
        /// pixel size of the sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static string activeName = "";
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
        /// <summary>
        /// This stub always reports LoadSceneMode.Single, whereas Unity passes the mode the scene
        /// was actually loaded with.
        /// </summary>
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        internal static void Reset() { activeName = ""; sceneLoaded = null; }
    }
}

namespace UnityEngine.Playables
{
    /// <summary>Only the namespace is used (by a `using`).</summary>
    public interface IPlayable { }
}
