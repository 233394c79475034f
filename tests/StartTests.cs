/*
 * Checks where boot lands: the tutorial map on a fresh profile, and the main menu once the
 * turgameplay pref is set.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootGoesToTheTutorialLevelOnANewProfileAndToTheMenuAfterIt()
    {
        Play.Boot();
        Assert.Equal("mapTur", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(LoadingControl.Instance.gameObject.activeSelf);
        // The loading text must have reached 100% before the loading screen hid.
        Assert.Contains("100%", LoadingControl.Instance.textLoading.text);
        Play.NoErrors();

        Play.Boot(new Dictionary<string, int> { { "turgameplay", 1 } });
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Play.NoErrors();
    }
}
