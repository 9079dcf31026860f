/*
 * Plays a scripted session of the game scripts without an engine. It builds the manager, shows the
 * splash, toggles the settings, and then plays three runs (tap mode, swipe mode, then swipe
 * again), each ending in a fall. After every step, Show prints the manager's fields, and while a
 * player exists it also prints the player's motion and view state. The manager must be created
 * first, because every Show call reads it.
 */
using System;
using UnityEngine;

/// <summary>
/// The start: plays the splash, the settings and three runs through Scenes, which does the
/// engine's part, and prints after each step what the scripts did.
/// </summary>
public static class Program
{
    /// <summary>
    /// The same instance is read after every scene load, because its Awake marks it with
    /// DontDestroyOnLoad.
    /// </summary>
    static gameManagerScript manager;

    public static void Main()
    {
        // Score comes from the PlayerPrefs file, so a second launch prints the best height reached
        // in the previous one.
        manager = Scenes.Manager();
        Console.WriteLine("stored best height: " + manager.Score);
        Scenes.Splash();
        Show("splash, 3 seconds later");

        settingsScript settings = Scenes.Settings();
        Show("settings");
        Scenes.Click(settings.soundbox);
        Show("sound box pressed and released");
        Scenes.Click(settings.tbox);
        Show("tap box pressed and released");
        Scenes.Click(settings.back);
        Show("back pressed and released");

        Scenes.Game();
        // The camera sits at 0 and 800 pixels span 10 units, so pixel x 420 lies at world x (420 -
        // 240) * 0.0125 = 2.25, inside the rightSide area (0 to 3). Pixel x 60 lies at -2.25,
        // inside leftSide.
        Scenes.Mouse(420, 400, true);
        Show("tap mode: tap on the right side");
        Scenes.Land("rightWall", 3);
        Show("landed on the right wall");
        Scenes.Mouse(60, 400, true);
        Show("tap on the left side");
        Die();

        // Loading a level drops the old controls, so the settings reference must be taken from the
        // rebuilt scene.
        settings = Scenes.Settings();
        Scenes.Click(settings.sbox);
        Scenes.Click(settings.back);
        Show("settings: swipe box pressed and released, then back");

        Scenes.Game();
        // Here dx is 200 and dy is 300, both above the minimum swipe distances of 10 and 50 that
        // Game sets.
        Scenes.Swipe(100, 200, 300, 500);
        Show("swipe mode: swipe up and right");
        Scenes.Trigger(GameObject.FindGameObjectWithTag("Player"), GameObject.FindGameObjectWithTag("branch"));
        Show("branch passed");
        Scenes.Land("rightWall", 4);
        Show("landed on the right wall");
        Die();

        Scenes.Game();
        Scenes.Swipe(200, 200, 220, 500);
        Show("third run: swipe straight up");
        // The tests expect the start platform to go once the height passes 10, so Show reports it
        // as gone.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(-2.5f, 11, 0);
        Scenes.Frame();
        Show("risen to 11");
        Die();
    }

    static void Die()
    {
        Scenes.Land("deathZone", -6);
        Show("fell into the death zone");
    }

    /// <summary>
    /// After a death the tests expect the _menu level, and LoadLevel has dropped the player, so
    /// only the first line prints.
    /// </summary>
    static void Show(string step)
    {
        Console.WriteLine("== " + step);
        Console.WriteLine("   level " + Application.loadedLevelName + ", sound " + (manager.sound ? "on" : "off") + ", mode " + (manager.swipe ? "swipe" : "tap")
            + ", best " + manager.Score + ", current " + manager.currentScore + ", deaths " + manager.addCounter + ", interstitials " + AdNetwork.interstitialsShown);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
            Console.WriteLine("   velocity (" + velocity.x + ", " + velocity.y + "), facing " + (player.transform.localScale.x > 0 ? "right" : "left")
                + ", sprite " + (player.GetComponent<SpriteRenderer>().sprite == Scenes.jumpSprite ? "jump" : "normal")
                + ", height " + GameObject.FindGameObjectWithTag("counter").GetComponent<heightCounter>().height
                + ", camera at " + Camera.main.transform.position.y
                + ", start platform " + (GameObject.scene.Contains(player.GetComponent<playerMovement>().startPlatform) ? "there" : "gone"));
        }
    }
}
