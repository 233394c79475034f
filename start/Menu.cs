// The main menu scene (to be written).
public static partial class Scenes
{
    static void RegisterMenu() { }
}
