/*
 * Runs the level clock, shown on this object's Text as current/target seconds, and awards task 3
 * to the TaskUpdate found at Start. The static timeLeft and taskTime are shared with any code that
 * sets them; timeLeft rises or falls only while GamePlay.GameStart is true.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Timers;

public class timer : MonoBehaviour
{

    #region Declearations
    string timedis;
    string timeTask;
    private float sec;
    private int min;
    private int hou;
    public float _timer;
    public static float timeLeft;
    public static float taskTime;
    public static float currentLevel;
    private GamePlay gamePlay;
    private Text timerText;
    TaskUpdate state;
    public bool startime = true;

    #endregion


    void Start()
    {
        sec = 0.0f;
        min = 0;
        hou = 0;
        startime = true;
        gamePlay = (GamePlay)FindObjectOfType(typeof(GamePlay));
        timerText = gameObject.GetComponent<Text>();
        state = (TaskUpdate)FindObjectOfType(typeof(TaskUpdate));
    }



    void Update()
    {

        if (gamePlay.GameStart)
        {
            // timeIncrease counts up and timeDecrease counts down. Time moves only while
            // GameStart is set.
            if (gamePlay.timeType == GamePlay.TimeType.timeIncrease)
            {
                timeLeft += Time.deltaTime;
            }
            else
            {
                timeLeft -= Time.deltaTime;
            }
        }
        // Task 3 is judged only after finish and at most once: a level finished with timeLeft 42
        // against taskTime 45 earns the star, added to the same count TaskUpdate saves.
        if(state.finish && state.Task3Done == false && timeLeft <= taskTime){
            state.Task3Done = true;
            GetComponentInParent<Animator>().enabled = true;
            
            state.star++;
            
            state.Star[2].SetActive(true);
        }
        
        if (startime)
        {
            sec -= Time.deltaTime;
            if (Mathf.Floor(sec) >= 60)
            {
                sec = 0;
                min = min + 1;
            }
            if (min >= 60)
            {
                min = 0;
                hou = hou + 1;
            }

            // Floor drops fractions, so 12.7 seconds shows as 12; the text refreshes only while
            // startime is true.
            timedis = Mathf.Floor(timeLeft).ToString();
            timeTask = Mathf.Floor(taskTime).ToString();
            timerText.text = "" + timedis + "/" + timeTask;

        }
       
    }
}
