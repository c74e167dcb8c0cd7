/*
 * Runs a mission picker that shows the missions four at a time from btnContainer's children. Start
 * enables the buttons up to the stored progress of the car chosen on the car screen, lights each
 * unlocked mission's stars from its Star_ key, labels the buttons and shows the first page. The
 * arrow handlers move the page offset LevelNumber by four, and Update shows or hides the arrows at
 * offsets 0 and 16. Picking a mission stores its number, plays the exit animation and loads the
 * Level1 scene three seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public Image btnContainer;
	public float smooth;
	/// <summary>
	/// Index of the first mission button on the visible page; levelBttn shows children LevelNumber
	/// to LevelNumber+3.
	/// </summary>
	private int LevelNumber;
	/// <summary>
	/// Highest unlocked mission, as an index that counts from 0, is read from the mount's own
	/// progress counter, GamePlay.ProgressKey.
	/// </summary>
	public static int LevelCompleted;

	public float minSwipeDistY;
	
	public float minSwipeDistX;
	
	public Flying_Camera flyingCamera;
	
	private Vector2 startPos;
	
	int carNumber;

	//arrow prevoius or next level
	public GameObject next, prev;
	
	public Animator anim;
	
	// Use this for initialization
	void Start () {

		// Sets normal time speed on entry; WaitForSeconds in load uses scaled time.
		Time.timeScale = 1f;
		LevelNumber = 0;
		// Car saved by the car screen's drive button; it decides which progress key is read below.
		carNumber = PlayerPrefs.GetInt("car");

		// Starts at 1, so the first mission button keeps its state from the scene; the next loop
		// re-enables the unlocked ones.
		for(int i=1; i<btnContainer.transform.childCount; i++ ){
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = false;
		}
		
		// Inclusive bound: a stored progress of 2 enables missions 0, 1 and 2.
		for(int i=0; i<= PlayerPrefs.GetInt(GamePlay.ProgressKey(carNumber)) ; i++ ){
			btnContainer.gameObject.transform.GetChild(i).GetComponent<Button>().interactable = true;
				
			// Turns on the first n star icons under the button's second child, where n is that
			// mission's Star_ value; e.g. Star_0 = 3 lights stars 0 to 2.
			for(int k=0; k<= PlayerPrefs.GetInt("Star_"+i)-1 ; k++ ){
				print(PlayerPrefs.GetInt("Star_"+i)-1);
				btnContainer.gameObject.transform.GetChild(i).GetChild(1).GetChild(k).transform.gameObject.SetActive(true);
			}
		}
	
		for(int i=0; i<btnContainer.gameObject.transform.childCount; i++ ){
			// Buttons from the eleventh on are hidden and each is labelled MISSION 1, 2 and so on;
			// levelBttn, called at the end, then sets visibility by page.
			if(i>=10){
				btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
			btnContainer.gameObject.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = "MISSION "+ (i+1);
		}


		// Unpauses audio when the stored setting says sound is on (0) but the listener is still
		// paused.
		if (PlayerPrefs.GetInt("soundOnOff")==0 && AudioListener.pause) {
			AudioListener.pause=false;
		}
		levelBttn ();
	}
	
	void levelBttn(int level=0)
	{
		// Hides every mission button, then shows the four that start at LevelNumber; e.g.
		// LevelNumber 8 shows children 8 to 11.
		for(int i=0; i<btnContainer.gameObject.transform.childCount; i++ ){
			btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}
		for(int i=LevelNumber; i<LevelNumber+4; i++ ){
			btnContainer.gameObject.transform.GetChild(i).gameObject.SetActive(true);
		
		}
	}
	
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape) && flyingCamera.currentMount!= flyingCamera.alltarget[3]){
			anim.SetInteger("In",1);
		}

		
		if(Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			
			switch (touch.phase)
			{
			case TouchPhase.Began:
				startPos = touch.position;
				break;
				
			case TouchPhase.Ended:
				float swipeDistVertical = (new Vector3(0, touch.position.y,0) - new Vector3(0,startPos.y, 0)).magnitude;
				if (swipeDistVertical > minSwipeDistY) {
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
					if (swipeValue > 0){//up swipe
					}else if (swipeValue < 0){//down swipe
					}
				}

				float swipeDistHorizontal = (new Vector3(touch.position.x, 0,0) - new Vector3(startPos.x,0, 0)).magnitude;
				if (swipeDistHorizontal > minSwipeDistX) {
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					if (swipeValue > 1){// right swipe
					}else if (swipeValue < 1){// left swipe
					}
				}
				break;
			}
			
		}
		
		// Offset 0 is the first page and 16 the last (children 16 to 19), so one arrow is hidden
		// at each end.
		if (LevelNumber == 0) {
			next.SetActive(true);
			prev.SetActive(false);
		}else if (LevelNumber == 16) {
			next.SetActive(false);
			prev.SetActive(true);
		}else {
			next.SetActive(true);
			prev.SetActive(true);
		
		}
		
	}
	
	public void levelLoad(BaseEventData eventData){
		
		if(eventData.selectedObject == null)
			return;
		// The mission number is the part of the selected button's name before the first
		// underscore; e.g. a name such as 3_a stores CurrentLevel 3. int.Parse throws if that part
		// is not a number.
		string bttnName = eventData.selectedObject.name;
		string[] buttonName = bttnName.Split('_');
		int currentLevel = int.Parse (buttonName[0]);
		PlayerPrefs.SetInt("UINumber",0);
		PlayerPrefs.SetInt("CurrentLevel",currentLevel);	
		anim.SetInteger("In", 1);
		// The scene loads three seconds after the exit animation is triggered.
		StartCoroutine (load ());
	}

	IEnumerator load()
	{
		yield return new WaitForSeconds (3);
		Application.LoadLevel ("Level1");
	}
	//left button
	public void left_bttn()
	{
		if (LevelNumber >=0) {
						LevelNumber -= 4;
						levelBttn (1);
						Debug.Log ("left_bttn");
				}
	}
	
	//right button
	public void right_bttn()
	{
		// From offset 12 this moves to 16, the last page; at 16 it does nothing.
		if (LevelNumber < 16) {
				LevelNumber += 4;	
				levelBttn (2);
				Debug.Log ("right_bttn");
		}

	}

	//back button
	public void LevelSelection_Back()
	{
		anim.SetInteger("In", 1);
	}
}
