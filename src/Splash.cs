/*
 * Shows the splash scene for 3.5 seconds, then loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
	

	// Use this for initialization
	void Start () {

		StartCoroutine(Wait());
	
	}
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(3.5f);

		Application.LoadLevel("MainMenu");


	}
}
