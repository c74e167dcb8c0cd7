/*
 * Records finishing order at a trigger: each collider tagged Horse is stored in rank in order of
 * arrival, and when its first child is tagged player, TaskUpdate receives the place counted from 1
 * and runs its task check.
 */
using UnityEngine;

public class Rank : MonoBehaviour {
	
	int Rankadded ;
	[HideInInspector]
	public  string[] rank ;
	int PlayerRank ;
	private TaskUpdate TU;
	
	void Start () {
		
		rank = new string[7];
		TU = (TaskUpdate)FindObjectOfType(typeof(TaskUpdate));
	}
	
	
	public void OnTriggerEnter(Collider other) {
		Debug.Log(other.gameObject.name);
			if(other.gameObject.tag=="Horse")
			{
			rank[Rankadded] = other.gameObject.name;
			

			if(other.gameObject.transform.GetChild(0).tag == "player")
			{
			PlayerRank = Rankadded+1;
			TU.Player_Rank(PlayerRank);
			TU.finish = true;
			TU.checktask();
			}
			Rankadded ++;
			}
	
	}
	
}
