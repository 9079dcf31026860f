using UnityEngine;

/// <summary>
/// Lives across scene loads and holds the settings, the best and current height and the death
/// count. The best height and the settings are stored with PlayerPrefs.
/// </summary>
public class gameManagerScript : MonoBehaviour {

    public bool sound;
    public bool swipe;
    public int Score;
    public int currentScore;
    public int addCounter;
    public bool firstRun;

	private void Awake () {

        DontDestroyOnLoad(gameObject);

        // First start: height 0, sound on, swipe mode.
        Score = PlayerPrefs.GetInt("Score", 0);
        sound = PlayerPrefs.GetInt("sound", 1) == 1;
        swipe = PlayerPrefs.GetInt("swipe", 1) == 1;

	}

    public void Save()
    {
        PlayerPrefs.SetInt("Score", Score);
        PlayerPrefs.SetInt("sound", sound ? 1 : 0);
        PlayerPrefs.SetInt("swipe", swipe ? 1 : 0);
    }

    public void ActivateInterstitial()
    {
        AdNetwork.ShowInterstitial();
    }
}
