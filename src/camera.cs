using UnityEngine;

/// <summary>
/// Once startInitiated is set by the first jump, follows the player's height, keeping its x and z.
/// </summary>
public class camera : MonoBehaviour {

    public bool startInitiated;
    private GameObject player;

	private void Awake () {
        player = GameObject.FindGameObjectWithTag("Player");
	}

	private void Update () {
        if (startInitiated)
        {
            transform.position = new Vector3(transform.position.x, player.transform.position.y, transform.position.z);
        }
	}
}
