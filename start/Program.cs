// The start: boots the game as Unity would (loads the first scene and runs frames), then plays the user.
// Each line of standard input is a number of seconds to let pass, a button to tap, or "press K"/"release K"
// for a key; after each line the texts on screen are printed.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Scenes.Register();
        Boot();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            string[] words = line.Split(' ', 2);
            if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Host.Run(seconds);
            else if (words.Length == 2 && (words[0] == "press" || words[0] == "release") && Enum.TryParse(words[1], true, out KeyCode key))
            {
                if (words[0] == "press") Input.Press(key); else Input.Release(key);
                Host.Frame();
            }
            else if (Host.Tap(line)) Host.Frame();
            else Console.WriteLine("(no button '" + line + "' on screen)");
            Print();
        }
        return 0;
    }

    /// <summary>Loads the first scene and runs frames until the loading screen has gone (at most a minute).</summary>
    public static void Boot()
    {
        Host.LoadScene(Scenes.First);
        for (int i = 0; i < 3600 && (LoadingControl.Instance == null || LoadingControl.Instance.gameObject.activeSelf || i < 2); i++) Host.Frame();
    }

    static void Print()
    {
        Console.WriteLine("== " + Application.loadedLevelName + " ==");
        foreach (string t in Host.ScreenTexts()) Console.WriteLine(t.Replace("\n", " / "));
    }
}
