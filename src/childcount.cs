using UnityEngine;

public class childcount : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // Counts direct children only, not deeper descendants.
        PlayerPrefs.SetInt("Totalbarrier", transform.childCount); 	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
