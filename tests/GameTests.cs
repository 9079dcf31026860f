/*
 * Checks the game scripts' behaviour through the Scenes host. Every test starts from an empty
 * scene, a deleted PlayerPrefs file, zero interstitials and a fresh manager. It then builds a
 * scene, drives a mouse, a touch or a contact, and asserts on manager fields, control textures,
 * player velocity and facing, the loaded level name and stored values.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the constructor sets this field anew every
    /// time.
    /// </summary>
    gameManagerScript manager;

    // A first start: an empty scene and nothing stored.
    public GameTests()
    {
        // Clear is used rather than LoadLevel because LoadLevel keeps objects marked keptOnLoad,
        // which would include the manager left over from the previous test. Clearing leaves
        // Manager below as the only one.
        GameObject.scene.Clear();
        // With no file, GetInt returns its defaults: best height 0, sound on and swipe mode.
        File.Delete(PlayerPrefs.path);
        AdNetwork.interstitialsShown = 0;
        manager = Scenes.Manager();
    }

    static GameObject Tagged(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag);
    }

    static void AssertVelocity(float x, float y, playerMovement player)
    {
        Assert.Equal(x, player.rigidbody2D.velocity.x);
        Assert.Equal(y, player.rigidbody2D.velocity.y);
    }

    [Fact]
    public void SplashOpensMenuAfterThreeSeconds()
    {
        Stopwatch watch = Stopwatch.StartNew();

        Scenes.Splash();

        Assert.Equal("_menu", Application.loadedLevelName);
        // Splash returns only after the splash coroutine has run, and the stub's StartCoroutine
        // sleeps through each WaitForSeconds, so at least 3000 ms must have passed.
        Assert.True(watch.ElapsedMilliseconds >= 3000);
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void SettingsShowStoredSoundAndMode(bool sound, bool swipe)
    {
        manager.sound = sound;
        manager.swipe = swipe;

        settingsScript settings = Scenes.Settings();

        // A checked box means the setting is on, and tbox always shows the opposite of sbox.
        Assert.Same(sound ? Scenes.boxChecked : Scenes.box, settings.soundbox.texture);
        Assert.Same(swipe ? Scenes.boxChecked : Scenes.box, settings.sbox.texture);
        Assert.Same(swipe ? Scenes.box : Scenes.boxChecked, settings.tbox.texture);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SettingsBackClicksOnPressAndOpensMenuOnRelease(bool sound)
    {
        manager.sound = sound;
        settingsScript settings = Scenes.Settings();

        // Pixel (301, 21) lies inside back's inset (300, 20, 100, 50). The press plays the click
        // only when sound is on, and only the release changes the level.
        Scenes.Mouse(301, 21, true);
        Assert.Equal(sound, settings.audio.isPlaying);
        Assert.Equal("_settings", Application.loadedLevelName);

        Scenes.Mouse(301, 21, false);
        Assert.Equal("_menu", Application.loadedLevelName);
    }

    [Fact]
    public void ReleaseAwayFromEveryControlDoesNothing()
    {
        settingsScript settings = Scenes.Settings();

        // Every control's inset starts at x 300, so x 10 misses them all.
        Scenes.Mouse(10, 700, false);

        Assert.Equal("_settings", Application.loadedLevelName);
        Assert.True(manager.sound && manager.swipe);
        Assert.Same(Scenes.boxChecked, settings.soundbox.texture);
        Assert.Same(Scenes.boxChecked, settings.sbox.texture);
    }

    [Fact]
    public void SoundBoxReleaseTogglesSound()
    {
        settingsScript settings = Scenes.Settings();

        Scenes.Click(settings.soundbox);
        Assert.False(manager.sound);
        Assert.Same(Scenes.box, settings.soundbox.texture);

        Scenes.Click(settings.soundbox);
        Assert.True(manager.sound);
        Assert.Same(Scenes.boxChecked, settings.soundbox.texture);
    }

    [Fact]
    public void ModeBoxReleaseSelectsOnlyTheUncheckedMode()
    {
        settingsScript settings = Scenes.Settings();
        // The clicks start from swipe mode. Clicking the box that is already checked changes
        // nothing, so the first sbox click and the second tbox click leave the mode as it was.
        GUITexture[] clicks = { settings.sbox, settings.tbox, settings.tbox, settings.sbox };
        bool[] swipe = { true, false, false, true };

        for (int i = 0; i < clicks.Length; i++)
        {
            Scenes.Click(clicks[i]);
            Assert.Equal(swipe[i], manager.swipe);
            Assert.Same(swipe[i] ? Scenes.boxChecked : Scenes.box, settings.sbox.texture);
            Assert.Same(swipe[i] ? Scenes.box : Scenes.boxChecked, settings.tbox.texture);
        }
    }

    // The velocity before the swipe is (3, -4); a jump zeroes it first.
    [Theory]
    [InlineData(100, 200, 300, 500, 5, 8, 1)]
    [InlineData(300, 200, 269, 500, -5, 8, -1)]
    [InlineData(200, 200, 205, 500, -1, 8, 1)]
    [InlineData(100, 200, 300, 240, 3, -4, 1)]
    [InlineData(100, 500, 300, 200, 3, -4, 1)]
    public void SwipeJumps(float x0, float y0, float x1, float y1, float vx, float vy, float facing)
    {
        // Game sets the minimum swipe distances to 10 across and 50 up. In the first row dx is
        // 200, giving (5, 8). In the second dx is -31, giving (-5, 8) facing left. In the third dx
        // is only 5, giving the up jump (-1, 8). In the fourth dy is 40 and in the fifth the swipe
        // goes down, so the velocity stays (3, -4).
        playerMovement player = Scenes.Game();
        player.rigidbody2D.velocity = new Vector2(3, -4);

        Scenes.Swipe(x0, y0, x1, y1);

        AssertVelocity(vx, vy, player);
        Assert.Equal(facing, player.transform.localScale.x);
        // A vertical velocity of 8 marks that a jump happened. Only then are the jump sound and
        // the camera's following expected.
        Assert.Equal(vy == 8, player.audio.isPlaying);
        Assert.Equal(vy == 8, Tagged("MainCamera").GetComponent<camera>().startInitiated);
    }

    // Each run first taps the right side from the start on the left wall, then lands (or not).
    [Theory]
    [InlineData("leftWall", 420, 5, 8, 1)]
    [InlineData("leftWall", 60, -1, 8, -1)]
    [InlineData("rightWall", 60, -5, 8, -1)]
    [InlineData("rightWall", 420, 1, 8, 1)]
    [InlineData("air", 420, 3, -4, 1)]
    public void TapJumpsByWallAndSide(string wall, float x, float vx, float vy, float facing)
    {
        manager.swipe = false;
        playerMovement player = Scenes.Game();
        // Pixel x 420 maps to world x 2.25 on the right side. From the start on the left wall this
        // gives the full jump (5, 8).
        Scenes.Mouse(420, 400, true);
        AssertVelocity(5, 8, player);
        Assert.True(Tagged("MainCamera").GetComponent<camera>().startInitiated);
        if (wall != "air")
        {
            // Land stops the player on the wall. "air" skips it, so the player is still mid-jump
            // and the second tap must leave (3, -4) as it is.
            Scenes.Land(wall, 2);
        }
        player.rigidbody2D.velocity = new Vector2(3, -4);

        Scenes.Mouse(x, 400, true);

        AssertVelocity(vx, vy, player);
        Assert.Equal(facing, player.transform.localScale.x);
    }

    [Fact]
    public void SpriteFollowsRiseAndPlatformGoesAboveTen()
    {
        playerMovement player = Scenes.Game();
        SpriteRenderer renderer = player.GetComponent<SpriteRenderer>();

        // The jump sprite is expected at an upward speed of 2 but not at 1.9.
        player.rigidbody2D.velocity = new Vector2(0, 2);
        Scenes.Frame();
        Assert.Same(Scenes.jumpSprite, renderer.sprite);
        player.rigidbody2D.velocity = new Vector2(0, 1.9f);
        Scenes.Frame();
        Assert.Same(Scenes.normalSprite, renderer.sprite);

        // At height 10 the platform stays; at 10.5 it is gone.
        player.transform.position = new Vector3(-2.5f, 10, 0);
        Scenes.Frame();
        Assert.Contains(player.startPlatform, GameObject.scene);
        player.transform.position = new Vector3(-2.5f, 10.5f, 0);
        Scenes.Frame();
        Assert.DoesNotContain(player.startPlatform, GameObject.scene);

        // The expected position (-2.5, 0, 0) is where Scenes.Game placed the player.
        player.gameStart();
        Assert.Equal(new Vector3(-2.5f, 0, 0), player.transform.position);
    }

    [Fact]
    public void BranchCountsOnce()
    {
        playerMovement player = Scenes.Game();

        Scenes.Trigger(player.gameObject, Tagged("branch"));
        // The second pass through the same branch must not add to the count.
        Scenes.Trigger(player.gameObject, Tagged("branch"));

        Assert.Equal(1, Tagged("counter").GetComponent<heightCounter>().height);
    }

    [Fact]
    public void CameraFollowsPlayerHeightOnceStarted()
    {
        Scenes.Game();
        Transform view = Camera.main.transform;
        // Distinct x and z values let the final check show that the camera changes only y. Landing
        // before any jump must leave y at 0.
        view.position = new Vector3(1, 0, -10);

        Scenes.Land("rightWall", 3);
        Assert.Equal(0, view.position.y);

        Scenes.Swipe(100, 200, 300, 500);
        Scenes.Land("rightWall", 4);
        Assert.Equal(new Vector3(1, 4, -10), view.position);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DeathSavesCountsAndOpensMenu(bool sound)
    {
        manager.sound = sound;
        playerMovement player = Scenes.Game();
        // One branch makes the height 1, so 1 is expected as the best, the current height and the
        // stored Score.
        Scenes.Trigger(player.gameObject, Tagged("branch"));
        AudioSource zoneSound = Tagged("deathZone").GetComponent<AudioSource>();

        Scenes.Land("deathZone", -6);

        Assert.Equal(sound, zoneSound.isPlaying);
        Assert.Equal(1, manager.Score);
        Assert.Equal(1, manager.currentScore);
        Assert.Equal(1, PlayerPrefs.GetInt("Score", 0));
        Assert.True(manager.firstRun);
        Assert.Equal(1, manager.addCounter);
        Assert.Equal(0, AdNetwork.interstitialsShown);
        Assert.Equal("_menu", Application.loadedLevelName);
    }

    [Fact]
    public void DeathsKeepBestAndShowInterstitialsFromTheThird()
    {
        // The best height is the highest so far: 2, 2, 2, then 3. No interstitial appears on the
        // first two deaths, and one appears on each death from the third.
        int[] heights = { 2, 1, 0, 3 };
        int[] best = { 2, 2, 2, 3 };
        int[] interstitials = { 0, 0, 1, 2 };

        for (int i = 0; i < heights.Length; i++)
        {
            Scenes.Game();
            Tagged("counter").GetComponent<heightCounter>().height = heights[i];
            Scenes.Land("deathZone", -6);
            Assert.Equal(best[i], manager.Score);
            Assert.Equal(heights[i], manager.currentScore);
            Assert.Equal(interstitials[i], AdNetwork.interstitialsShown);
        }
    }

    [Fact]
    public void OtherThanPlayerInDeathZoneDoesNothing()
    {
        Scenes.Game();

        // A branch in the death zone must neither count nor save, so the PlayerPrefs file deleted
        // by the constructor must still be absent.
        Scenes.Collide(Tagged("branch"), Tagged("deathZone"));

        Assert.Equal("_game", Application.loadedLevelName);
        Assert.Equal(0, manager.addCounter);
        Assert.False(File.Exists(PlayerPrefs.path));
    }

    [Fact]
    public void SavedBestAndSettingsAreReadOnNextStart()
    {
        Assert.Equal(0, manager.Score);
        Assert.True(manager.sound && manager.swipe);
        manager.sound = false;
        manager.swipe = false;
        Scenes.Game();
        Tagged("counter").GetComponent<heightCounter>().height = 4;
        Scenes.Land("deathZone", -6);

        // This stands in for a restart. Clearing drops the kept manager, so the new one reads the
        // height 4, sound off and tap mode that the death stored.
        GameObject.scene.Clear();
        manager = Scenes.Manager();

        Assert.Equal(4, manager.Score);
        Assert.False(manager.sound);
        Assert.False(manager.swipe);
    }
}
