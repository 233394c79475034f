using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact] // A2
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
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        PoolAudio.Instance.CreateFx("button");
        Assert.DoesNotContain(Host.Objects, g => g.name == "button" && g.activeSelf);

        Play.Tap("MusicBt");
        Assert.True(AudioControl.OnMusic);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(PoolAudio.Instance.bgSound.isPlaying);
        Play.NoErrors();
    }
}
