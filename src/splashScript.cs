/*
 * Waits three seconds after the scene starts, then loads the menu scene.
 */
using UnityEngine;
using System.Collections;

public class splashScript : MonoBehaviour {

	private void Awake () {
	
	}

	private void Start () {

        StartCoroutine(StartCounting());

	}

    private IEnumerator StartCounting()
    {
        yield return new WaitForSeconds(3.0f);

        Application.LoadLevel("_menu");
    }



}
