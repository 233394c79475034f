// Helpers the scene code uses to make objects as Unity's scene and prefab files would hold them.
// Art is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Ui(string name, Transform parent = null, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();
    public static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component => Obj(name, parent, x, y).AddComponent<T>();

    public static Text Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
    {
        var t = Ui(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, float x = 0, float y = 0)
    {
        var i = Ui(name, parent, x, y).AddComponent<Image>();
        i.sprite = Sprite(name);
        return i;
    }

    /// <summary>A button whose tap calls target.method(argument), as its onClick would in the scene file.</summary>
    public static Button Button(string name, Transform parent, UnityEngine.Object target, string method, object argument = null, float x = 0, float y = 0)
    {
        var go = Ui(name, parent, x, y);
        go.AddComponent<Image>().sprite = Sprite(name);
        var b = go.AddComponent<Button>();
        if (target != null) b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    /// <summary>Adds another call to a button's onClick.</summary>
    public static Button Also(this Button b, UnityEngine.Object target, string method, object argument = null)
    {
        b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    public static Sprite Sprite(string name) => new Sprite { name = name };
    public static Sprite[] Sprites(string name, int count)
    {
        var s = new Sprite[count];
        for (int i = 0; i < count; i++) s[i] = Sprite(name + i);
        return s;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>An animator on go; each event is (state, seconds into it, message) as its clips would send.</summary>
    public static Animator Animator(GameObject go, bool unscaled, params (string state, float at, string message)[] events)
    {
        var a = go.AddComponent<Animator>();
        if (events.Length > 0)
        {
            var c = go.AddComponent<ClipEvents>();
            c.animator = a;
            c.unscaledTime = unscaled;
            foreach (var e in events) c.clips.Add(new ClipEvents.Clip { state = e.state, at = e.at, message = e.message });
        }
        return a;
    }
    public static Animator Animator(GameObject go, params (string state, float at, string message)[] events) => Animator(go, false, events);

    /// <summary>A prefab: objects made by make are assets, outside any scene, until instantiated.</summary>
    public static GameObject Prefab(string name, Action<GameObject> fill)
    {
        return Host.Asset(() =>
        {
            var go = new GameObject(name);
            fill?.Invoke(go);
            return go;
        });
    }

    public static T Data<T>(string path) where T : UnityEngine.Object =>
        (T)Resources.Load(path) ?? throw new InvalidOperationException("No data at " + path);
}
