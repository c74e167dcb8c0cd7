using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class AI : MonoBehaviour {

    [SerializeField]
    ThirdPersonCharacter TPC;

    [SerializeField]
    ThirdPersonUserControl TPUC;


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Toggles both the third-person character and its user control together, so a rider never
    /// moves without input handling or the reverse.
    /// </summary>
    public void Enable(bool active = true) {
        TPC.enabled = active;
        TPUC.enabled = active;
    }


}
