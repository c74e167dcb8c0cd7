using UnityEngine;

public class AnimationControl : MonoBehaviour {

    public Animator animator;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   public void _animator() {
        // Plays the state with hash 1 on layer 0 rather than a named state, so it depends on the
        // controller's state hashes.
        animator.Play(1);
   }
}
