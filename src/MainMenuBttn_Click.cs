/*
 * Runs the main menu. Start plays the menu's entry state, writes first-run defaults once (guarded
 * by the _isLoginOnce string), applies the stored music volume and caches the score and coin
 * totals in static fields. The button handlers play the click sound and trigger the exit
 * animation, toggle the global audio pause and its button sprite, wipe all saved data and redo the
 * first-run setup, or open an external web page.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenuBttn_Click : MonoBehaviour {
	public const float DefaultVolumeLevel = .5f;
	
	public static int TotalScore ;
	public static int TotalCoin;
	
	//Panels
	public GameObject warning_panel;
	
	public Sprite[] soundBttnTexture;
	public Image soudnBttn;
	
	public CarSelection carSelection;
	public LevelSelection levelselection;
	public AudioSource bgSound;
	
	private CarSelection _carselect;
	
	public Animator MainAnim;
	
	
	public AudioSource bttn;

	public Flying_Camera flyingCamera;
	
	  
	
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		MainAnim.SetInteger("In", 0);
		string _isLoginOnce=PlayerPrefs.GetString("_isLoginOnce") ;
		// Any value other than True, including the empty string returned for a missing key, counts
		// as a first run; car 1 is then unlocked and selected by default.
		if (_isLoginOnce!= "True") {
			PlayerPrefs.SetString("_isLoginOnce","True") ;
			PlayerPrefs.SetFloat("SFXVolumeLevel",1f);
			PlayerPrefs.SetFloat("VolumeLevel",DefaultVolumeLevel);
			PlayerPrefs.SetInt("Controller",0);
			PlayerPrefs.SetInt ("car1",1);
			PlayerPrefs.SetInt ("car",1);
			PlayerPrefs.SetString("AD","True");
			PlayerPrefs.SetInt("soundOnOff",0);
			
		}
		if (_isLoginOnce == "True") {
			print(" isLoginOnce " + _isLoginOnce);
	
		}

		print (PlayerPrefs.GetFloat ("VolumeLevel"));
		bgSound.volume =PlayerPrefs.GetFloat ("VolumeLevel");
		bgSound.enabled = true;
		
		TotalScore = PlayerPrefs.GetInt("TotalScore");
		TotalCoin = PlayerPrefs.GetInt("Coin");
	
		
	}
	
	public void resetGame()
	{
		clickSound ();
		PlayerPrefs.DeleteAll();
		// After DeleteAll the _isLoginOnce key is gone, so Start writes the first-run defaults
		// again.
		Start ();
		
	}
	
	//click button sound
	public void clickSound ()
	{
		bttn.Play ();
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape) && flyingCamera.currentMount!= flyingCamera.alltarget[3]){
			MainAnim.SetInteger("In",1);
		}
	}
	public void soundOnOff()
	{
		// soundOnOff stores 1 while audio is paused and 0 while it plays; LevelSelection reads it
		// at start.
		AudioListener.pause=!AudioListener.pause;
		if (AudioListener.pause) {	
			soudnBttn.overrideSprite =soundBttnTexture[1];
			PlayerPrefs.SetInt ("soundOnOff",1);
		}
		else
		{
			soudnBttn.overrideSprite =soundBttnTexture[0];
			PlayerPrefs.SetInt ("soundOnOff",0);
		}
	}
	public void play()
	{
		clickSound ();
		MainAnim.SetInteger("In", 1);
	}
	
	public void setting()
	{
		clickSound ();
		MainAnim.SetInteger("In", 1);
	}
	
	public void Moregames()
	{
		clickSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
	}
}
