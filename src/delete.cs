using UnityEngine;

public class delete : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The object removes itself three seconds after it starts, even if deleteMe is never
        // called.
        Destroy(this.gameObject, 3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void deleteMe() {
        Destroy(gameObject);
    }
}
