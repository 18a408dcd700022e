/*
 * Checks that the loading scene's percent label and slider rise evenly, reaching about half after
 * one second.
 */
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingScreenFillsOverTwoSeconds()
    {
        Play.Load("01");
        Engine.Wait(0.98f);
        Assert.InRange(int.Parse(Play.Label("LoadText").TrimEnd('%')), 49, 50);
        Assert.Equal(0.5f, Play.Slider("LogoAndLoadBG"), 2);
        Engine.Wait(0.9f);
        Assert.InRange(int.Parse(Play.Label("LoadText").TrimEnd('%')), 94, 95);
    }
}
