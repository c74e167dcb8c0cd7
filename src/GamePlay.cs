/*
 * Runs one level. It spawns the player's mount, chosen by the saved "car" preference, and places
 * the enemy mounts along the level's path from TrollyManagement. It then plays a countdown and
 * enables control and the AI. During play it tracks coins, life and the static timer, and switches
 * panels through SetActiveItem, with lastUi recording which set to restore. A level ends through
 * enemyDown, Timeup or levelFailed, which show a LevelState panel, request an interstitial and
 * save progress, coins and score in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class GamePlay : MonoBehaviour
{

    /// <summary>
    /// Chosen in the Inspector; it decides whether the timer counts down from the level time or up
    /// from zero, and whether getMoreLife and getMoreTime go through LoadVideo.
    /// </summary>
    public TimeType timeType = TimeType.timeDecrease;

    /// <summary>
    /// One upper bound per level, indexed by currentlevel - 1; _RandomNumber rejects any index
    /// above the current level's entry.
    /// </summary>
    private int[] playerPostion = new int[20] { 0, 21, 3, 8, 9, 4, 1, 14, 13, 16, 17, 8, 15, 11, 15, 16, 17, 13, 12, 1 };

    //Gameplay
    [HideInInspector]
    public bool GameStart;

    /// <summary>
    /// Static; Initializ sets it to the number of enemies and enemyDown decrements it.
    /// </summary>
    public static int ParkingAreaLeft;

    /// <summary>
    /// Panels switched by SetActiveItem. UI[0] holds LevelState, UI[2] the countdown text, UI[5]
    /// the tutorial and UI[7] the more-time choice; 1 and 3 together form the in-play HUD.
    /// </summary>
    public GameObject[] UI;

    public GameObject[] Players;

    /// <summary>
    /// Index 0 is shown when the "control" preference is 0, index 1 otherwise.
    /// </summary>
    public GameObject[] tut;

    public GameObject[] levelProps;

    public GameObject Force;

    public GameObject EnemyContainer;

    public GameObject levelPropsPostion;

    public GameObject coinAnimation;

    [HideInInspector]
    public GameObject PlayerVehicle;

    [HideInInspector]
    public int CarNumber;

    [HideInInspector]
    public int currentlevel;

    [HideInInspector]
    public GameObject lastPostionObject;

    //UI
    public Slider slider;
    public Slider ACslider;

    private Text fps;
    private Text Coin_txt;

    //Camera
    public GameObject Camera;

    /// <summary>
    /// stopCo ends the run loop; sceneLoaded is set only at the end of Initializ and gates Escape.
    /// </summary>
    private bool stopCo, sceneLoaded;

    //Parking Area
    [HideInInspector]
    public GameObject[] parkingArea;

    GameObject player;
    private int[] oldValue = new int[0];

    //End Level
    [HideInInspector]
    public int life;

    /// <summary>
    /// lastUi records the panel state to return to: 6 means the HUD {1, 3}, and 11 or 12 make
    /// Escape do nothing.
    /// </summary>
    private int totalParking, totalParked, newestLevel, lastUi, totalCoin, levelscore;

    //Postion
    private int[] tempObj, newvalue;

    private int randomNumber, parkingAreaAdded, nextValue;

    [HideInInspector]
    public Vector3 newPostion, newRotaion;

    private bool newValue, playerPlaced;

    //soundControll
    private soundControll soundhandler;

    //Enemy Position
    public GameObject _EnemyPosition;

    public GameObject[] Enemy_;

    private TrollyManagement trollyData;

    private GameObject carload;

    public openGates state;

    public GameObject TaskBoard;

    private AD Ad;

    /// <summary>
    /// Next child index of _EnemyPosition that checkPostion moves an enemy to.
    /// </summary>
    private int postionNumber = 0;

    //Intialization

    void Start()
    {
        // loadCar sets GameStart back to true before Initializ first yields, so Update drives the
        // speed slider throughout the countdown.
        GameStart = false;

        Time.timeScale = 1;

        sceneLoaded = false;

        StartCoroutine(Initializ());

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        TaskBoard.SetActive(false);

        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("music");

        Ad = (AD)GetComponent(typeof(AD));


    }

    void Update()
    {
        // Escape pauses when UI[0] is hidden and resumes when it is shown.
        if (Input.GetKeyDown(KeyCode.Escape) && sceneLoaded && GameStart)
        {
            if (lastUi == 11 || lastUi == 12)
            {
                return;
            }

            RandomAd.AdLoaded = false;

            if (!UI[0].activeSelf)
            {
                Pause();
            }
            else
            {
                Time.timeScale = 1;

                Resume();
            }
        }

        if (GameStart)
        {
            slider.value = PlayerVehicle.GetComponent<Rigidbody>().velocity.magnitude;

            // The slider holds the rigidbody speed in units per second; above 9 it turns red.
            if (slider.value > 9)
            {
                slider.fillRect.GetComponent<Image>().color = Color.red;
            }
            else
            {
                slider.fillRect.GetComponent<Image>().color = Color.green;
            }
        }

        if (ACslider.value <= 0)
        {
            ACslider.transform.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Order matters: trollyData and currentlevel must be set before loadCar and loadGameAssets,
    /// which index tables with currentlevel - 1, so the saved level must be at least 1.
    /// </summary>
    IEnumerator Initializ()
    {
        trollyData = GetComponent<TrollyManagement>();

        currentlevel = PlayerPrefs.GetInt("CurrentLevel");

        Debug.Log(currentlevel);

        loadCar();

        loadGameAssets();

        tempObj = new int[] { 2 };

        SetActiveItem(tempObj);

        lastUi = 2;

        yield return new WaitForSeconds(0.5f);

        // Controllers are fetched by type name as MonoBehaviour, and a Player-tagged object must
        // exist.
        MonoBehaviour carControll = PlayerVehicle.GetComponent("HorseController") as MonoBehaviour;

      
        GameObject targetObj = GameObject.FindGameObjectWithTag("Player");

        MonoBehaviour player_controller = targetObj.GetComponent("ThirdPersonUserControl") as MonoBehaviour;
        MonoBehaviour player_controller2 = targetObj.GetComponent("ThirdPersonCharacter") as MonoBehaviour;


        carControll.enabled = true;
        player_controller.enabled = true;
        player_controller2.enabled = true;

        // loadCar uses the first path entry for the player, so the last parkingArea slot stays
        // empty: a path of 4 gives 3 enemies and totalParking 3, and the loops stop at Length - 1.
        totalParking = parkingArea.Length - 1;
        ParkingAreaLeft = totalParking;

        for (int i = 0; i < parkingArea.Length - 1; i++)
        {
            parkingArea[i].GetComponentInChildren<HorseController>().enabled = true;

            parkingArea[i].GetComponent<AI>().Enable(true);
        }


        transform.GetComponent<AudioSource>().enabled = true;

        state.readygo.Play();

        yield return new WaitForSeconds(1f);

        int uicheck = PlayerPrefs.GetInt("UIcheck");

        // UI[2]'s first child shows 2, 1 and then "GO!", one second apart.
        UI[2].transform.GetChild(0).GetComponent<Text>().text = 2 + "";

        yield return new WaitForSeconds(1f);

        UI[2].transform.GetChild(0).GetComponent<Text>().text = 1 + "";

        yield return new WaitForSeconds(1f);

        UI[2].transform.GetChild(0).GetComponent<Text>().text = "GO!";

        yield return new WaitForSeconds(1F);

        Ad.RequestInterstitial();

        GameStart = true;

        updateStatus();

        TaskBoard.SetActive(true);

        // The tutorial shows only on level 1 while "UIcheck" is at most 5, and the panel set then
        // includes UI[5].
        if (currentlevel == 1 && uicheck <= 5)
        {
            tempObj = new int[] { 1, 3, 5 };

            SetActiveItem(tempObj);

            tutorial();

            lastUi = 3;
        }
        else
        {
            tempObj = new int[] { 1, 3 };

            SetActiveItem(tempObj);

            lastUi = 6;
        }



        // UI[3]'s first child is hidden for control scheme 0 and shown otherwise.
        if (PlayerPrefs.GetInt("control") == 0)
        {
            UI[3].transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {

            UI[3].transform.GetChild(0).gameObject.SetActive(true);
        }



        state.go();

        PlayerVehicle.GetComponent<HorseController>().start = true;

        for (int i = 0; i < parkingArea.Length - 1; i++)
        {
            parkingArea[i].GetComponentInChildren<HorseController>().AI = true;
        }

        // WaitForSeconds runs on scaled time; if tutorial has set the time scale to 0, this wait
        // lasts until hideTutorial restores it, so the player stays kinematic until then.
        yield return new WaitForSeconds(1f);

        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = false;

        sceneLoaded = true;

      


    }

    public void updateStatus()
    {
        Coin_txt.text = PlayerPrefs.GetInt("Coin") + "";
    }

    //Tutorial

    public void tutorial()
    {
        int control = PlayerPrefs.GetInt("control");

        if (currentlevel > 1)
        {
            return;
        }

        Time.timeScale = 0;

        if (control == 0)
        {
            tut[1].SetActive(false);
            tut[0].SetActive(true);
        }
        else
        {
            tut[1].SetActive(true);
            tut[0].SetActive(false);
        }
    }

    public void hideTutorial()
    {
        if (UI[5].activeSelf)
        {
            Time.timeScale = 1;

            // Each dismissal adds one, so once it has been dismissed six times the stored value is
            // 6 and Initializ no longer shows it.
            PlayerPrefs.SetInt("UIcheck", PlayerPrefs.GetInt("UIcheck") + 1);

            tempObj = new int[] { 1, 3 };

            SetActiveItem(tempObj);

            lastUi = 6;
        }
    }

    //Game Play Controll

    public void coinCollect(int coinC)
    {
        totalCoin += coinC;

        // The saved total changes at once; totalCoin counts only this run, for showScore.
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + coinC);

        updateStatus();
    }


    public void runhorse()
    {
        stopCo = false;

        StartCoroutine(run());
    }

    /// <summary>
    /// Calls Run every 0.1 s by restarting itself, until speed sets stopCo or GameStart becomes
    /// false.
    /// </summary>
    IEnumerator run()
    {
        if (GameStart && !stopCo)
        {
            PlayerVehicle.GetComponent<HorseController>().Run();

            yield return new WaitForSeconds(0.1f);

            StartCoroutine(run());
        }
    }

    public void speed()
    {
        if (GameStart)
        {
            stopCo = true;

            PlayerVehicle.GetComponent<HorseController>().manage_speed();
        }
    }


    public void jump()
    {
        if (GameStart)
        {
        }
    }



    public void resetPostion()
    {

        // An x of 0 counts as no saved position, so the player returns to the first point on the
        // level's path.
        if (newPostion.x == 0)
        {
            PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[currentlevel - 1][0]).transform.rotation;
            PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[currentlevel - 1][0]).transform.position;
        }
        else
        {
            PlayerVehicle.transform.eulerAngles = newRotaion;
            PlayerVehicle.transform.position = newPostion;
        }



        PlayerVehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }

    //Load Car

    public void loadCar()
    {

        CarNumber = PlayerPrefs.GetInt("car");

        // The saved count for this mount plus one, which is the level LevelComplete compares
        // against before advancing the count.
        newestLevel = PlayerPrefs.GetInt(ProgressKey(CarNumber)) + 1;

        Instantiate(levelProps[trollyData.propsPosition[currentlevel - 1][0]], levelPropsPostion.transform.position, levelPropsPostion.transform.rotation);

        // The "car" preference is 1-based, so car 1 uses Players[0].
        PlayerVehicle = Instantiate(Players[CarNumber - 1], transform.position, transform.rotation) as GameObject;

        PlayerPrefs.SetString("carName", PlayerVehicle.name);

        GameStart = true;

        newvalue = new int[_EnemyPosition.transform.childCount];

        for (int j = 0; j < _EnemyPosition.transform.childCount; j++)
        {
            // Every marker is hidden, and each newvalue slot starts at 100 for _RandomNumber to
            // compare against.
            newvalue[j] = 100;
            _EnemyPosition.transform.GetChild(j).GetComponent<Renderer>().enabled = false;
        }

        parkingArea = new GameObject[trollyData.levelPath[currentlevel - 1].Length];

        for (int i = 0; i < trollyData.levelPath[currentlevel - 1].Length; i++)
        {
            // Only the first path entry places the player; every later entry spawns the enemy
            // prefab of that index at that marker.
            if (!playerPlaced)
            {
                playerPlaced = true;

                PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[currentlevel - 1][i]).transform.rotation;
                PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[currentlevel - 1][i]).transform.position;
            }
            else
            {
                GameObject enemy = Instantiate(Enemy_[trollyData.levelPath[currentlevel - 1][i]], _EnemyPosition.transform.GetChild(trollyData.levelPath[currentlevel - 1][i]).transform.position, _EnemyPosition.transform.GetChild(trollyData.levelPath[currentlevel - 1][i]).transform.rotation) as GameObject;
                enemy.transform.parent = EnemyContainer.transform;
                parkingArea[parkingAreaAdded] = enemy;
                parkingAreaAdded++;
            }
        }

        // Saves the array length, one more than the number of enemies spawned.
        PlayerPrefs.SetInt("Total", parkingArea.Length);
    }

    private void _RandomNumber()
    {
        // Draws a child index and keeps it only if no earlier pick has it and it is within the
        // level's playerPostion bound; otherwise it draws again by recursion.
        randomNumber = UnityEngine.Random.Range(0, _EnemyPosition.transform.childCount);

        oldValue = new int[newvalue.Length];

        newValue = true;

        for (int i = 0; i < newvalue.Length; i++)
        {
            oldValue[i] = newvalue[i];
            if (randomNumber == newvalue[i] || randomNumber > playerPostion[currentlevel - 1])
            {
                newValue = false;
            }
        }

        if (newValue)
        {
            newvalue[nextValue] = randomNumber;
            nextValue++;
        }
        else
        {
            _RandomNumber();
        }
    }


    //LoadGameAsset

    public void loadGameAssets()
    {
        timer.currentLevel = currentlevel;

        if (timeType == TimeType.timeDecrease)
        {
            // levelTimer is indexed [car - 1, level - 1]; in count-up mode that value becomes
            // taskTime and timeLeft starts at 0.
            timer.timeLeft = trollyData.levelTimer[CarNumber - 1, (currentlevel - 1)];
        }
        else
        {
            timer.timeLeft = 0;
            timer.taskTime = trollyData.levelTimer[CarNumber - 1, (currentlevel - 1)];
        }


        // GameObject.Find sees only active objects, so "FPS" and "coin_txt" must be active when
        // this runs.
        fps = GameObject.Find("FPS").GetComponent<Text>();
        fps.gameObject.SetActive(true);

        Coin_txt = GameObject.Find("coin_txt").GetComponent<Text>();

        updateStatus();
    }

    public void warning_cancel()
    {
        Time.timeScale = 1;

        RandomAd.AdLoaded = false;

        // lastUi 6 restores the HUD and task board; any other value reopens that single panel with
        // the board hidden.
        if (lastUi == 6)
        {
            tempObj = new int[] { 1, 3 };

            SetActiveItem(tempObj);

            TaskBoard.SetActive(true);
        }
        else
        {
            tempObj = new int[] { lastUi };

            SetActiveItem(tempObj);

            TaskBoard.SetActive(false);
        }

    
    }

    public void Quit_app()
    {
        Time.timeScale = 1;

        Application.LoadLevel("LevelSelection");
    }

    public void enemyDown(int i)
    {
        ParkingAreaLeft--;
        totalParked++;

        // The reward grows with each enemy: 100, then 200, then 300, so three give 600 coins.
        coinCollect(100 * totalParked);

        tempObj = new int[] { 1 };

        SetActiveItem(tempObj);

        // Counters and coins update on every call, but only the first call while GameStart is true
        // schedules the end.
        if (!GameStart)
        {
            return;
        }

        GameStart = false;

        StartCoroutine(LC(i));
    }

    public IEnumerator LC(int i)
    {
        PlayerVehicle.GetComponent<HorseController>().start = false;

        yield return new WaitForSeconds(2);

        // After the 2 s wait, 0 completes the level and 1 fails it; any other value does nothing.
        if (i == 0)
        {
            LevelComplete();
        }
        else if (i == 1)
        {
            levelFailed();
        }

    }

    public IEnumerator avoid_collision()
    {
        ACslider.transform.gameObject.SetActive(true);

        ACslider.value--;

        yield return new WaitForSeconds(1f);

        // Reschedules itself every second until the value reaches 0; Update then hides the bar.
        if (ACslider.value > 0)
        {
            StartCoroutine(avoid_collision());
        }

        // Hides the bar at once when the controller's AvoidCollision flag is off, even while value
        // is left.
        if (!PlayerVehicle.GetComponent<HorseController>().AvoidCollision)
        {
            ACslider.transform.gameObject.SetActive(false);
        }
    }

    public IEnumerator collisioneffect(float _life)
    {
        yield return new WaitForSeconds(1.5f);
    }

    public void getMoreLife()
    {
        // Ignored once play has ended or when the failed panel (lastUi 1) is showing.
        if (!GameStart || lastUi == 1)
        {
            return;
        }

        if (timeType == TimeType.timeDecrease)
        {
            LoadVideo(0);
        }
        else
        {
            life += 50;

            tempObj = new int[] { 1, 3 };

            SetActiveItem(tempObj);

            lastUi = 5;

            Time.timeScale = 1;

            updateStatus();
        }
    }

    public void LoadVideo(int i = 0)
    {
        Debug.Log("Watch video");
        StartCoroutine(videoWatchComplete(i));
        Debug.Log(i);
    }

    private IEnumerator videoWatchComplete(int i = 0)
    {
        Debug.Log("videoWatchComplete " + i);

        // All changes happen before the first yield, so they take effect during the StartCoroutine
        // call: 0 adds 50 life, and any other value adds 30 seconds and takes 100 coins.
        if (i == 0)
        {
            life += 50;

            tempObj = new int[] { 1, 3 };

            SetActiveItem(tempObj);

            lastUi = 5;

            Time.timeScale = 1;
        }
        else
        {
            timer.timeLeft += 30;

            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 100);

            updateStatus();

            tempObj = new int[] { 1, 3 };

            SetActiveItem(tempObj);

            lastUi = 5;

            Time.timeScale = 1;

        }

        yield return new WaitForSeconds(0.5f);

        updateStatus();

    }

    public void cancelMoreLife()
    {

        levelFailed();
    }

    public void getMoreTimePanel()
    {

        bool videoEnable = true;

        if (videoEnable)
        {
            // Shows only UI[7] and freezes time until getMoreTime or cancelMoreTime.
            tempObj = new int[] { 7 };

            SetActiveItem(tempObj);

            lastUi = 7;

            Time.timeScale = 0;
        }
        else
        {
            Timeup();
        }
    }

    public void getMoreTime()
    {
        if (!GameStart)
        {
            return;
        }

        if (timeType == TimeType.timeDecrease)
        {
            LoadVideo(1);
        }
        else
        {
            timer.timeLeft += 30;

            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - 100);

            updateStatus();

            tempObj = new int[] { 1, 3 };

            SetActiveItem(tempObj);

            lastUi = 5;

            Time.timeScale = 1;
        }
    }

    public void cancelMoreTime()
    {

        Timeup();
    }

    public void SetActiveItem(int[] obj)
    {
        for (int i = 0; i < UI.Length; i++)
        {
            // Hides every panel, then shows each whose index is in obj; {1, 3} leaves only the HUD
            // visible.
            if (UI[i])
            {
                UI[i].SetActive(false);
            }

            for (int j = 0; j < obj.Length; j++)
            {
                if (obj[j] == i)
                {
                    UI[i].SetActive(true);
                }
            }
        }
    }

    public void DeleteUnusedItem(GameObject[] obj, int carN)
    {
        int i = 0;

        // Destroys each object except the one at index carN.
        foreach (GameObject j in obj)
        {
            if (i == carN)
            {
                i++;
                continue;
            }

            Destroy(j);
            i++;
        }
    }

    public enum TimeType
    {
        timeIncrease,
        timeDecrease
    }

    //Menu State

    public void Pause()
    {
        Ad.ShowInterstitial();

        RandomAd.AdLoaded = false;

        Time.timeScale = 0;

        // A new int[1] holds {0}, so only UI[0] is shown.
        tempObj = new int[1];

        SetActiveItem(tempObj);

        lastUi = 0;

        UI[0].GetComponent<LevelState>().updateLevelState(4);

        TaskBoard.GetComponentInParent<Animator>().SetInteger("Rev", 1);
    }


    public void Resume()
    {
        Time.timeScale = 1;

        tempObj = new int[] { 1, 3 };

        SetActiveItem(tempObj);

        lastUi = 6;

        TaskBoard.GetComponentInParent<Animator>().SetInteger("Rev", 0);

        Ad.RequestInterstitial();
    }


    public void Next()
    {
        Debug.Log("Next");
        // Reloading the scene runs Start again, and Initializ then reads this new level.
        PlayerPrefs.SetInt("CurrentLevel", currentlevel + 1);
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Retry()
    {
        // The reload runs Start, which sets the time scale back to 1.
        Time.timeScale = 0;
        Application.LoadLevel(Application.loadedLevelName);

        Debug.Log("Retry");
    }

    public void Level()
    {
        Debug.Log("Level");

        Time.timeScale = 1;

        // Flying_Camera.Start reads this value to open the level panel (2); Menu saves 0.
        PlayerPrefs.SetInt("UINumber", 2);

        Application.LoadLevel("MainMenu");
    }

    public void Menu()
    {
        Debug.Log("Menu");

        Time.timeScale = 1;

        PlayerPrefs.SetInt("UINumber", 0);

        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// The saved progress counter of a mount, read by loadCar, LevelComplete and LevelSelection:
    /// "Car1Level" to "Car3Level", else "LevelCompleted".
    /// </summary>
    public static string ProgressKey(int car)
    {
        return car >= 1 && car <= 3 ? "Car" + car + "Level" : "LevelCompleted";
    }

    public void LevelComplete()
    {
        // Progress advances only when replaying the newest unlocked level, and not past level 20.
        if (newestLevel == currentlevel && currentlevel < 20)
        {
            // Advance the counter that loadCar read for the mount in use.
            string progress = ProgressKey(CarNumber);
            PlayerPrefs.SetInt(progress, PlayerPrefs.GetInt(progress) + 1);
        }

        // LevelState gets 0 after level 20 and 1 otherwise; Pause uses 4, levelFailed 2 and Timeup
        // 3.
        if (currentlevel == 20)
        {
            tempObj = new int[1];

            SetActiveItem(tempObj);

            lastUi = 0;

            UI[0].GetComponent<LevelState>().updateLevelState(0);
        }
        else
        {
            tempObj = new int[1];

            SetActiveItem(tempObj);

            lastUi = 0;

            UI[0].GetComponent<LevelState>().updateLevelState(1);
        }

        TaskBoard.GetComponentInParent<Animator>().SetInteger("Rev", 1);

        Ad.ShowInterstitial();
    }

    public IEnumerator checkPostion()
    {
        yield return new WaitForSeconds(5f);

        // Every 5 s moves parkingArea[1] to the next marker, stopping after the last child.
        if (postionNumber < _EnemyPosition.transform.childCount)
        {
            parkingArea[1].transform.position = _EnemyPosition.transform.GetChild(postionNumber).transform.position;
            parkingArea[1].transform.rotation = _EnemyPosition.transform.GetChild(postionNumber).transform.rotation;
            postionNumber++;

            StartCoroutine(checkPostion());
        }
    }

    public void Timeup()
    {
        if (!GameStart)
        {
            return;
        }

        GameStart = false;

        tempObj = new int[1];

        lastUi = 3;

        // Runs once per play; the GameStart guard makes later calls return.
        UI[0].GetComponent<LevelState>().updateLevelState(3);

        SetActiveItem(tempObj);

        Ad.ShowInterstitial();
    }

    public void levelFailed()
    {
        tempObj = new int[1];

        lastUi = 1;

        SetActiveItem(tempObj);

        UI[0].GetComponent<LevelState>().updateLevelState(2);

        TaskBoard.GetComponentInParent<Animator>().SetInteger("Rev", 1);

        Ad.ShowInterstitial();
    }

    public void saveScore(int gameState)
    {

        if (gameState == 1)
        {
            // Example: 3 enemies, 50 life and 20.7 s left give 3000 + 500 + 200 = 3700; state 2
            // counts enemies only, and other values keep the previous score.
            levelscore = ((totalParked * 1000) + (life * 10)) + ((int)timer.timeLeft * 10);
        }
        else if (gameState == 2)
        {
            levelscore = (totalParked * 1000);
        }

        int totalScore = PlayerPrefs.GetInt("TotalScore");

        int scoresum = totalScore + levelscore;

        Text score = GameObject.Find("score_txt").GetComponent<Text>();

        score.text = "Score : " + levelscore;

        PlayerPrefs.SetInt("TotalScore", scoresum);

        // A high drag and a kinematic body stop the player after scoring.
        PlayerVehicle.GetComponent<Rigidbody>().drag = 5;

        PlayerVehicle.GetComponent<Rigidbody>().isKinematic = true;

        StartCoroutine(showScore());
    }


    public IEnumerator showScore()
    {
        Text score = GameObject.Find("score_txt").GetComponent<Text>();

        score.text = "Score : " + levelscore;

        yield return new WaitForSeconds(1);

        score.text = "Time : " + (int)timer.timeLeft;

        yield return new WaitForSeconds(1);

        score.text = "Coin : " + totalCoin;

        yield return new WaitForSeconds(1);

        // Cycles score, time and coins every second for as long as the object lives.
        StartCoroutine(showScore());
    }

    public void AD1()
    {
        // Opens one of eight store pages chosen by RandomAd.AdNumber 0 to 7; any other number
        // opens nothing.
        if (RandomAd.AdNumber == 0)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.cityhelicoptersimulatorgame");
        }
        else if (RandomAd.AdNumber == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflypilotsimulator&hl=en");
        }
        else if (RandomAd.AdNumber == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflysim");
        }

        else if (RandomAd.AdNumber == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightsimulator&hl=en");
        }

        else if (RandomAd.AdNumber == 4)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.forageharvestersimulator");
        }

        else if (RandomAd.AdNumber == 5)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.hillClimbdirttrucker");
        }

        else if (RandomAd.AdNumber == 6)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.planeparkingsimulator");
        }

        else if (RandomAd.AdNumber == 7)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.trainsimulatordrive");
        }


    }
}
