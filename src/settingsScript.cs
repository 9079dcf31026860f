/*
 * Settings screen built from GUITextures: a back button, a sound checkbox and two checkboxes that
 * pick swipe or tap controls. Awake shows the game manager's swipe and sound flags by choosing box
 * or boxChecked textures. Each frame Update hit-tests the pointer, plays a click on press when
 * sound is on and acts on release. The textures themselves hold the checkbox state, and each
 * change is written straight to the game manager.
 */
using UnityEngine;

public class settingsScript : MonoBehaviour {

    public GUITexture back;
    public GUITexture soundbox;
    public GUITexture sbox;
    public GUITexture tbox;
    public Texture box;
    public Texture boxChecked;
    private GameObject gameManager;

    private void Awake()
    {
        gameManager = GameObject.FindGameObjectWithTag("gameManager");

        if (gameManager.GetComponent<gameManagerScript>().swipe)
        {
            sbox.texture = boxChecked;
            tbox.texture = box;
        }
        else
        {
            sbox.texture = box;
            tbox.texture = boxChecked;
        }

        if (gameManager.GetComponent<gameManagerScript>().sound)
        {
            soundbox.texture = boxChecked;
        }
        else
        {
            soundbox.texture = box;
        }
    }

	private void Start () 
    {
        print(gameManager.GetComponent<gameManagerScript>().sound);
	}

	private void Update () 
    {
	    // In this else-if chain only the first control under the pointer is handled in a frame,
	    // and each action fires on a button-up over that control, wherever the press began.
	    if(back.HitTest(Input.mousePosition))
        {
            if(Input.GetMouseButtonDown(0))
            {
                if(gameManager.GetComponent<gameManagerScript>().sound)
                {
                    this.audio.Play();
                }
            }
            else if(Input.GetMouseButtonUp(0))
            {
                Application.LoadLevel("_menu");
            }
        }
        else if(soundbox.HitTest(Input.mousePosition))
        {
            if(Input.GetMouseButtonDown(0))
            {
                if(gameManager.GetComponent<gameManagerScript>().sound)
                {
                    this.audio.Play();
                }
            }
            else if(Input.GetMouseButtonUp(0))
            {
                // The current texture decides the toggle direction; the press sound already played
                // under the old setting, so switching sound on gives no click for that press.
                if (soundbox.texture == box)
                {
                    soundbox.texture = boxChecked;
                    gameManager.GetComponent<gameManagerScript>().sound = true;
                }
                else if (soundbox.texture == boxChecked)
                {
                    soundbox.texture = box;
                    gameManager.GetComponent<gameManagerScript>().sound = false;
                }
            }

        }
        else if (sbox.HitTest(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (gameManager.GetComponent<gameManagerScript>().sound)
                {
                    this.audio.Play();
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Swipe is selected only while unchecked, and tap is unchecked with it; clicking
                // the mode that is already checked does nothing, so one mode always stays checked.
                if (sbox.texture == box)
                {
                    sbox.texture = boxChecked;
                    tbox.texture = box;
                    gameManager.GetComponent<gameManagerScript>().swipe = true;
                }
            }

        }
        else if (tbox.HitTest(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (gameManager.GetComponent<gameManagerScript>().sound)
                {
                    this.audio.Play();
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Mirror of the swipe box: selecting tap unchecks swipe and stores swipe as false.
                if (tbox.texture == box)
                {
                    tbox.texture = boxChecked;
                    sbox.texture = box;
                    gameManager.GetComponent<gameManagerScript>().swipe = false;
                }
            }
        }
	}
}
