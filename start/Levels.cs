// The level scenes ("mapTur" and the maps the menu opens) and the Resources prefabs they load.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The maps the menu opens, by scene name: a plain map and a defence map.</summary>
    public static readonly string[] Maps = { "map1", "map2" };

    static readonly Dictionary<string, WaveDetails> waveAssets = new Dictionary<string, WaveDetails>();

    /// <summary>A map's wave data as an asset (what the menu's map buttons point at).</summary>
    public static WaveDetails WaveAsset(string map)
    {
        if (!waveAssets.TryGetValue(map, out WaveDetails w)) waveAssets[map] = w = Host.Asset(() => Waves(map));
        return w;
    }

    /// <summary>Builds a map's WaveDetails object (TO BE WRITTEN: waves, missions, chests, rewards, enemies).</summary>
    static WaveDetails Waves(string map)
    {
        var w = Build.Add<WaveDetails>(Build.Obj("Wave" + map));
        w.waveManager = Build.Add<WaveManager>(w.gameObject);
        w.mapIndex = map == "mapTur" ? 0 : int.Parse(map.Substring(3));
        w.typePlay = map == "map2" ? WaveDetails.TypePlay.def : map == "mapTur" ? WaveDetails.TypePlay.tur : WaveDetails.TypePlay.normal;
        return w;
    }

    static void RegisterLevels()
    {
        waveAssets.Clear();
    }
}
