using UnityEngine;

/// <summary>
/// The engine's part, shared by the start and the tests: builds each scene's objects as the scene
/// holds them, sends the engine's messages, sets the input and moves the player as physics would.
/// </summary>
public static class Scenes
{
    public static Texture box = new Texture();
    public static Texture boxChecked = new Texture();
    public static Sprite jumpSprite = new Sprite();
    public static Sprite normalSprite = new Sprite();

    static GameObject Make(string name, string tag, float x, float y)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    // The game manager, made once and kept across scenes.
    public static gameManagerScript Manager()
    {
        GameObject o = Make("gameManager", "gameManager", 0, 0);
        gameManagerScript manager = o.AddComponent<gameManagerScript>();
        o.SendMessage("Awake");
        return manager;
    }

    public static void Splash()
    {
        Application.LoadLevel("_splash");
        Make("splash", "Untagged", 0, 0).AddComponent<splashScript>();
        Begin();
    }

    public static settingsScript Settings()
    {
        Application.LoadLevel("_settings");
        GameObject o = Make("settings", "Untagged", 0, 0);
        o.AddComponent<AudioSource>();
        settingsScript settings = o.AddComponent<settingsScript>();
        settings.back = Control("back", 20);
        settings.soundbox = Control("soundbox", 500);
        settings.sbox = Control("sbox", 400);
        settings.tbox = Control("tbox", 300);
        settings.box = box;
        settings.boxChecked = boxChecked;
        Begin();
        return settings;
    }

    static GUITexture Control(string name, float y)
    {
        GUITexture control = Make(name, "Untagged", 0, 0).AddComponent<GUITexture>();
        control.pixelInset = new Rect(300, y, 100, 50);
        return control;
    }

    // Screen 480 x 800 pixels, 10 units high; the player starts on the left wall.
    public static playerMovement Game()
    {
        Application.LoadLevel("_game");
        // The tap areas come first, so a tap finds them before what lies under them.
        Make("leftSide", "leftSide", -1.5f, 0).AddComponent<Collider2D>().size = new Vector2(3, 1000);
        Make("rightSide", "rightSide", 1.5f, 0).AddComponent<Collider2D>().size = new Vector2(3, 1000);
        Make("leftWall", "leftWall", -3, 0).AddComponent<Collider2D>();
        Make("rightWall", "rightWall", 3, 0).AddComponent<Collider2D>();
        Make("branch", "branch", 2.5f, 3).AddComponent<Collider2D>();
        Make("counter", "counter", 0, 0).AddComponent<heightCounter>();

        GameObject player = Make("Player", "Player", -2.5f, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<AudioSource>();
        player.AddComponent<SpriteRenderer>().sprite = normalSprite;
        playerMovement movement = player.AddComponent<playerMovement>();
        movement.rightJump = new Vector2(5, 8);
        movement.leftJump = new Vector2(-5, 8);
        movement.rightJumpUp = new Vector2(1, 8);
        movement.leftJumpUp = new Vector2(-1, 8);
        movement.jumpSprite = jumpSprite;
        movement.normalSprite = normalSprite;
        movement.minSwipeDistX = 10;
        movement.minSwipeDistY = 50;
        movement.startPlatform = Make("startPlatform", "Untagged", -2.5f, -1);

        GameObject view = Make("Main Camera", "MainCamera", 0, 0);
        Camera main = view.AddComponent<Camera>();
        main.pixelWidth = 480;
        main.pixelHeight = 800;
        main.orthographicSize = 5;
        view.AddComponent<camera>();

        GameObject deathZone = Make("deathZone", "deathZone", 0, -6);
        deathZone.AddComponent<Collider2D>();
        deathZone.AddComponent<AudioSource>();
        deathZone.AddComponent<resetter>();
        Begin();
        return movement;
    }

    // Awake, then Start, for each object of the new scene.
    static void Begin()
    {
        foreach (string message in new string[] { "Awake", "Start" })
        {
            foreach (GameObject o in GameObject.scene.ToArray())
            {
                if (!o.keptOnLoad)
                {
                    o.SendMessage(message);
                }
            }
        }
    }

    public static void Frame()
    {
        foreach (GameObject o in GameObject.scene.ToArray())
        {
            o.SendMessage("Update");
        }
    }

    // A mouse press (down) or release at a screen point, for one frame.
    public static void Mouse(float x, float y, bool down)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseDown = down;
        Input.mouseUp = !down;
        Frame();
        Input.mouseDown = Input.mouseUp = false;
    }

    public static void Click(GUITexture control)
    {
        Mouse(control.pixelInset.x + 1, control.pixelInset.y + 1, true);
        Mouse(control.pixelInset.x + 1, control.pixelInset.y + 1, false);
    }

    // A finger down at the first point in one frame and up at the second in the next.
    public static void Swipe(float x0, float y0, float x1, float y1)
    {
        Touch touch = new Touch();
        touch.phase = TouchPhase.Began;
        touch.position = new Vector2(x0, y0);
        Input.touches = new Touch[] { touch };
        Frame();
        touch.phase = TouchPhase.Ended;
        touch.position = new Vector2(x1, y1);
        Input.touches = new Touch[] { touch };
        Frame();
        Input.touches = new Touch[0];
    }

    // The engine tells both sides of a contact.
    public static void Collide(GameObject a, GameObject b)
    {
        a.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b.GetComponent<Collider2D>() });
        b.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a.GetComponent<Collider2D>() });
    }

    // A disabled collider triggers nothing.
    public static void Trigger(GameObject a, GameObject b)
    {
        if (a.GetComponent<Collider2D>().enabled && b.GetComponent<Collider2D>().enabled)
        {
            a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
            b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
        }
    }

    // Where the jump's arc ends: the player comes to rest on the object at that height.
    public static void Land(string tag, float y)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject on = GameObject.FindGameObjectWithTag(tag);
        player.transform.position = new Vector3(on.transform.position.x, y, 0);
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Collide(player, on);
        Frame();
    }
}
