// The scenes the scripts load, built from code as Unity's scene files would hold them: objects with
// the project's components and the fields a scene sets. Art is a blank placeholder sprite or texture;
// prefabs wait under an inactive "Prefabs" object, so only their copies take part in the game.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

static class Scenes
{
    /// <summary>
    /// Runs while the engine holds back Awake and OnEnable, so every field set below is in place
    /// before any script of the scene runs; a name not listed here throws.
    /// </summary>
    public static void Build(string name)
    {
        Console.WriteLine("Scene: " + name);
        switch (name)
        {
            case "Splash":
                BuildSplash();
                break;
            case "MainMenu":
                BuildMainMenu();
                break;
            case "LevelSelection":
                // The menu, opened on its level-selection panel.
                PlayerPrefs.SetInt("UINumber", 2);
                // The pref is already saved when the menu's scripts first wake, because the engine
                // calls Awake only after this builder returns.
                BuildMainMenu();
                break;
            case "Level1":
                BuildLevel1();
                break;
            default:
                throw new ArgumentException("no scene named " + name);
        }
    }

    /// <summary>
    /// Every object gets a RectTransform, so one helper serves UI and world objects alike. The
    /// parent is set before the active flag; both changes reach the engine's Refresh, which does
    /// nothing while a scene is building.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] components)
    {
        var o = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        o.transform.parent = parent != null ? parent.transform : null;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Creates an active object holding one component of type T; the text argument is used only
    /// when T is Text.
    /// </summary>
    static T Make<T>(string name, GameObject parent, string text = null) where T : Component
    {
        T component = Make(name, parent, true, typeof(T)).GetComponent<T>();
        if (text != null)
        {
            (component as Text).text = text;
        }
        return component;
    }

    /// <summary>
    /// Only the yaw is set, so pitch and roll are zero.
    /// </summary>
    static GameObject At(GameObject o, float x, float y, float z, float yaw = 0)
    {
        o.transform.position = new Vector3(x, y, z);
        o.transform.eulerAngles = new Vector3(0, yaw, 0);
        return o;
    }

    /// <summary>
    /// A named but blank sprite, so the show command can report which art an image holds.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    /// <summary>Sets a private serialized field, as the scene file does.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField without FlattenHierarchy finds only private fields declared on the target's own
        // class. When the field is missing, GetField returns null and SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void BuildSplash()
    {
        Make<LoadingScreen>("LoadingScreen", null).loadingTexture = new Texture { name = "loading" };
        Make<Splash>("Splash", null);
    }

    /// <summary>
    /// allcanvas, alltarget and anims share one order, so index i names the same panel in all
    /// three: 0 main, 1 horse shop, 2 level selection, 3 quit, 4 settings. Only MainPanel starts
    /// active.
    /// </summary>
    static void BuildMainMenu()
    {
        var camera = Make<Flying_Camera>("Main Camera", null);
        var canvas = Make("Canvas");
        string[] names = { "MainPanel", "HorseShopPanel", "LevelSelectionPanel", "QuitPanel", "SettingsPanel" };
        camera.allcanvas = names.Select((n, i) => Make(n, canvas, i == 0, typeof(Animator))).ToArray();
        // Mount i stands at x = i * 10, two up and ten back, turned i * 30 degrees; Mount3, for
        // example, is at (30, 2, -10), turned 90.
        camera.alltarget = names.Select((n, i) => At(Make("Mount" + i), i * 10, 2, -10, i * 30).transform).ToArray();
        Animator[] anims = camera.allcanvas.Select(p => p.GetComponent<Animator>()).ToArray();
        // The manager's own AudioSource is the click sound shared by every menu script below; the
        // music has a separate object.
        var manager = Make("MenuManager", null, true, typeof(AudioSource));
        var click = manager.GetComponent<AudioSource>();
        var music = Make<AudioSource>("MenuMusic", null);

        var game = manager.AddComponent<GameManager>();
        game.flyingCamera = camera;
        game.anim = anims;
        game.bttn = click;

        GameObject main = camera.allcanvas[0];
        // These are plain named Button components; nothing here attaches a listener to them.
        foreach (string button in new[] { "Play", "Horses", "Settings", "MoreGames", "ResetGame", "Exit" })
        {
            Make<Button>(button, main);
        }
        var menu = manager.AddComponent<MainMenuBttn_Click>();
        // Index 0 is the sound-on sprite, and the button starts out showing it.
        menu.soundBttnTexture = new[] { Art("sound_on"), Art("sound_off") };
        menu.soudnBttn = Make<Image>("SoundButton", main);
        menu.soudnBttn.sprite = menu.soundBttnTexture[0];
        // The quit panel doubles as the warning panel.
        menu.warning_panel = camera.allcanvas[3];
        menu.bgSound = music;
        menu.MainAnim = anims[0];
        menu.bttn = click;
        menu.flyingCamera = camera;

        GameObject shop = camera.allcanvas[1];
        var cars = shop.AddComponent<CarSelection>();
        cars.anim = anims[1];
        cars.bttn = click;
        cars.flyingCamera = camera;
        cars.playername = Make<Text>("HorseName", shop);
        cars.TotalCoin = Make<Text>("TotalCoin", shop);
        // The "not enough coins" text sits under an inactive parent, so it stays hidden until that
        // parent is activated.
        cars.insufficient = Make<Text>("Insufficient", Make("InsufficientMessage", shop, false), "Not enough coins");
        cars.lockIcon = new[] { Make<Image>("Lock", shop) };
        cars.buy = Make<Button>("Buy", shop);
        cars.drive = Make<Button>("Drive", shop);
        // Price and buy labels each get their own parent object; the arrays hold the labels' own
        // GameObjects, not those parents.
        cars.CostText = new[] { Make<Text>("Price", Make("PriceTag", shop)).gameObject };
        cars.BuyText = new[] { Make<Text>("BuyLabel", Make("BuyTag", shop), "BUY").gameObject };
        // Stand carries the five horse models as children. StandHome is at (0, 0, 20), and spot i
        // is at (i * 3, 0, 5) facing back, so StandSpot2 is at (6, 0, 5), turned 180.
        cars.VS_shiftpos = Make("Stand");
        cars.OriginalVS_Pos = At(Make("StandHome"), 0, 0, 20);
        cars.VS_shift_tar = Enumerable.Range(1, 5).Select(i => At(Make("StandSpot" + i), i * 3, 0, 5, 180)).ToArray();
        cars.player = Enumerable.Range(1, 5).Select(i => Make("HorseModel" + i, cars.VS_shiftpos)).ToArray();
        // The store panel starts hidden inside the shop.
        cars.storePanel = Make("Store", shop, false);
        cars.specs = new[] { "SpeedStat", "StaminaStat", "JumpStat" }.Select(n => Make<Image>(n, shop)).ToArray();
        Make<Button>("Prev", shop);
        Make<Button>("Next", shop);
        Make<Button>("ShopBack", shop);
        menu.carSelection = cars;

        GameObject levels = camera.allcanvas[2];
        var select = levels.AddComponent<LevelSelection>();
        select.btnContainer = Make<Image>("Missions", levels);
        // Twenty mission buttons named 1_Mission to 20_Mission sit under the Missions image held
        // in btnContainer. Each has a label and a Stars object whose three stars start inactive.
        for (int i = 1; i <= 20; i++)
        {
            GameObject mission = Make<Button>(i + "_Mission", select.btnContainer.gameObject).gameObject;
            Make<Text>("Label", mission);
            GameObject stars = Make("Stars", mission);
            for (int k = 1; k <= 3; k++)
            {
                Make<Image>("Star" + k, stars).gameObject.SetActive(false);
            }
        }
        select.next = Make<Button>("NextPage", levels).gameObject;
        select.prev = Make<Button>("PrevPage", levels).gameObject;
        select.anim = anims[2];
        select.flyingCamera = camera;
        menu.levelselection = select;

        // The quit panel gets only a question and two buttons, and no script of its own.
        Make<Text>("QuitQuestion", camera.allcanvas[3], "Quit the game?");
        Make<Button>("Cancel", camera.allcanvas[3]);
        Make<Button>("QuitGame", camera.allcanvas[3]);

        GameObject options = camera.allcanvas[4];
        var settings = options.AddComponent<Setting>();
        settings.anim = anims[4];
        settings.control = new[] { Make<Button>("ButtonControl", options), Make<Button>("TiltControl", options) };
        settings.sound = Make<Slider>("SoundSlider", options);
        settings.music = Make<Slider>("MusicSlider", options);
        // bgsound is the same music source that the main-menu script holds as bgSound, so both
        // scripts act on one AudioSource.
        settings.bgsound = music;
        settings.horse = Make<AudioSource>("HorseSound", options);
        settings.bttn = click;
        Make<Button>("ResetSettings", options);
    }

    /// <summary>
    /// A horse is a body tagged Horse whose HorseController starts disabled, a marker object and a
    /// rider whose two Standard Assets components also start off.
    /// </summary>
    static GameObject Horse(string name, GameObject parent, bool player)
    {
        var horse = Make(name, parent, true, typeof(Rigidbody), typeof(Collider), typeof(HorseController));
        horse.tag = "Horse";
        horse.GetComponent<HorseController>().enabled = false;
        // HorseController counts a gate only when child 0 is tagged "player"; the marker is
        // created before the rider, so it always holds index 0.
        Make(player ? "PlayerMark" : "Saddle", horse).tag = player ? "player" : "Untagged";
        var rider = Make("Rider", horse, true, typeof(ThirdPersonCharacter), typeof(ThirdPersonUserControl));
        rider.GetComponent<ThirdPersonCharacter>().enabled = false;
        rider.GetComponent<ThirdPersonUserControl>().enabled = false;
        if (player)
        {
            rider.tag = "Player";
            horse.GetComponent<Rigidbody>().isKinematic = true;
        }
        else
        {
            // Rivals get an AI script whose private rider fields point at this horse's rider
            // components, set as a scene file would set them.
            var ai = horse.AddComponent<AI>();
            Set(ai, "TPC", rider.GetComponent<ThirdPersonCharacter>());
            Set(ai, "TPUC", rider.GetComponent<ThirdPersonUserControl>());
        }
        return horse;
    }

    /// <summary>
    /// The originals under Prefabs keep their own active flag true, and Instantiate places each
    /// copy at the root, so a copy wakes as soon as it is made while the original stays asleep.
    /// </summary>
    static void BuildLevel1()
    {
        var prefabs = Make("Prefabs", null, false);
        var play = Make<GamePlay>("GamePlay", null);
        play.gameObject.AddComponent<TrollyManagement>();
        play.gameObject.AddComponent<AudioSource>().enabled = false;
        play.gameObject.AddComponent<AD>();
        play.gameObject.AddComponent<soundControll>();
        play.timeType = GamePlay.TimeType.timeIncrease;
        play.Players = Enumerable.Range(1, 5).Select(i => Horse("Horse" + i, prefabs, true)).ToArray();
        play.Enemy_ = Enumerable.Range(1, 6).Select(i => Horse("Rival" + i, prefabs, false)).ToArray();
        play.levelProps = Enumerable.Range(1, 20).Select(i => Make("Props" + i, prefabs)).ToArray();
        play.levelPropsPostion = At(Make("PropsPosition"), 0, 0, 50);
        play._EnemyPosition = Make("StartPoints");
        // Six start points in a row along x at 0, 2, 4, 6, 8 and 10, each turned 90 degrees and
        // carrying a Renderer.
        for (int i = 0; i < 6; i++)
        {
            At(Make("StartPoint" + i, play._EnemyPosition, true, typeof(Renderer)), i * 2, 0, 0, 90);
        }
        play.EnemyContainer = Make("Rivals");
        play.Force = Make("Force");
        play.coinAnimation = Make("CoinAnimation", prefabs);
        play.Camera = Make("Camera");
        // The start gates object holds the ready-go sound and two gate children.
        play.state = Make<openGates>("StartGates", null);
        play.state.readygo = play.state.gameObject.AddComponent<AudioSource>();
        play.state.Gates = new[] { Make("Gate1", play.state.gameObject), Make("Gate2", play.state.gameObject) };

        var canvas = Make("Canvas");
        // Eight UI slots; slots 4 and 6 are not filled here and stay null.
        play.UI = new GameObject[8];
        // The result panel starts hidden. Its title and score texts reach LevelState's private
        // fields through Set, and AnimationControl is handed the panel's Animator.
        GameObject result = play.UI[0] = Make("ResultPanel", canvas, false, typeof(Animator));
        var state = result.AddComponent<LevelState>();
        state.gameplay = play;
        Set(state, "tittleText", Make<Text>("Title", result));
        Set(state, "score", Make<Text>("score_txt", result));
        GameObject row = Make("ButtonRow", result);
        state.parents = new[] { row.transform };
        // Five result buttons but four slots, at x = 100 to 400 and y = -200. The buttons are made
        // directly under the panel, not under ButtonRow.
        state.buttonList = new[] { "NextLevel", "Replay", "ToMenu", "Restart", "Resume" }.Select(n => Make<Button>(n, result).gameObject).ToArray();
        state.buttonPostion = Enumerable.Range(1, 4).Select(i => At(Make("Slot" + i, result), i * 100, -200, 0)).ToArray();
        result.AddComponent<AnimationControl>().animator = result.GetComponent<Animator>();

        GameObject hud = play.UI[1] = Make("HUD", canvas);
        Make<Text>("FPS", hud, "60");
        Make<Text>("coin_txt", hud);
        // The speed bar's fill is an Image inside it, linked through fillRect.
        play.slider = Make<Slider>("SpeedBar", hud);
        play.slider.fillRect = Make<Image>("Fill", play.slider.gameObject).rectTransform;
        play.ACslider = Make<Slider>("AvoidBar", hud);
        var ad = Make<RandomAd>("AdBanner", hud);
        ad.gameObject.AddComponent<Image>();
        // Eight blank ad sprites, named house_ad_0 to house_ad_7.
        ad.AdList = Enumerable.Range(0, 8).Select(i => Art("house_ad_" + i)).ToArray();
        foreach (string button in new[] { "RunButton", "ResetButton", "PauseButton", "MuteButton" })
        {
            Make<Button>(button, hud);
        }
        // Countdown, controls, tutorial and the more-time offer fill slots 2, 3, 5 and 7; only the
        // tutorial and the offer start hidden.
        play.UI[2] = Make("Countdown", canvas);
        Make<Text>("CountText", play.UI[2]);
        play.UI[3] = Make("Controls", canvas);
        Make("TiltControls", play.UI[3]);
        Make<Button>("JumpButton", play.UI[3]);
        play.UI[5] = Make("Tutorial", canvas, false);
        play.tut = new[] { Make<Text>("TutorialButtons", play.UI[5], "Hold RUN to speed up").gameObject, Make<Text>("TutorialTilt", play.UI[5], "Tilt to steer").gameObject };
        play.UI[7] = Make("MoreTimePanel", canvas, false);
        Make<Text>("MoreTimeOffer", play.UI[7], "30 more seconds for 100 coins?");

        // The board has three rows, rank, gate and time. Each row has a disabled Animator, a
        // message and a hidden star. The first two rows also get a status text, and the rank
        // status starts disabled; the time row carries a timer instead.
        GameObject board = play.TaskBoard = Make("TaskBoard", canvas, true, typeof(Animator));
        var tasks = Make<TaskUpdate>("TaskManager", null);
        tasks.Taskboard = board;
        string[] rows = { "Rank", "Gate", "Time" };
        GameObject[] taskRows = rows.Select(n => Make(n + "Task", board, true, typeof(Animator))).ToArray();
        foreach (GameObject taskRow in taskRows)
        {
            taskRow.GetComponent<Animator>().enabled = false;
        }
        tasks.message1 = Make<Text>("RankTaskText", taskRows[0]);
        tasks.message2 = Make<Text>("GateTaskText", taskRows[1]);
        tasks.message3 = Make<Text>("TimeTaskText", taskRows[2]);
        tasks.TaskStatus1 = Make<Text>("RankStatus", taskRows[0]);
        tasks.TaskStatus1.enabled = false;
        tasks.TaskStatus2 = Make<Text>("GateStatus", taskRows[1]);
        Make<Text>("Timer", taskRows[2]).gameObject.AddComponent<timer>();
        tasks.Star = rows.Select((n, i) => Make<Image>(n + "Star", taskRows[i]).gameObject).ToArray();
        foreach (GameObject star in tasks.Star)
        {
            star.SetActive(false);
        }
        // Twenty entries in each list, the same count as the mission buttons the menu builds.
        tasks.task1 = Enumerable.Range(1, 20).Select(i => "Mission " + i + ": finish among the leaders").ToArray();
        tasks.task2 = Enumerable.Range(1, 20).Select(i => "Mission " + i + ": jump the gates").ToArray();
        tasks.task3 = Enumerable.Range(1, 20).Select(i => "Mission " + i + ": beat the clock").ToArray();

        // The finish line stands at z = 400, with a Collider and a Rank script.
        At(Make("FinishLine", null, true, typeof(Collider), typeof(Rank)), 0, 0, 400);
        var gates = Make("Barriers", null, true, typeof(childcount));
        // Thirteen gates, every 25 units from z = 25 to 325, tagged barrier, the tag
        // HorseController checks. A trigger sent from the player's horse to a gate adds one to the
        // barrier pref.
        for (int i = 1; i <= 13; i++)
        {
            At(Make("Barrier" + i, gates, true, typeof(Collider)), 0, 0, i * 25).tag = "barrier";
        }
        Make<chopperrotate>("Blades", null).speed = 10;
        Make<delete>("Dust", null);
    }
}
