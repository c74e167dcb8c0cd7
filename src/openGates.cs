/*
 * Sets the ready-go volume from the saved sound preference and, on go, turns every gate to a Y
 * rotation of 270 degrees.
 */
using UnityEngine;

public class openGates : MonoBehaviour
{

    public GameObject[] Gates;
    public AudioSource readygo;
	// Use this for initialization
	void Start ()
    
    {
        readygo.volume = PlayerPrefs.GetFloat("sound");
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    public void go()
    {
        
        for (int i = 0; i < Gates.Length; i++)
        {
            GameObject endRotation = new GameObject();
            endRotation.transform.eulerAngles = new Vector3(0, 270, 0);
            // Slerp with t of 1.0 returns the end rotation, so each gate snaps there at once.
            Gates[i].transform.rotation = Quaternion.Slerp(Gates[i].transform.rotation,
                                                        endRotation.transform.rotation, 1.0f);
            Destroy(endRotation);
        }
       
    }
}
