/*
 * Fills a result or pause panel. updateLevelState(j) sets the title to TittleName[j], hides every
 * button, then shows only those listed in levelStateButtonList[j], placing them in list order on
 * the buttonPostion slots under parents[0]. It then triggers the AnimationControl on the same
 * object. For example, j = 3 shows TIME OVER with resume, next, replay and menu in slots 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelState : MonoBehaviour {
	
	
	public  GamePlay gameplay; 
	
	[SerializeField]private Text tittleText;
	[SerializeField]private Text score;
	public GameObject[] buttonList ;
	public GameObject[]  buttonPostion;
	public Transform[] parents;
	
	string[] TittleName = new string[5]{"GAME WIN","WIN","DEFEAT","TIME OVER","PAUSE"};
	
	/// <summary>
	/// Row j goes with TittleName[j]; its entries index buttonList using the key below.
	/// </summary>
	int[][] levelStateButtonList = new int[5][]{new int[3]{0,1,2},new int[3]{0,2,3},new int[3]{0,1,2},new int[4]{4,0,1,2},new int[3]{4,0,1}};
	//0 is next, 1 replay ,2 for menu , 3 restart ,4 for resume
	
	void Start () {
	
	
	}
	
	public void updateLevelState (int j=0)
	{
		tittleText.text = TittleName[j];
		for (int i=0; i<buttonList.Length ; i++ ) {
			buttonList[i].SetActive(false);
		}
		for (int i=0; i<levelStateButtonList[j].Length; i++) {
			
			buttonList[levelStateButtonList[j][i]].transform.parent = parents[0];
			switch (levelStateButtonList[j][i]) {
			case 0: //next
				break;
			case 1://replay
				break;
			case 2: //menu
				break;
			case 3: //restart
				break;
			case 4: //resume
				break;
			}
			buttonList[levelStateButtonList[j][i]].SetActive(true);
			buttonList[levelStateButtonList[j][i]].transform.position = buttonPostion[i].transform.position;
		}
		transform.GetComponent<AnimationControl>()._animator();
	}
}
