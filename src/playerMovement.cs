/*
 * Drives a 2D character that climbs by jumping between walls, in one of two input modes read from
 * the game manager at Start: swipe gestures or taps on colliders tagged rightSide and leftSide.
 * Each jump zeroes the body's velocity, applies one of four impulse vectors, faces the sprite by
 * setting localScale.x to 1 or -1, plays the attached audio when the manager's sound flag is on,
 * and sets the camera's startInitiated flag. In tap mode, wall collisions decide which way the
 * next tap may cross through toRight and toLeft. The static distanceTraveled copies the local y
 * position each frame, and each branch trigger is counted once through the height counter.
 */
using UnityEngine;

public class playerMovement : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by every instance; Awake resets it to zero and Update overwrites it
    /// with local y each frame, so it holds the current height rather than a running total.
    /// </summary>
    public static float distanceTraveled;

    private bool touchingPlatform;

    /// <summary>
    /// In tap mode these decide which crossing a tap may make: toRight allows rightJump and toLeft
    /// allows leftJump. OnCollisionEnter2D sets exactly one of them on each wall contact.
    /// </summary>
    private bool toLeft;
    private bool toRight = true;
    /// <summary>
    /// Impulse vectors set in the Inspector: the plain ones cross to the other side, and the Up
    /// ones are used for a tap on the side already allowed to be left, with leftJumpUp also used
    /// for a straight-up swipe.
    /// </summary>
    public Vector2 rightJump;
    public Vector2 leftJump;
    public Vector2 rightJumpUp;
    public Vector2 leftJumpUp;
    /// <summary>
    /// Assigned before every impulse so a jump starts from rest instead of adding to the current
    /// fall or drift.
    /// </summary>
    private Vector2 resetVelocity = new Vector2(0, 0);

    /// <summary>
    /// Never assigned, so it stays 0 and Update pins the y and z rotation to zero, keeping the body
    /// upright while x rotation is kept.
    /// </summary>
    private float lockPos;

    public GameObject startPlatform;

    /// <summary>
    /// Captured from localPosition in Start and restored by gameStart.
    /// </summary>
    public Vector3 startPosition;

    private GameObject counter;
    private GameObject camera;
    /// <summary>
    /// Overwritten in Start from the game manager's swipe flag: true reads touch swipes, false
    /// reads taps.
    /// </summary>
    private bool swipeMode = true;

    public Sprite jumpSprite;
    public Sprite normalSprite;
    /// <summary>
    /// Remembers which sprite is showing so the SpriteRenderer is swapped only when the state
    /// changes, not every frame.
    /// </summary>
    private bool jumping;
    private bool nextJump = true;
    private bool jumpOn = true;

    private float coordinate;

	/// <summary>
	/// Finds the tagged counter, camera and game manager here; Start reads gameManager, so these
	/// lookups must run first.
	/// </summary>
	private void Awake () {

        distanceTraveled = 0;

        counter = GameObject.FindGameObjectWithTag("counter");
        camera = GameObject.FindGameObjectWithTag("MainCamera");
        gameManager = GameObject.FindGameObjectWithTag("gameManager");

	}

    private void Start() {

        startPosition = transform.localPosition;

        swipeMode = gameManager.GetComponent<gameManagerScript>().swipe;

    }
	
	private void Update () {

        // Upward speed of 2 or more shows jumpSprite, and anything lower, falling included,
        // restores normalSprite; for example vy 3.5 swaps once and sets jumping, then vy 1.9 swaps
        // back.
        if (this.transform.rigidbody2D.velocity.y >= 2)
        {
            if (!jumping)
            {
                this.transform.GetComponent<SpriteRenderer>().sprite = jumpSprite;
                jumping = true;
            }
        }
        else
        {
            if (jumping)
            {
                this.transform.GetComponent<SpriteRenderer>().sprite = normalSprite;
                jumping = false;
            }
        }



        distanceTraveled = transform.localPosition.y;

        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, lockPos, lockPos);

        // Once the player rises above world y 10, the start platform is removed.
        if (transform.position.y > 10)
        {
            Destroy(startPlatform);
        }

        if (swipeMode)
        {

            // Only the first touch is read; any other fingers are ignored.
            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];

                switch (touch.phase)
                {

                    case TouchPhase.Began:
                        // Began stores the start point and Ended measures from it, so a swipe is
                        // judged only when both phases of the first touch are seen.
                        startPos = touch.position;
                        break;

                    case TouchPhase.Ended:
                        // Distances are taken per axis as absolute differences; a swipe from
                        // (100,200) to (160,500) gives vertical 300 and horizontal 60.
                        float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
                        float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;

                        // A swipe must pass minSwipeDistY vertically and point upward. A side
                        // jump must also pass minSwipeDistX. Downward or short swipes do nothing.
                        if (swipeDistVertical > minSwipeDistY)
                        {

                            float swipeDirVertical = Mathf.Sign(touch.position.y - startPos.y);

                            if (swipeDirVertical > 0)
                            {
                                if (swipeDistHorizontal > minSwipeDistX || swipeDistHorizontal <= 30)
                                {
                                    float swipeDirHorizontal = Mathf.Sign(touch.position.x - startPos.x);


                                    // An x offset within ±30 pixels counts as straight up and uses
                                    // leftJumpUp; in the example above, the offset of 60 goes to
                                    // the side branch instead.
                                    if (touch.position.x - startPos.x <= 30 && touch.position.x - startPos.x >= -30)
                                    {
                                        //swipe up

                                        print("up");

                                        this.rigidbody2D.velocity = resetVelocity;

                                        this.rigidbody2D.AddForce(leftJumpUp, ForceMode2D.Impulse);

                                        if (gameManager.GetComponent<gameManagerScript>().sound)
                                        {
                                            this.audio.Play();
                                        }

                                    }
                                    else
                                    {
                                        // The sign of the x offset picks the jump and the facing:
                                        // positive gives rightJump with scale x 1, negative gives
                                        // leftJump with scale x -1.
                                        if (swipeDirHorizontal > 0)
                                        {
                                            this.rigidbody2D.velocity = resetVelocity;

                                            this.rigidbody2D.AddForce(rightJump, ForceMode2D.Impulse);
                                            toRight = false;
                                            this.transform.localScale = new Vector3(1, 1, 1);

                                            if (gameManager.GetComponent<gameManagerScript>().sound)
                                            {
                                                this.audio.Play();
                                            }

                                        }
                                        else
                                        {
                                            this.rigidbody2D.velocity = resetVelocity;

                                            this.rigidbody2D.AddForce(leftJump, ForceMode2D.Impulse);
                                            toLeft = false;
                                            this.transform.localScale = new Vector3(-1, 1, 1);

                                            if (gameManager.GetComponent<gameManagerScript>().sound)
                                            {
                                                this.audio.Play();
                                            }
                                        }
                                    }

                                    // The first jump sets the camera's startInitiated flag; later
                                    // jumps find it already set and leave it.
                                    if (!camera.GetComponent<camera>().startInitiated)
                                    {
                                        camera.GetComponent<camera>().startInitiated = true;
                                    }
                                }
                            }
                            else if (swipeDirVertical < 0)
                            {
                            }
                        }

                        break;
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A zero-length ray at the pointer's world position hits whichever 2D collider
                // lies under it; taps on colliders with other tags make no jump but still reach
                // the camera flag below.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if (hit.collider != null)
                {

                    // With toRight set, a tap on rightSide crosses with rightJump and clears
                    // toRight until the next wall contact, while a tap on leftSide uses leftJumpUp
                    // and faces left without clearing it, so the player can keep jumping on the
                    // same side.
                    if (toRight)
                    {
                        if (hit.transform.gameObject.tag == "rightSide")
                        {
                            this.rigidbody2D.velocity = resetVelocity;
                            this.rigidbody2D.AddForce(rightJump, ForceMode2D.Impulse);
                            toRight = false;
                            this.transform.localScale = new Vector3(1, 1, 1);

                            if (gameManager.GetComponent<gameManagerScript>().sound)
                            {
                                this.audio.Play();
                            }

                        }
                        else if (hit.transform.gameObject.tag == "leftSide")
                        {
                            this.rigidbody2D.velocity = resetVelocity;
                            this.rigidbody2D.AddForce(leftJumpUp, ForceMode2D.Impulse);

                            if (this.transform.localScale == new Vector3(1, 1, 1))
                            {
                                this.transform.localScale = new Vector3(-1, 1, 1);
                            }

                            if (gameManager.GetComponent<gameManagerScript>().sound)
                            {
                                this.audio.Play();
                            }
                        }
                    }
                    else if (toLeft)
                    {

                        // Mirror of the branch above: leftSide crosses and clears toLeft, while
                        // rightSide pushes up with rightJumpUp and faces right.
                        if (hit.transform.gameObject.tag == "leftSide")
                        {
                            this.rigidbody2D.velocity = resetVelocity;
                            this.rigidbody2D.AddForce(leftJump, ForceMode2D.Impulse);
                            toLeft = false;
                            this.transform.localScale = new Vector3(-1, 1, 1);

                            if (gameManager.GetComponent<gameManagerScript>().sound)
                            {
                                this.audio.Play();
                            }
                        }
                        else if (hit.transform.gameObject.tag == "rightSide")
                        {
                            this.rigidbody2D.velocity = resetVelocity;
                            this.rigidbody2D.AddForce(rightJumpUp, ForceMode2D.Impulse);

                            if (this.transform.localScale == new Vector3(-1, 1, 1))
                            {
                                this.transform.localScale = new Vector3(1, 1, 1);
                            }

                            if (gameManager.GetComponent<gameManagerScript>().sound)
                            {
                                this.audio.Play();
                            }
                        }

                    }

                    if (!camera.GetComponent<camera>().startInitiated)
                    {
                        camera.GetComponent<camera>().startInitiated = true;
                    }
                }
            }
        }
	}

    /// <summary>
    /// Touching rightWall allows only a leftward crossing and touching leftWall only a rightward
    /// one; other collisions leave both flags unchanged.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "rightWall")
        {
            if(toRight)
            {
                toRight = false;
            }

            if (!toLeft)
            {
                toLeft = true;
            }

            jumpOn = true;
        }
        else if (coll.gameObject.tag == "leftWall")
        {
            if (!toRight)
            {
                toRight = true;
            }

            if (toLeft)
            {
                toLeft = false;
            }

            jumpOn = true;
        }
    }

    private void FixedUpdate() {
        if (touchingPlatform)
        {
        }
    }

    public void gameStart()
    {
        // Only the position is restored; velocity and the direction flags keep their current
        // values.
        transform.localPosition = startPosition;
    }

    private GameObject gameManager;

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "branch")
        {
            // Disabling the branch's collider at its first trigger stops the same branch from
            // being counted again.
            other.collider2D.enabled = false;
            counter.GetComponent<heightCounter>().count();
        }
    }

    /// <summary>
    /// Minimum swipe lengths in screen pixels, compared with the per-axis distances in Update.
    /// </summary>
    public float minSwipeDistY;
    public float minSwipeDistX;
 
    /// <summary>
    /// Touch position recorded at TouchPhase.Began and read at TouchPhase.Ended.
    /// </summary>
    private Vector2 startPos;
 
	
}
