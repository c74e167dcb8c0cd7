/*
 * Toggles or lifts the global AudioListener pause, acting only while the soundOnOff preference is
 * 0.
 */
using UnityEngine;

public class soundControll : MonoBehaviour
{

    

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void muteSound()
    {
        if (PlayerPrefs.GetInt("soundOnOff") == 0)
        {
            AudioListener.pause = !AudioListener.pause;
        }
    }

    public void sound_()
    {
        // Only unpauses, so a call while audio is playing does nothing.
        if (PlayerPrefs.GetInt("soundOnOff") == 0 && AudioListener.pause == true)
        {
            AudioListener.pause = false;

        }
    }

    public void levelAudioSound()
    {

    }
}
