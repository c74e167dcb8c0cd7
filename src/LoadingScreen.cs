/*
 * Stays alive across scene changes and draws loadingTexture over the whole screen while a scene is
 * loading. Awake also resets the UINumber and Panel keys and sets the sound and music volumes to
 * full.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	public Texture loadingTexture;
	private bool loading = true;
	
	void Awake () 
	{
		DontDestroyOnLoad(transform.gameObject); //dont destroy this object on scene change.
		PlayerPrefs.SetInt ("UINumber",0);
		PlayerPrefs.SetInt ("Panel",0);
		PlayerPrefs.SetFloat ("sound",1);
		PlayerPrefs.SetFloat ("music",1);
		print (PlayerPrefs.GetFloat("sound"));
	}
	
	void Update () {
		if(Application.isLoadingLevel)
		{
			loading = true;
		}else		
		{
			loading = false;
		}
	}
	
	void OnGUI()
	{
		if(loading)
		{
			GUI.DrawTexture(new Rect(0,0 ,Screen.width,Screen.height), loadingTexture, ScaleMode.StretchToFill);
		}
	}
}
