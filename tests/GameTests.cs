using System.Diagnostics;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void SplashOpensMenuAfterThreeSeconds()
    {
        GameObject splash = new GameObject("splash");
        splash.AddComponent<splashScript>();
        Stopwatch watch = Stopwatch.StartNew();

        splash.SendMessage("Start");

        Assert.Equal("_menu", Application.loadedLevelName);
        Assert.True(watch.ElapsedMilliseconds >= 3000);
    }
}
