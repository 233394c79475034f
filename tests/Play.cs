// Runs the game as the start joins it (its scenes, its data), on a fresh profile, playing the host's part.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A new run: no objects, a fresh PlayerPrefs file holding only the given ints, every scene registered.</summary>
    public static void Fresh(Dictionary<string, int> prefs = null)
    {
        Host.Reset();
        Random.InitState(1);
        Debug.output = null;
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
        UnityEngine.Purchasing.AppStore.PayForTest(false);
        UnityEngine.Purchasing.AppStore.requests.Clear();
        Firebase.Analytics.FirebaseAnalytics.events.Clear();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N") + ".json");
        if (prefs != null) foreach (var p in prefs) PlayerPrefs.SetInt(p.Key, p.Value);
        Scenes.Register();
    }

    /// <summary>Boots from the first scene until the loading screen has gone, as the start does.</summary>
    public static void Boot(Dictionary<string, int> prefs = null)
    {
        Fresh(prefs);
        Program.Boot();
    }

    /// <summary>Boots into the main menu (the level tutorial done).</summary>
    public static void Menu() => Boot(new Dictionary<string, int> { { "turgameplay", 1 }, { "turMenu", 1 } });

    /// <summary>Runs frames until the loading screen has brought up that scene and gone.</summary>
    public static void Loaded(string scene)
    {
        for (int i = 0; i < 3600 && (Application.loadedLevelName != scene || LoadingControl.Instance.gameObject.activeSelf); i++) Host.Frame();
        Assert.Equal(scene, Application.loadedLevelName);
    }

    /// <summary>Boots into the menu (where onMenu may set things up), opens a map as the map popup's Fight does,
    /// and plays until the hero has walked in.</summary>
    public static void Level(string map, System.Action onMenu = null)
    {
        Menu();
        onMenu?.Invoke();
        LoadingControl.Instance.Init(map);
        Loaded(map);
        Host.Run(4);
    }

    public static void Tap(string button)
    {
        Assert.True(Host.Tap(button), "no button " + button + " on screen");
        Host.Frame();
    }

    public static void NoErrors() => Assert.Empty(Host.errors);
}
