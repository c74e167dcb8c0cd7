using UnityEngine;

public class childcount : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // Counts direct children only, not deeper descendants.
        int childCount = transform.childCount;
        PlayerPrefs.SetInt("Totalbarrier", childCount); 	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
