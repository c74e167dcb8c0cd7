/*
 * Drives a car showroom screen where a static carNumber from 1 to 5 chooses the car model shown,
 * where the display pivot sits, the name label and whether buy or drive can be pressed. OnEnable
 * reads the coin balance and the unlock flags for each car from PlayerPrefs and starts on car 1.
 * Every arrow press, bus pick or purchase then calls checkLockIcon, which re-reads the flags and
 * redraws the lock, price, buy label and arrows. Update eases the three spec bars toward the
 * chosen car's row and keeps drive usable exactly when buy is not. Drive_bttn stores an owned
 * choice under the "car" key, which the level screen reads at start.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarSelection : MonoBehaviour {
	public float smooth;
	public Text playername;
	public static string player_car;
	/// <summary>
	/// Selected car, counted from 1. checkLockIcon indexes player, VS_shift_tar and players with
	/// carNumber-1, but iconOnOff and price with carNumber itself. Being static, it is shared by
	/// every instance and readable without one.
	/// </summary>
	public static int carNumber;
	public Animator anim;
	public Text TotalCoin;
	public Text insufficient;
	public Image[] lockIcon;
	public Button buy,drive;
	
	private Vector3 newPosition;
	
	private GameObject prevButton;
	private GameObject nextButton;
	private GameObject carButton3;
	
	/// <summary>
	/// Coin balance cached from PlayerPrefs when the screen is enabled.
	/// </summary>
	private int totalCoins;

	//audio sound
	public AudioSource bttn;
	
	public GameObject[] CostText,BuyText;
	
	/// <summary>
	/// Display names; checkLockIcon reads players[carNumber-1], one for each of the five cars.
	/// </summary>
	public string[] players = new string[5]{"1","2","3","4","5"};
	/// <summary>
	/// Unlock flag per car, indexed by carNumber, so slot 0 is not read for cars 1 to 5; 1 means
	/// owned. saveGameData overwrites slots 1 to 5 from the stored keys before they are checked.
	/// </summary>
	private int[] iconOnOff = new int[6] {0,1,1,1,1,1};
	/// <summary>
	/// Cost in coins per car, indexed by carNumber. For example, car 3 costs 500, so Buy_bttn with
	/// exactly 500 coins succeeds and stores a balance of 0.
	/// </summary>
	private int[] price = new int[6]{0,0,500,1000,1500,2000};
	
	public GameObject[] VS_shift_tar;
	public GameObject VS_shiftpos;
	
	public GameObject[] player;
	public GameObject storePanel;
	public Image[] specs;
	
	/// <summary>
	/// One row per car (row carNumber-1) and one column per spec bar; changeStat eases each bar's
	/// width toward these values.
	/// </summary>
	public  int[,] specsSize = new int[,] {{-1,-5,15},{10, 10, 20},{15, 10, 20},{15, 15, 20},{10, 10, 25}};
	
	public GameObject OriginalVS_Pos;
	public Flying_Camera flyingCamera;
	
	void Awake () {
		
	}
	void Start () {
	
	}
	
	void OnEnable() {
		// A missing Coin key reads as 0, so a new player sees zero coins.
		totalCoins = PlayerPrefs.GetInt("Coin");
		saveGameData();
		TotalCoin.text = totalCoins+"";
		// The arrows are found by object name on each enable; checkLockIcon and OnDisable use
		// these references.
		prevButton = GameObject.Find("Prev");
		nextButton = GameObject.Find("Next");
		// Each visit starts on car 1 regardless of the last choice.
		carNumber = 1;
		checkLockIcon();
	}
	void OnDisable() {
		// Both arrows are shown again on leave, because checkLockIcon hides one of them on the
		// first and last car.
		prevButton.SetActive(true);
		nextButton.SetActive(true);
	}
	
	void Update () {
		changeStat();
		// checkLockIcon disables buy for owned cars, so this makes drive usable only when the
		// current car is owned.
		if(buy.interactable){
			drive.interactable=false;
		}else{
			drive.interactable=true;
		}
		
		// Escape plays the exit animation unless the camera is mounted at the fourth target.
		if(Input.GetKeyDown(KeyCode.Escape) && flyingCamera.currentMount!= flyingCamera.alltarget[3]){
			anim.SetInteger("In",1);
		}
	}
	
	/// <summary>
	/// Copies the stored unlock flags for cars 1 to 5 into iconOnOff; a missing key reads as 0 and
	/// counts as locked.
	/// </summary>
	void saveGameData() {
		iconOnOff[1] = PlayerPrefs.GetInt("car1"); 
		iconOnOff[2] = PlayerPrefs.GetInt("car2");
		iconOnOff[3] = PlayerPrefs.GetInt("car3");
		iconOnOff[4] = PlayerPrefs.GetInt("car4");
		iconOnOff[5] = PlayerPrefs.GetInt("car5");
		
		
	}
	void changeStat(){
		// Lerp with Time.deltaTime as its factor moves each width a frame-scaled fraction of the
		// remaining gap, which gives an ease-out; e.g. width 0 toward 20 at deltaTime 0.02 becomes
		// 0.4 this frame.
		float a = Mathf.Lerp(specs[0].rectTransform.sizeDelta.x, specsSize[carNumber-1,0],1 * Time.deltaTime);
		float s = Mathf.Lerp(specs[1].rectTransform.sizeDelta.x, specsSize[carNumber-1,1],1 * Time.deltaTime);
		float d = Mathf.Lerp(specs[2].rectTransform.sizeDelta.x, specsSize[carNumber-1,2],1 * Time.deltaTime);
		
		// Only the width changes; each bar keeps its current height.
		specs[0].rectTransform.sizeDelta = new Vector2 (a,specs[0].rectTransform.sizeDelta.y);
		specs[1].rectTransform.sizeDelta = new Vector2 (s,specs[1].rectTransform.sizeDelta.y);
		specs[2].rectTransform.sizeDelta = new Vector2 (d,specs[2].rectTransform.sizeDelta.y);
		
		
	}
	//left button
	public void left_bttn()
	{

		Debug.Log (carNumber);
		if (carNumber > 0) {
			bttn.Play ();
			carNumber--;
			checkLockIcon();
		}
	}
	
	//right button
	public void right_bttn()
	{
		
		Debug.Log (carNumber);
		if (carNumber < 6) {
			bttn.Play ();
		
			carNumber++;
			checkLockIcon();
		} 
	}
	public void store()
	{
		
	}
	
	
	//bus function
	public void busselection(int busNumber)
	{
		// Jumps straight to the car given by the button's argument, which counts from 1 like
		// carNumber.
		carNumber = busNumber;
		checkLockIcon ();	
	}
	
	//drive button function
	public void Drive_bttn()
	{
		// The choice is saved only when the car is owned; otherwise the stored car stays as it
		// was, but the sound, exit animation and pivot reset still run.
		if(carNumber == 1 && iconOnOff[carNumber] == 1)
			PlayerPrefs.SetInt("car",1);
		if(carNumber == 2 && iconOnOff[carNumber] == 1)
			PlayerPrefs.SetInt("car",2);
		if(carNumber == 3 && iconOnOff[carNumber] == 1)
			PlayerPrefs.SetInt("car",3);
		if(carNumber == 4 && iconOnOff[carNumber] == 1)
			PlayerPrefs.SetInt("car",4);
		if(carNumber == 5 && iconOnOff[carNumber] == 1)
			PlayerPrefs.SetInt("car",5);

		bttn.Play ();					
		anim.SetInteger("In", 1);
		
		// Returns the display pivot to its resting pose, undoing the per-car placement that
		// checkLockIcon applied.
		VS_shiftpos.transform.position = OriginalVS_Pos.transform.position;
		VS_shiftpos.transform.rotation = OriginalVS_Pos.transform.rotation;
	}
	
	//buy button
	public void Buy_bttn()
	{
		bttn.Play ();
		
		
		// On success the new balance and this car's unlock key are written, and checkLockIcon then
		// re-reads the flags, so the lock hides and drive becomes usable.
		if(totalCoins >= price[carNumber])
		{
			int Coinremains= totalCoins - price[carNumber];
			PlayerPrefs.SetInt("Coin",Coinremains);
			
			if(carNumber == 1) PlayerPrefs.SetInt("car1",1);
			if(carNumber == 2) PlayerPrefs.SetInt("car2",1);
			if(carNumber == 3) PlayerPrefs.SetInt("car3",1);
			if(carNumber == 4) PlayerPrefs.SetInt("car4",1);
			if(carNumber == 5) PlayerPrefs.SetInt("car5",1);
			
			bttn.Play ();
			checkLockIcon();
			TotalCoin.text = Coinremains+"";
		}else{
			// Shows the insufficient-coins message by activating the parent that holds the text.
			insufficient.transform.parent.gameObject.SetActive(true);
		}
	}
	
	//select button
	public void Select_bttn()
	{
		Debug.Log ("Select_bttn");
	}
	
	//back button
	public void Back_bttn()
	{
		anim.SetInteger("In", 1);
		
		VS_shiftpos.transform.position = OriginalVS_Pos.transform.position;
		VS_shiftpos.transform.rotation = OriginalVS_Pos.transform.rotation;
		bttn.Play ();
	}

	public void checkLockIcon()
	{
		// Hides prev on car 1 and next on car 5; any other value leaves the arrows as they were.
		if(carNumber == 1){
			prevButton.SetActive(false);
			nextButton.SetActive(true);
		}else if(carNumber == 2){
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		}else if(carNumber == 3){
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		}else if(carNumber == 4){
			prevButton.SetActive(true);
			nextButton.SetActive(true);
		}else if(carNumber == 5){
			prevButton.SetActive(true);
			nextButton.SetActive(false);
		}
		// Every model is hidden first, so only the selected one stays visible.
		for(int i=0;i<player.Length;i++){
			player[i].SetActive(false);
		}
		player[carNumber-1].SetActive(true);
		
		// Moves the display pivot to the pose stored for this car.
		VS_shiftpos.transform.position = VS_shift_tar[carNumber-1].transform.position;
		VS_shiftpos.transform.rotation = VS_shift_tar[carNumber-1].transform.rotation;
		
		
		playername.text =" "+ players[carNumber-1];
		
		
		storePanel.SetActive(false);
		
		
		// Flags are re-read here so that a purchase Buy_bttn has just stored shows at once.
		saveGameData();
		
		Debug.Log (iconOnOff[carNumber]);
		// An owned car hides the lock, the price and the buy label. A locked car shows its price
		// from the table and enables buy.
		if(iconOnOff [carNumber] == 1)
		{
			lockIcon[0].enabled = false;
			
			buy.interactable =false;
			BuyText[0].transform.parent.transform.gameObject.SetActive(false);
			CostText[0].transform.parent.transform.gameObject.SetActive(false);
		}else{
			CostText[0].transform.parent.transform.gameObject.SetActive(true);
			
			CostText[0].GetComponent<Text>().text = price[carNumber]+"";
			lockIcon[0].enabled = true;
			
			buy.interactable =true;
			BuyText[0].transform.parent.transform.gameObject.SetActive(true);
		}
		
	}
	public void storeBttn()
	{
			
	}
	
	public void ResetGame()
	{
		Start ();
	}
}
