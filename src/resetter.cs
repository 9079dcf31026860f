/*
 * Ends a run when the object named Player collides with this object: it plays a sound if enabled,
 * saves the score, counts toward an interstitial and loads the menu scene.
 */
using UnityEngine;

public class resetter : MonoBehaviour {

    private GameObject gameManager;
    private GameObject counter;

	private void Awake () {
        gameManager = GameObject.FindGameObjectWithTag("gameManager");
        counter = GameObject.FindGameObjectWithTag("counter");
	}

	private void Start () {
	
	}

	private void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.collider.name == "Player") 
        {

            if (gameManager.GetComponent<gameManagerScript>().sound)
            {
                this.audio.Play();
            }

            saveScore();

            // Nothing here resets addCounter, so once it reaches 3, each later collision calls
            // ActivateInterstitial as well.
            gameManager.GetComponent<gameManagerScript>().addCounter++;

            if (gameManager.GetComponent<gameManagerScript>().addCounter >= 3)
            {
                gameManager.GetComponent<gameManagerScript>().ActivateInterstitial();
            }
            

            Application.LoadLevel("_menu");
        }
    }

    void saveScore()
    {
        // Score keeps the best height and currentScore always takes this run's height; with best
        // 40 and height 25, Score stays 40 and currentScore becomes 25. Save runs after both are
        // written.
        if (gameManager.GetComponent<gameManagerScript>().Score < counter.GetComponent<heightCounter>().height)
        {
            gameManager.GetComponent<gameManagerScript>().Score = counter.GetComponent<heightCounter>().height;
        }

        gameManager.GetComponent<gameManagerScript>().currentScore = counter.GetComponent<heightCounter>().height;

        gameManager.GetComponent<gameManagerScript>().Save();

        if (!gameManager.GetComponent<gameManagerScript>().firstRun)
        {
            gameManager.GetComponent<gameManagerScript>().firstRun = true;
        }
    }

    
    
}
