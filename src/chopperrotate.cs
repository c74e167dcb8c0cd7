using UnityEngine;

public class chopperrotate : MonoBehaviour
{

	
    public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Degrees per frame around local X. It isn't scaled by deltaTime, so the spin rate follows
        // frame rate.
        transform.Rotate(speed, 0.0f, 0.0f, Space.Self);
	
	}
}
