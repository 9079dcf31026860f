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
        Stopwatch watch = Stopwatch.StartNew();

        Scenes.Splash();

        Assert.Equal("_menu", Application.loadedLevelName);
        Assert.True(watch.ElapsedMilliseconds >= 3000);
    }
}
