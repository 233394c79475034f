/*
 * Checks that the settings buttons switch music and sound off and back on, and that the choice
 * survives reloading the main menu; the saved ints are reversed, with 1 meaning off and 0 meaning
 * on.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SoundSettingsToggleAndAreSavedReversed()
    {
        Play.Menu();
        Assert.True(AudioControl.OnMusic);
        Assert.True(PoolAudio.Instance.bgSound.isPlaying);
        Play.Tap("OpenSetting");

        Play.Tap("MusicBt");
        Assert.False(AudioControl.OnMusic);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.False(PoolAudio.Instance.bgSound.isPlaying);
        Play.Tap("SoundBt");
        Assert.False(AudioControl.OnSound);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Host.Run(1);
        PoolAudio.Instance.CreateFx("button");
        // With sound off, asking for an effect must leave no active object named after it.
        Assert.DoesNotContain(Host.Objects, g => g.name == "button" && g.activeSelf);

        // Reloading the menu checks that the muted state holds across a scene load.
        Host.LoadScene("MainMenu");
        Host.Frame();
        Assert.False(AudioControl.OnMusic);
        Assert.False(AudioControl.OnSound);
        Assert.False(PoolAudio.Instance.bgSound.isPlaying);

        Play.Tap("OpenSetting");
        Play.Tap("MusicBt");
        Assert.True(AudioControl.OnMusic);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(PoolAudio.Instance.bgSound.isPlaying);
        Play.NoErrors();
    }
}
