/*
 * Runs the settings panel. Start restores the control choice and the sound and music sliders from
 * PlayerPrefs and applies them. The control buttons store the choice under the control key and
 * leave the chosen button non-interactable. The slider handlers save each value and set the
 * matching volumes: sound for the button and horse sources, music for the background.
 */
using UnityEngine;
using UnityEngine.UI;
public class Setting : MonoBehaviour {

	
	public Animator anim;


	public Button[] control;
	
	public Slider sound,music;
	public AudioSource bgsound,horse,bttn;


	void Awake () {
		
		
	}

	void Start () {
		check_control ();
		sound.value = PlayerPrefs.GetFloat("sound");
		music.value = PlayerPrefs.GetFloat ("music");
		print (PlayerPrefs.GetFloat ("sound"));
		change_sound ();
		change_music ();

	}


	void Update () {
	
	}

	public void check_control()
	{
		print (PlayerPrefs.GetInt ("control"));

		// A missing key reads as 0, so control 0 is the default choice.
		if (PlayerPrefs.GetInt ("control") == 0) {	
			control[0].interactable = false;
			control[1].interactable = true;		
		}else{
			control[0].interactable = true;
			control[1].interactable = false;
		}
	}
	public void back()
	{
		anim.SetInteger("In", 1);
	}

	public void controlls(int i)
	{
		PlayerPrefs.SetInt ("control",i);
		check_control ();
	}

	public void reset()
	{
		PlayerPrefs.DeleteAll();
	}
	public void change_sound()
	{
		float sfxVolume = sound.value;
		PlayerPrefs.SetFloat ("sound",sfxVolume);
		print (PlayerPrefs.GetFloat ("sound"));
		bttn.volume = sfxVolume;
		horse.volume = sfxVolume;

	}

	public void change_music()
	{
		float musicVolume = music.value;
		PlayerPrefs.SetFloat ("music",musicVolume);
		print (PlayerPrefs.GetFloat ("music"));
		bgsound.volume=musicVolume;
	}


	
}
