/*
 * Tracks the three tasks of the current level and counts earned stars. Start turns the 1-based
 * CurrentLevel preference into an index for the task texts and for the parallel rule, barrier and
 * rank tables, and zeroes the barrier count. UpdateStatus judges task 2 from that count,
 * Player_Rank judges task 1, and timer awards task 3 into the same star field. checktask then
 * re-checks, keeps the best star total per level and reports success or failure to GamePlay.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;

public class TaskUpdate : MonoBehaviour
{
    #region intializations

    private int i;
    public Text message1;
    public Text message2;
    public Text message3;
    public Text TaskStatus1;
    public Text TaskStatus2;
    int currentlevel;
    public string[] task1 = { "1", "2", "3", "4" };
    public string[] task2 = { "1", "2", "3", "4" };
    public string[] task3 = { "1", "2", "3", "4" };
    public GameObject Taskboard;
    [HideInInspector] public bool Task2Done;
    [HideInInspector] public bool Task1Done;
    [HideInInspector] public bool Task3Done;
    [HideInInspector] public int Rank;
    /// <summary>
    /// Parallel per-level tables: index 2 (level 3) needs at most 5 barriers and rank 2 or better.
    /// </summary>
    string[] barrierRule = { "atleast", "exactly", "atmost", "atleast", "exactly", "atmost", "atleast", "exactly", "atmost", "atmost", "exactly", "atmost", "atmost", "atleast", "exactly", "exactly", "atleast", "exactly", "atleast", "atleast" };
    int[] barrier = { 2, 4, 5, 6, 7, 8, 10, 11, 12, 13, 5, 5, 10, 10, 10, 3, 7, 8, 11, 13 };
    int[] supposedrank = { 3, 2, 2, 1, 1, 3, 2, 2, 1, 1, 3, 2, 2, 1, 1, 2, 2, 1, 1, 1 };
    timer gettask3;
    GamePlay GP;
    [HideInInspector]
    public int star;
    public GameObject[] Star;
    [HideInInspector]
    public bool finish;

    private static Dictionary<string, int> al;

    #endregion

    void Start()
    {
		star = 0;

        PlayerPrefs.SetInt("barrier",0);
        // CurrentLevel 1 maps to index 0; the rule tables hold 20 entries, covering levels 1 to
        // 20.
        currentlevel = PlayerPrefs.GetInt("CurrentLevel") - 1;

        message1.text = task1[currentlevel];
        message2.text = task2[currentlevel];
        message3.text = task3[currentlevel];
        Task2Done = false;
        Task1Done = false;
        Task3Done = false;
        finish = false;
        UpdateStatus();
        GP = (GamePlay)FindObjectOfType(typeof(GamePlay));



    }



    #region Update_Function
    void Update()
    {
       
    }

    public void UpdateStatus()
    {
        TaskStatus2.text = "" + PlayerPrefs.GetInt("barrier") + "/" + barrier[currentlevel];

        // atleast passes as soon as the count reaches the target, while exactly and atmost are
        // judged only once finish is set; atmost also needs at least one barrier. Task2Done stops
        // a repeat call from adding a second star.
        switch (barrierRule[currentlevel])
        {
            case "atleast":
                if (Task2Done == false && PlayerPrefs.GetInt("barrier") >= barrier[currentlevel])
                {
                    Taskboard.transform.GetChild(1).GetComponent<Animator>().enabled = true;
                    Task2Done = true;
                   
                    star++;
                   
                    Star[1].SetActive(true);

                }
                break;

            case "exactly":
                      if (finish && Task2Done == false && PlayerPrefs.GetInt("barrier") == barrier[currentlevel])
                        
                      {
                                Taskboard.transform.GetChild(1).GetComponent<Animator>().enabled = true;
                                Task2Done = true;
                                
                                star++;
                        
                                Star[1].SetActive(true);

                      }
                break;

            case "atmost":
                if (finish && Task2Done == false && PlayerPrefs.GetInt("barrier") <= barrier[currentlevel] && PlayerPrefs.GetInt("barrier") > 0)
                {
                    Taskboard.transform.GetChild(1).GetComponent<Animator>().enabled = true;
                    Task2Done = true;
                    
                    star++;
                   
                    Star[1].SetActive(true);
                  
                }
                break;
        }
    }


    public void Player_Rank(int playerrank)
    {

        TaskStatus1.enabled = true;
        Rank = playerrank;
        TaskStatus1.text = "" + Rank;
        // Lower is better: on level 1 (index 0) ranks 1 to 3 earn the star shown by Star[0].
        if (Rank <= supposedrank[currentlevel])
        {
            Taskboard.transform.GetChild(0).GetComponent<Animator>().enabled = true;
            Task1Done = true;
           
            star++;
          
            Star[0].SetActive(true);
        }

    }
    #endregion

    /// <summary>
    /// The 0.1 s wait comes before the task 2 re-check, and the 0.4 s wait gives timer.Update
    /// frames to award task 3 before the total is saved.
    /// </summary>
    public IEnumerator ct()
    {

        yield return new WaitForSeconds(0.1f);

        UpdateStatus();
        yield return new WaitForSeconds(0.4f);
        // Only a higher count replaces the saved Star_ value, so a replay never lowers the best.
        if (PlayerPrefs.GetInt("Star_" + currentlevel) < star)
        {
            PlayerPrefs.SetInt("Star_" + currentlevel, star);
        }
       
        
        // enemyDown gets 0 when any star was earned and 1 when none was.
        if ( star > 0) { GP.enemyDown(0); }
        if (star <= 0) { GP.enemyDown(1); }
    }

    public void checktask()
    {
        StartCoroutine(ct());
    }
}
