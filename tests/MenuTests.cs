using UnityEngine;
using Xunit;

public class MenuTests
{
    public MenuTests() => Host.Reset();

    [Fact]
    public void SplashAsksForTheMainMenuAfterOneAndAHalfSeconds()
    {
        Host.Add<LoadingScript>("Loading");
        Host.Frames(1, 0);
        Host.Frames(5, 0.25f);
        Assert.Equal("", Application.loadedLevelName);
        Host.Frames(1, 0.25f);
        Assert.Equal("MainMenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuPlayClicksOnPressAndAsksForTigerSelectionOnRelease()
    {
        var audio = Host.HudCamera();
        var menu = Host.Add<MainMenuScene>("Menu");
        menu.play = Host.Button("play", 0, 2);
        menu.sound = Host.Button("sound", 2, 0);
        menu.rateus = Host.Button("rateus", -2, 0);
        menu.moreapp = Host.Button("moreapp", 0, -2);
        menu.fbLike = Host.Button("fbLike", 4, 0);
        Host.Frames(1);

        Host.Press(menu.play);
        Assert.True(Host.Source(audio, "buttonClickSource").isPlaying);
        Assert.Equal("", Application.loadedLevelName);
        Host.Release();
        Assert.Equal("TigerSelection", Application.loadedLevelName);
        Assert.Empty(Engine.errors);
    }
}
