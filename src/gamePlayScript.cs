/*
 * Drives one gameplay scene: it restores saved progress from PlayerPrefs and static GameManager
 * flags, spawns numbered stones on a timer, and runs the game-over, second-chance and
 * level-complete flows. Awake restores saved state and enables the saved environment. Start then
 * either animates the menu or, on a restart, goes straight to startGameBtn, which wires the chosen
 * player into gameController and begins the InvokeRepeating spawn loop. Update polls three public
 * flags each frame and starts the matching flow. Background traffic loops on iTween tweens whose
 * completion callbacks pick the next random vehicle, and generateLevel fills the stone fields that
 * the spawner reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class gamePlayScript : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake, so each newly loaded scene replaces it; increaseLevelBar
    /// reaches splitFlag through it.
    /// </summary>
    public static gamePlayScript instance;
    public ParticleSystem buyingParticles;

    /// <summary>
    /// Compared in Awake with the saved "initial" string; whenever the two differ, every
    /// PlayerPrefs key is wiped, defaults are written and this value is saved, so the wipe happens
    /// once per distinct value.
    /// </summary>
    public string playerPrefString;
    public GameObject bullet;
    /// <summary>
    /// Local spawn points for stones; an entry whose x is exactly 1000 or -1000 makes the new stone
    /// slide inward before gravity is set, while any other x leaves it where it spawned.
    /// </summary>
    public List<Vector2> ballRandomPositions;


    /// <summary>
    /// Holds only the most recently spawned stone; enableGravity acts on whatever this refers to
    /// when a slide-in tween finishes.
    /// </summary>
    GameObject instantiateObj;
    int randomIndex = 0;


    /// <summary>
    /// Polled in Update: while true and the "gameOver" pref is still 0, the game-over flow starts;
    /// stopAllStoneClones resets it to false.
    /// </summary>
    public bool gameOverFlag;
    /// <summary>
    /// Set when the game-over flow begins; this class never clears it, so it stays true until the
    /// scene reloads.
    /// </summary>
    public bool isGameOver;

    public GameObject gameOverDialog;
    public GameObject gameControllerPrefab;

    public List<GameObject> coinsObject;
    public GameObject coinTextReward_1;
    public GameObject coinTextReward_2;
    public GameObject coinTextReward_3;
    public GameObject coinTextReward_4;
    public GameObject coinTextReward_5;
    public Text pointsText;


    public GameObject canvasPanel;

    public float gravityScale;
    public GameObject Clouds;

    public ParticleSystem blueHittingGroundParticles;
    public ParticleSystem orangeHittingGroundParticles;
    public ParticleSystem greenHittingGroundParticles;
    public ParticleSystem greyHittingGroundParticles;
    public ParticleSystem pinkHittingGroundParticles;
    public ParticleSystem redHittingGroundParticles;
    public ParticleSystem yellowHittingGroundParticles;

    /// <summary>
    /// Indexed in step with stoneTags: one random index, drawn from this list's count, picks both a
    /// stone's sprite and its tag, so stoneTags needs the same order and at least as many entries.
    /// </summary>
    public List<Sprite> stoneColors;
    public List<string> stoneTags;
    public List<ParticleSystem> stoneParticles;

    public List<GameObject> movingCars;

    public GameObject Car_1;
    public GameObject Car_2;
    public GameObject Crow_1;
    public GameObject Crow_2;

    public GameObject playBtn;
    public GameObject title;
    public GameObject ControlFreakController;

    public GameObject GameController;
    public GameObject GameControllerScript;
    public RuntimeAnimatorController idleAnimation;
    public List<GameObject> UIButtons;
    public GameObject pauseBtn;
    /// <summary>
    /// When true, Update starts stopAllStoneClones, which clears it at once, so each raise gives
    /// one freeze.
    /// </summary>
    public bool stonesStopFlag;
    /// <summary>
    /// Gates InstantiateStoneFun: the InvokeRepeating schedule keeps firing while this is false,
    /// but no stone is made.
    /// </summary>
    public bool instantiateFlag;

    public GameObject carsPanel;
    /// <summary>
    /// Index of the vehicle currently active in each lane; the lane callbacks hide the vehicle at
    /// the stored index before drawing a new one.
    /// </summary>
    int car1_index, car2_index, topCarsIndex_1, topCarsIndex_2, bottomCarsIndex_1, bottomCarsIndex_2;
    public ParticleSystem gameOverParticles_1;
    public ParticleSystem gameOverParticles_2;
    public ParticleSystem gameOverParticles_3;
    public ParticleSystem gameOverParticles_4;
    public ParticleSystem gameOverParticles_5;


    /// <summary>
    /// Chooses the row in generateLevel and the step size in increaseLevelBar (0.3 per hit for
    /// levels 1 to 5, 0.1 after that).
    /// </summary>
    [Header("Current Level Number")]
    public int currentLevelNumber;

    /// <summary>
    /// Bounds for a stone's number, passed to the int overload of Random.Range, whose upper bound
    /// is excluded: with 5 and 10 a stone shows 5 to 9, and with 1 and 2 it always shows 1.
    /// </summary>
    [Header("Stone")]
    public int stoneMinNumber;
    public int stoneMaxNumber;
    [Header("Repeating Rate")]
    public float stoneRepeatingFactor;
    [Header("Splitting Factor")]
    public float stoneSplittingFactor;
    public float stoneNextSplittingFactor;
    [Header("Fire Hitting Power")]
    public int fireHittingPower;
    [Header("Fire Speed Power")]
    public int fireSpeedPower;
    public float firingSpeed;
    [Header("Coins Power")]
    public int coinsPower;


    public List<GameObject> topCars;
    public List<GameObject> bottomCars;
    public GameObject helicopter_1;
    public GameObject helicopter_2;
    public GameObject boat_1;
    public GameObject boat_2;

    public List<GameObject> backGrounds;
    public bool selectionBGFlag;
    public int index;
    public int playerIndex;

    public List<GameObject> gameEnvironments;
    public bool selectionSceneEnable;
    public List<GameObject> topCars_1;
    public List<GameObject> bottomCars_1;
    public List<GameObject> topCars_2;
    public List<GameObject> bottomCars_2;
    public ParticleSystem gameStartParticles;
    public bool isPlayerSelectionScene;
    public List<GameObject> players;


    public Image levelCompletedBar;
    public Text bulletHittingText;

    public GameObject levelCompletedDialog;
    public GameObject levelBarPanel;
    /// <summary>
    /// Starts true in Awake and is cleared when the completed panel opens, so Update checks the bar
    /// every frame until the level has ended once.
    /// </summary>
    bool levelCompletedFlag;

    public Text leftLevelNumber;
    public Text rightLevelNumber;

    public ParticleSystem stoneBreakParticles;
    public List<GameObject> EnvironrmntUnlockBtns;
    public List<GameObject> playerUnlockBtns;
    public GameObject warningDialog_Environments;
    public GameObject warningDialog_Players;
    public GameObject excuseDialog;
    public GameObject backgoundsPanel;
    public GameObject playersPanel;
    public GameObject internetPanelDialog;

    public GameObject secondChanceDialog;
    public bool isUserRewarded;
    public GameObject secondChaceVideoBtn;
    public Button x2Button_gameOver;
    public bool splitFlag;
    public Button x2Button_levelCompleted;
    /// <summary>
    /// Set by the video or skip button; startVideoBtnLifeTime checks it on each step and quits
    /// early once it is true.
    /// </summary>
    public bool isSecondChanceAvail;
    public GameObject rateUsDialog;

    public GameObject popUpOpenBtn;
    public GameObject popUpCloseBtn;
    public GameObject gameStartingText;
    public bool isPopUpOpen;
    public GameObject canvasPanelObj;
    public bool isAdShow;
    /// <summary>
    /// Counts spawns; InstantiateStoneFun only spawns while it is 0 or 1, and this class only ever
    /// increments it.
    /// </summary>
    public int stonesCounter;
    public GameObject upgradePopUp;

    public GameObject gameOverRestartBtn;
    public GameObject gameOverHomeBtn;
    public GameObject x2Button;
    public Vector2 gameOverRestartBtnPosition;
    public Vector2 gameOverHomeBtnPosition;

    /// <summary>
    /// Turns scores into short text for display and back again.
    /// </summary>
    public static class AbbrevationUtility
    {
        //these are all of the abbrvations that we currently support
        private static readonly SortedDictionary<int, string> abbrevations = new SortedDictionary<int, string> {
            { 1000,"K" },
            { 1000000,"M" },
            { 1000000000,"B" }
        };
        /// <summary>
        /// Shortens numbers of 1000 or more to two decimals plus a suffix, e.g. 2500000 gives
        /// "2.50M", while 999 stays "999".
        /// </summary>
        public static string AbbreviateNumber_float(float number)
        {
            //does our number contain a key from our abbrevation system?
            if (number >= 1000)//if it is less than 1000 we cannot abbrivate it
            {
                // SortedDictionary keeps keys ascending, so walking from the last index tries B,
                // then M, then K, and the largest key not above the number wins; any number
                // reaching here is at least 1000, so K matches at worst.
                for (int i = abbrevations.Count - 1; i >= 0; i--)
                {
                    var pair = abbrevations.ElementAt(i);
                    if (number >= pair.Key)
                    {
                        //we have to make sure we grab as much of the number as we can
                        //so if we are abbreviating 1234 it needs to become 1.23K
                        return (number / pair.Key).ToString("0.00") + pair.Value;
                    }
                    //for loop will automatically continue if we didnt have a match
                }
            }
            // Values below 1000, negatives included, are printed in full with default float
            // formatting.
            return number.ToString();
        }
        /// <summary>
        /// Reads a display string back into a plain integer string.
        /// </summary>
        public static string AbbreviateNumber_string(string number)
        {
            // The first entry in ascending key order whose letter occurs in the text is used; when
            // no letter occurs, the default pair has a null Value and the else branch runs.
            var abbrevation = abbrevations.FirstOrDefault(pair => number.Contains(pair.Value));
            if (abbrevation.Value != null)
            {
                // Reverses the K, M and B forms: "1.23K" becomes 1230 and "2.50M" 2500000, so an
                // abbreviated value loses everything past two decimals (1234 reads back as 1230).
                string[] splitString = number.Split(abbrevation.Value[0]);
                if ((float.Parse(splitString[0]) * abbrevation.Key) >= 1000)
                {
                    return Convert.ToInt32(float.Parse(splitString[0]) * abbrevation.Key).ToString();
                }
                else
                {
                    return Convert.ToInt32(float.Parse(splitString[0]) * abbrevation.Key).ToString();
                }
            }
            else
            {
                // Text without K, M or B must be a whole number, e.g. "250" returns "250"; text
                // such as "2.5" makes int.Parse throw a FormatException.
                return int.Parse(number).ToString();
            }
        }
    }

    /// <summary>
    /// Runs before any Start: it decides whether the upgrade popup opens, may wipe PlayerPrefs,
    /// registers the singleton and switches on the saved environment.
    /// </summary>
    void Awake()
    {
        splitFlag = true;
        Debug.Log("SCORE: " + AbbrevationUtility.AbbreviateNumber_float(PlayerPrefs.GetInt("myCurrentScore")));
        // The upgrade popup is offered at most once: the first Awake with a saved score of 50 or
        // more marks isUpgraded and holds spawning off; every other case allows spawning.
        if (PlayerPrefs.GetInt("isUpgraded") == 0)
        {

            if (PlayerPrefs.GetInt("myCurrentScore") >= 50)
            {
                PlayerPrefs.SetInt("isUpgraded", 1);
                upgradePopUp.SetActive(true);
                instantiateFlag = false;
            }
            else
            {
                instantiateFlag = true;
            }

        }
        else
        {
            instantiateFlag = true;
        }


        iTween.ScaleTo(popUpOpenBtn, iTween.Hash("x", 0.21f, "y", 0.21f, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
        // A mismatch clears every saved key, including the isUpgraded mark that may have just been
        // written above, then turns sound on, sets the bullet prefab's destroy time to 2 and
        // stores the new string.
        if (PlayerPrefs.GetString("initial") != playerPrefString)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("soundValue", 1);
            bullet.GetComponent<bulletDestroyScript>().bulletDestroyTime = 2f;
            PlayerPrefs.SetString("initial", playerPrefString);
        }
        instance = this;
        // Sets the time scale back to 1 so play runs at normal speed, whatever the previous scene
        // left it at.
        Time.timeScale = 1;
        levelCompletedFlag = true;
        pointsText.text = AbbrevationUtility.AbbreviateNumber_float(PlayerPrefs.GetInt("myCurrentScore"));
        // Resets the one-shot latch that Update uses, so the game-over flow can run again in this
        // scene.
        PlayerPrefs.SetInt("gameOver", 0);
        foreach (GameObject gameEnvironment in gameEnvironments)
        {
            gameEnvironment.SetActive(false);
        }
        // An absent key reads as 0, so the first environment shows by default; an index beyond the
        // list throws.
        int environmentIndex = PlayerPrefs.GetInt("EnvironmentIndex");
        gameEnvironments[environmentIndex].SetActive(true);
    }

    /// <summary>
    /// Takes one of two paths: a fresh load shows the animated menu, while a restart
    /// (GameManager.isGameRestart) hides the menu at once and goes straight into play through
    /// startGameBtn.
    /// </summary>
    void Start()
    {
        if (!GameManager.isGameRestart)
        {
            selectionBGFlag = false;
            // On the very first run both stored numbers are 0, so the labels become 1 and 2 and
            // are saved; later loads show the saved pair, which showLevelCompletedPanel raises by
            // one each.
            if (PlayerPrefs.GetInt("isFirstTime") == 0)
            {
                leftLevelNumber.text = (PlayerPrefs.GetInt("leftLevelNumber") + 1).ToString();
                rightLevelNumber.text = (PlayerPrefs.GetInt("rightLevelNumber") + 2).ToString();
                PlayerPrefs.SetInt("leftLevelNumber", int.Parse(leftLevelNumber.text));
                PlayerPrefs.SetInt("rightLevelNumber", int.Parse(rightLevelNumber.text));
                PlayerPrefs.SetInt("isFirstTime", 1);

            }
            else
            {
                leftLevelNumber.text = PlayerPrefs.GetInt("leftLevelNumber").ToString();
                rightLevelNumber.text = PlayerPrefs.GetInt("rightLevelNumber").ToString();
            }
            // The chosen player object comes from playerSelectionController's list at the saved
            // playerIndex, which reads as 0 if it was never saved.
            GameController = playerSelectionController.instance.players[PlayerPrefs.GetInt("playerIndex")];
            iTween.ScaleTo(playBtn, iTween.Hash("x", 0.5f, "y", 0.5f, "speed", 0.4f, "easeType", iTween.EaseType.easeOutElastic, "looptype", iTween.LoopType.pingPong, "islocal", true));
            iTween.RotateTo(title, iTween.Hash("z", -3f, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
            // Background traffic starts on both paths; these coroutines only set up looping tweens
            // and end after their short delays.
            StartCoroutine(carsMovingFun());
            StartCoroutine(carsMovingFun_1());
            StartCoroutine(crowMovingFun());
            StartCoroutine(moveHelicopters());
            StartCoroutine(moveBoats());
            // A sound preference of 1 means on; any other value, including a missing key read as
            // 0, mutes through AudioListener.volume.
            if (PlayerPrefs.GetInt("soundValue") == 1)
            {
                AudioListener.volume = 1;
                UI_Manager.instance.soundObject.GetComponent<Image>().sprite = UI_Manager.instance.soundOnSprite;
            }
            else
            {
                AudioListener.volume = 0;
                UI_Manager.instance.soundObject.GetComponent<Image>().sprite = UI_Manager.instance.soundOffSprite;
            }
        }
        else
        {
            selectionBGFlag = false;
            pointsText.text = AbbrevationUtility.AbbreviateNumber_float(PlayerPrefs.GetInt("myCurrentScore"));
            leftLevelNumber.text = PlayerPrefs.GetInt("leftLevelNumber").ToString();
            rightLevelNumber.text = PlayerPrefs.GetInt("rightLevelNumber").ToString();
            StartCoroutine(carsMovingFun());
            StartCoroutine(carsMovingFun_1());
            StartCoroutine(crowMovingFun());
            StartCoroutine(moveHelicopters());
            StartCoroutine(moveBoats());
            if (PlayerPrefs.GetInt("soundValue") == 1)
            {
                AudioListener.volume = 1;
                UI_Manager.instance.soundObject.GetComponent<Image>().sprite = UI_Manager.instance.soundOnSprite;
            }
            else
            {
                AudioListener.volume = 0;
                UI_Manager.instance.soundObject.GetComponent<Image>().sprite = UI_Manager.instance.soundOffSprite;
            }

            // Menu buttons snap to zero scale with their running tweens removed, so nothing
            // animates in before play begins.
            foreach (GameObject gameobj in UIButtons)
            {
                if (gameobj.GetComponent<iTween>() != null)
                {
                    Destroy(gameobj.GetComponent<iTween>());
                }
                gameobj.transform.localScale = new Vector3(0f, 0f, 0f);
            }
            playBtn.transform.localScale = new Vector3(0, 0, 0);
            title.transform.localScale = new Vector3(0f, 0f, 0f);
            // This restore must come before the call below, because startGameBtn clears
            // IsUserSecondChance.
            if (GameManager.IsUserSecondChance)
            {
                levelCompletedBar.fillAmount = GameManager.currentLevelOfLevelbar;
                bulletHittingText.text = GameManager.bulletHittingPoint.ToString();

            }
            startGameBtn();
        }
    }

    /// <summary>
    /// Opens a background selection panel: marks selection mode, changes the score text colour and
    /// plays the start particles.
    /// </summary>
    public void backgroundBtnFun(GameObject obj)
    {
        selectionSceneEnable = true;
        obj.SetActive(true);
        pointsText.color = new Color(255, 255, 255, 255);
        gameStartParticles.Play();
    }

    /// <summary>
    /// Same steps as backgroundBtnFun, but it marks player selection mode instead.
    /// </summary>
    public void playersBtnFun(GameObject obj)
    {
        isPlayerSelectionScene = true;
        obj.SetActive(true);
        pointsText.color = new Color(255, 255, 255, 255);
        gameStartParticles.Play();
    }

    /// <summary>
    /// Closes a selection panel and re-enables all four SwipeDetector touch flags.
    /// </summary>
    public void panelCloseFun(GameObject obj)
    {
        SwipeDetector.instance.selectionFlag = true;
        SwipeDetector.instance.isTouchEnable = true;
        SwipeDetector.instance.isTouchEnable_itemLocked = true;
        SwipeDetector.instance.isTouchDisable = true;
        obj.SetActive(false);
        // Both flags are read back from the panels' real state, so closing one panel while the
        // other stays open keeps the other mode on.
        selectionSceneEnable = backgoundsPanel.activeSelf;
        isPlayerSelectionScene = playersPanel.activeSelf;


        if (obj.tag == "showWhiteText")
        {
            pointsText.color = new Color(0, 0, 0, 255);
        }
        else
        {
            pointsText.color = new Color(255, 255, 255, 255);
        }
        // The final colour depends only on whether either selection panel is still open: white if
        // so, black once both are closed.
        if (backgoundsPanel.activeSelf || playersPanel.activeSelf)
        {
            pointsText.color = new Color(255, 255, 255, 255);
        }
        else
        {
            pointsText.color = new Color(0f, 0f, 0f, 255f);
        }
    }

    /// <summary>
    /// Shows only the environment at bgIndex; it does not write EnvironmentIndex, so the next Awake
    /// still uses the stored index.
    /// </summary>
    public void changeBackgrounds(int bgIndex)
    {
        foreach (GameObject environment in gameEnvironments)
        {
            environment.SetActive(false);
        }
        gameEnvironments[bgIndex].SetActive(true);
    }
    /// <summary>
    /// The boats move in opposite directions at a random speed between 200 and 300, the second
    /// starting half a second later; the loop looptype makes each tween repeat.
    /// </summary>
    IEnumerator moveBoats()
    {
        iTween.MoveTo(boat_1, iTween.Hash("x", -1000f, "speed", UnityEngine.Random.Range(200f, 300f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "islocal", true));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(boat_2, iTween.Hash("x", 1000f, "speed", UnityEngine.Random.Range(200f, 300f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "islocal", true));
    }

    public void selectionBGFun()
    {
        selectionBGFlag = true;
    }

    /// <summary>
    /// Same pattern as moveBoats for the helicopters, with speeds between 300 and 500.
    /// </summary>
    IEnumerator moveHelicopters()
    {
        iTween.MoveTo(helicopter_1, iTween.Hash("x", -1000f, "speed", UnityEngine.Random.Range(300f, 500f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "islocal", true));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(helicopter_2, iTween.Hash("x", 1000f, "speed", UnityEngine.Random.Range(300f, 500f), "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "islocal", true));
    }

    // Start game btn.....................
    public void startGameBtn()
    {
        
        // Moves from menu to play: shows the popup button, collapses the settings buttons, sets
        // the score labels, shrinks the menu, wires the chosen player into gameController and
        // schedules spawning.
        popUpOpenBtn.SetActive(true);
        // Each settings button is hidden and placed back on the main settings button, so the
        // settings menu starts closed.
        foreach (var gameObj in UI_Manager.instance.settingsBtn)
        {
            gameObj.SetActive(false);
            gameObj.transform.position = UI_Manager.instance.settingsButton.transform.position;
        }
        // All three branches show the saved score and differ only in which GameManager flag they
        // clear; a second-chance restart clears IsUserSecondChance here, so the restore in Start
        // applies to one restart only.
        if (!GameManager.isNextLevelStarted)
        {
            if (GameManager.IsUserSecondChance)
            {
                GameManager.IsUserSecondChance = false;
                pointsText.text = AbbrevationUtility.AbbreviateNumber_float(PlayerPrefs.GetInt("myCurrentScore"));
            }
            else
            {
                pointsText.text = AbbrevationUtility.AbbreviateNumber_float(PlayerPrefs.GetInt("myCurrentScore"));
            }
        }
        else
        {
            pointsText.text = AbbrevationUtility.AbbreviateNumber_float(PlayerPrefs.GetInt("myCurrentScore"));
            // Starting the next level carries the hit count over from the "bulletHittingText" pref
            // and clears isNextLevelStarted, so only that one start does it.
            bulletHittingText.text = PlayerPrefs.GetInt("bulletHittingText").ToString();
            GameManager.isNextLevelStarted = false;
        }


        // Any running tween is removed first, so the 0.2 s shrink to zero does not compete with
        // the menu's looping scale.
        foreach (GameObject gameObj in UIButtons)
        {
            if (gameObj.GetComponent<iTween>() != null)
            {
                Destroy(gameObj.GetComponent<iTween>());
            }
            iTween.ScaleTo(gameObj, iTween.Hash("x", 0f, "y", 0f, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal", true));
        }

        iTween.ScaleTo(playBtn, iTween.Hash("x", 0f, "y", 0f, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal", true));
        iTween.ScaleTo(title, iTween.Hash("x", 0f, "y", 0f, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal", true));
        // The pause button grows in after a half-second delay, once the menu has shrunk.
        StartCoroutine(showPauseBtn());
        ControlFreakController.SetActive(true);
        // All six gameController references come from parallel lists in playerSelectionController,
        // indexed by the same saved playerIndex, so those lists must line up entry for entry.
        gameController.instance.bulletSpawningPoint = playerSelectionController.instance.playersSpawningpoints[PlayerPrefs.GetInt("playerIndex")];
        gameController.instance.shootingPlayer = playerSelectionController.instance.players[PlayerPrefs.GetInt("playerIndex")];
        gameController.instance.characterBody = playerSelectionController.instance.players[PlayerPrefs.GetInt("playerIndex")];
        gameController.instance.walkingAnimation = playerSelectionController.instance.playersWalkingAnimators[PlayerPrefs.GetInt("playerIndex")];
        gameController.instance.shootingAnimation = playerSelectionController.instance.playersShootingAnimators[PlayerPrefs.GetInt("playerIndex")];
        gameController.instance.deathAnimation = playerSelectionController.instance.player_deathAnimation[PlayerPrefs.GetInt("playerIndex")];

        GameController = playerSelectionController.instance.players[PlayerPrefs.GetInt("playerIndex")];
        // The player's Animator is switched off during play; showGameOVerDialog switches it on
        // again to run the death controller.
        GameController.GetComponent<Animator>().enabled = false;
        GameControllerScript.GetComponent<gameController>().enabled = true;
        gameStartParticles.Play();
        levelBarPanel.SetActive(true);
        // Spawning begins through instantiatedFun after half a second.
        StartCoroutine(instantiatedFun());

    }

    /// <summary>
    /// CancelInvoke first removes any schedule already running on this component, so repeated
    /// starts never stack; the first spawn call then comes after 0.1 s and repeats every
    /// stoneRepeatingFactor seconds.
    /// </summary>
    IEnumerator instantiatedFun()
    {
        yield return new WaitForSeconds(0.5f);
        CancelInvoke();
        InvokeRepeating("InstantiateStoneFun", 0.1f, stoneRepeatingFactor);
    }

    /// <summary>
    /// Scales the pause button to 0.15 with an elastic ease after 0.5 s.
    /// </summary>
    IEnumerator showPauseBtn()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(pauseBtn, iTween.Hash("x", 0.15f, "y", 0.15f, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "islocal", true));
    }

    /// <summary>
    /// Starts four independent traffic lanes, each with a random vehicle from its list: two head
    /// left to x -1337 and two head right to 1337, with a random gap of 0.5 to 1.5 s between lane
    /// starts.
    /// </summary>
    IEnumerator carsMovingFun_1()
    {
        topCarsIndex_1 = UnityEngine.Random.Range(0, topCars_1.Count);
        topCars_1[topCarsIndex_1].SetActive(true);
        // The oncomplete callback names a method on this gameObject, which swaps in a new random
        // car for the lane and starts the next tween.
        iTween.MoveTo(topCars_1[topCarsIndex_1], iTween.Hash("x", -1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeTopCars_1", "onCompleteTarget", gameObject, "islocal", true));
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        topCarsIndex_2 = UnityEngine.Random.Range(0, topCars_2.Count);
        topCars_2[topCarsIndex_2].SetActive(true);
        iTween.MoveTo(topCars_2[topCarsIndex_2], iTween.Hash("x", -1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeTopCars_2", "onCompleteTarget", gameObject, "islocal", true));
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        bottomCarsIndex_1 = UnityEngine.Random.Range(0, bottomCars_1.Count);
        bottomCars_1[bottomCarsIndex_1].SetActive(true);
        iTween.MoveTo(bottomCars_1[bottomCarsIndex_1], iTween.Hash("x", 1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeBottomCars_1", "onCompleteTarget", gameObject, "islocal", true));
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        bottomCarsIndex_2 = UnityEngine.Random.Range(0, bottomCars_2.Count);
        bottomCars_2[bottomCarsIndex_2].SetActive(true);
        iTween.MoveTo(bottomCars_2[bottomCarsIndex_2], iTween.Hash("x", 1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeBottomCars_2", "onCompleteTarget", gameObject, "islocal", true));
    }
    /// <summary>
    /// Two-lane version using topCars and bottomCars; each chosen car is reparented under Car_1 or
    /// Car_2 while it drives, and changeTheCar_1 or changeTheCar_2 returns it to carsPanel.
    /// </summary>
    IEnumerator carsMovingFun()
    {
        car1_index = UnityEngine.Random.Range(0, topCars.Count);
        topCars[car1_index].transform.parent = Car_1.transform;
        topCars[car1_index].SetActive(true);
        iTween.MoveTo(topCars[car1_index], iTween.Hash("x", -1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeTheCar_1", "onCompleteTarget", gameObject, "islocal", true));
        yield return new WaitForSeconds(0.5f);
        car2_index = UnityEngine.Random.Range(0, bottomCars.Count);
        bottomCars[car2_index].transform.parent = Car_2.transform;
        bottomCars[car2_index].SetActive(true);
        iTween.MoveTo(bottomCars[car2_index], iTween.Hash("x", 1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeTheCar_2", "onCompleteTarget", gameObject, "islocal", true));
    }

    /// <summary>
    /// The crows fly at a fixed speed of 200, Crow_1 to the right and Crow_2 to the left, half a
    /// second apart.
    /// </summary>
    IEnumerator crowMovingFun()
    {
        iTween.MoveTo(Crow_1, iTween.Hash("x", 1000f, "speed", 200f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "islocal", true));
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(Crow_2, iTween.Hash("x", -1000f, "speed", 200f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "islocal", true));
    }

    /// <summary>
    /// Lane callback: hides the current car, shows a random one (which may be the same car, shown
    /// again), waits 0.5 to 1.5 s and starts its tween with this same callback, so the lane keeps
    /// cycling.
    /// </summary>
    IEnumerator changeTopCars_1()
    {
        topCars_1[topCarsIndex_1].SetActive(false);
        topCarsIndex_1 = UnityEngine.Random.Range(0, topCars_1.Count);
        topCars_1[topCarsIndex_1].SetActive(true);
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        iTween.MoveTo(topCars_1[topCarsIndex_1], iTween.Hash("x", -1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeTopCars_1", "onCompleteTarget", gameObject, "islocal", true));
    }

    /// <summary>
    /// Same cycle as changeTopCars_1 for the topCars_2 lane.
    /// </summary>
    IEnumerator changeTopCars_2()
    {
        topCars_2[topCarsIndex_2].SetActive(false);
        topCarsIndex_2 = UnityEngine.Random.Range(0, topCars_2.Count);
        topCars_2[topCarsIndex_2].SetActive(true);
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        iTween.MoveTo(topCars_2[topCarsIndex_2], iTween.Hash("x", -1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeTopCars_2", "onCompleteTarget", gameObject, "islocal", true));
    }

    /// <summary>
    /// Same cycle for the bottomCars_1 lane, heading right.
    /// </summary>
    IEnumerator changeBottomCars_1()
    {
        bottomCars_1[bottomCarsIndex_1].SetActive(false);
        bottomCarsIndex_1 = UnityEngine.Random.Range(0, bottomCars_1.Count);
        bottomCars_1[bottomCarsIndex_1].SetActive(true);
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        iTween.MoveTo(bottomCars_1[bottomCarsIndex_1], iTween.Hash("x", 1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeBottomCars_1", "onCompleteTarget", gameObject, "islocal", true));
    }

    /// <summary>
    /// Same cycle for the bottomCars_2 lane, heading right.
    /// </summary>
    IEnumerator changeBottomCars_2()
    {
        bottomCars_2[bottomCarsIndex_2].SetActive(false);
        bottomCarsIndex_2 = UnityEngine.Random.Range(0, bottomCars_2.Count);
        bottomCars_2[bottomCarsIndex_2].SetActive(true);
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        iTween.MoveTo(bottomCars_2[bottomCarsIndex_2], iTween.Hash("x", 1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeBottomCars_2", "onCompleteTarget", gameObject, "islocal", true));
    }

    /// <summary>
    /// Callback for the Car_1 lane: the old car is hidden and put back under carsPanel before the
    /// new pick moves under Car_1, so the car that just left is no longer under Car_1.
    /// </summary>
    void changeTheCar_1()
    {
        topCars[car1_index].SetActive(false);
        topCars[car1_index].transform.parent = carsPanel.transform;
        car1_index = UnityEngine.Random.Range(0, topCars.Count);
        topCars[car1_index].transform.parent = Car_1.transform;
        topCars[car1_index].SetActive(true);
        iTween.MoveTo(topCars[car1_index], iTween.Hash("x", -1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeTheCar_1", "onCompleteTarget", gameObject, "islocal", true));
    }
    /// <summary>
    /// Mirror of changeTheCar_1 for bottomCars and Car_2, driving right.
    /// </summary>
    void changeTheCar_2()
    {

        bottomCars[car2_index].SetActive(false);
        bottomCars[car2_index].transform.parent = carsPanel.transform;
        car2_index = UnityEngine.Random.Range(0, bottomCars.Count);
        bottomCars[car2_index].transform.parent = Car_2.transform;
        bottomCars[car2_index].SetActive(true);
        iTween.MoveTo(bottomCars[car2_index], iTween.Hash("x", 1337f, "speed", 800f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "oncomplete", "changeTheCar_2", "onCompleteTarget", gameObject, "islocal", true));
    }
    /// <summary>
    /// Called by InvokeRepeating; makes one stone from gameController's stoneObj, places it at a
    /// random spawn point at double scale, labels and colours it, and slides it in when it starts
    /// at an edge point.
    /// </summary>
    public void InstantiateStoneFun()
    {
        // Both conditions must hold; once the counter reaches 2 the call does nothing, even though
        // the schedule keeps running.
        if (instantiateFlag && stonesCounter <= 1)
        {
            stonesCounter++;
            randomIndex = UnityEngine.Random.Range(0, ballRandomPositions.Count);
            instantiateObj = Instantiate(gameController.instance.stoneObj);
            // Stones live under gameController's canvasPanelObj, which is where stopAllStoneClones
            // later finds them.
            instantiateObj.transform.parent = gameController.instance.canvasPanelObj.transform;
            instantiateObj.transform.localPosition = ballRandomPositions[randomIndex];
            instantiateObj.transform.localScale = new Vector2(2, 2);
            // Integer Random.Range excludes the max, e.g. level 9 (30, 50) yields 30 to 49.
            int randomStoneValue = UnityEngine.Random.Range(stoneMinNumber, stoneMaxNumber);
            Debug.Log("points: " + randomStoneValue);
            // The stone's first child holds three Text labels: the abbreviated value, the
            // abbreviated value divided by stoneSplittingFactor, and the full value without
            // abbreviation.
            instantiateObj.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = AbbrevationUtility.AbbreviateNumber_float(randomStoneValue);
            instantiateObj.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = AbbrevationUtility.AbbreviateNumber_float(System.Convert.ToInt32(randomStoneValue / stoneSplittingFactor));
            instantiateObj.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<Text>().text = randomStoneValue.ToString();
            // One index picks both sprite and tag, keeping each stone's colour and tag matched.
            int randomStoneIndex = UnityEngine.Random.Range(0, stoneColors.Count);
            instantiateObj.GetComponent<Image>().sprite = stoneColors[randomStoneIndex];
            instantiateObj.tag = stoneTags[randomStoneIndex];
            instantiateObj.SetActive(true);
            // Only exact x positions of ±1000 slide in: from 1000 the stone moves to 300 in 0.5 s,
            // from -1000 to -300, and enableGravity runs at the end; other spawn points keep
            // whatever gravity the prefab has.
            if (ballRandomPositions[randomIndex].x == 1000f)
            {
#pragma warning disable 0618
                iTween.MoveTo(instantiateObj, iTween.Hash("x", 300f, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "enableGravity", "onCompleteTarget", gameObject, "islocal", true));
#pragma warning restore 0618
            }
            if (ballRandomPositions[randomIndex].x == -1000f)
            {
#pragma warning disable 0618
                iTween.MoveTo(instantiateObj, iTween.Hash("x", -300f, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "enableGravity", "onCompleteTarget", gameObject, "islocal", true));
#pragma warning restore 0618
            }

        }
    }

    /// <summary>
    /// Applies gravityScale to the stone held in instantiateObj when a slide-in tween ends.
    /// </summary>
    void enableGravity()
    {
        Debug.Log("Enable Gravity");
        instantiateObj.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
    }

    /// <summary>
    /// Clears isGameRestart and reloads gamePlayScene, so the next Start takes the menu path.
    /// </summary>
    public void homeBtnFun()
    {
        GameManager.isGameRestart = false;
        // The score text is read back through AbbreviateNumber_string, e.g. "1.23K" becomes 1230;
        // text that cannot be parsed throws before the scene loads.
        int points = int.Parse(AbbrevationUtility.AbbreviateNumber_string(pointsText.text));

        SceneManager.LoadScene("gamePlayScene");
    }
    // Shake Canvas........................
    public IEnumerator shakeRotation(ParticleSystem hittingparticles)
    {
        // Shakes the whole canvas panel on z and plays the given particles, then after 0.2 s stops
        // every tween on the panel and eases its rotation back to 0.
        iTween.ShakeRotation(canvasPanel, iTween.Hash("z", 0.3f, "time", 0.2f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
        hittingparticles.Play();
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(canvasPanel);
        iTween.RotateTo(canvasPanel, iTween.Hash("z", 0f, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal", true));
    }

    /// <summary>
    /// Same shake on any object, slightly stronger (0.4) and without particles.
    /// </summary>
    public IEnumerator shakeRotation(GameObject obj)
    {
        iTween.ShakeRotation(obj, iTween.Hash("z", 0.4f, "time", 0.2f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(obj);
        iTween.RotateTo(obj, iTween.Hash("z", 0f, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal", true));
    }

    /// <summary>
    /// Freezes physics on every stone for one second by turning Rigidbody2D.simulated off, then
    /// turns it back on.
    /// </summary>
    IEnumerator stopAllStoneClones()
    {
        // Clearing stonesStopFlag before the first yield keeps Update from starting a second copy
        // on the next frame; gameOverFlag is cleared as well.
        stonesStopFlag = false;
        gameOverFlag = false;
        // The child count is taken once and reused after the wait, and every child must have a
        // Rigidbody2D.
        int childs = gameController.instance.canvasPanelObj.transform.childCount;
        for (int i = 0; i < childs; i++)
        {
            gameController.instance.canvasPanelObj.transform.GetChild(i).GetComponent<Rigidbody2D>().simulated = false;
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < childs; i++)
        {
            gameController.instance.canvasPanelObj.transform.GetChild(i).GetComponent<Rigidbody2D>().simulated = true;
        }
	}
    //Power Up Fnctions...............................
    public void stopAllStoneClones_ForPowerUp()
    {
        // Pauses for the popup: only when this class's canvasPanelObj has children does it hide
        // gameControllerPrefab, stop spawning and freeze each child's physics; with no children
        // nothing changes.
        int childs = canvasPanelObj.transform.childCount;
        if (childs > 0)
        {
            gameControllerPrefab.SetActive(false);
            instantiateFlag = false;
            for (int i = 0; i < childs; i++)
            {
                canvasPanelObj.transform.GetChild(i).GetComponent<Rigidbody2D>().simulated = false;
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Undoes the pause above under the same rule, so when no stones exist the flag and
    /// gameControllerPrefab are left as they were.
    /// </summary>
    public void resumeAllStoneClones_ForPowerUp()
    {
        int childs = canvasPanelObj.transform.childCount;
        if (childs > 0)
        {
            gameControllerPrefab.SetActive(true);
            instantiateFlag = true;
            for (int i = 0; i < childs; i++)
            {
                canvasPanelObj.transform.GetChild(i).GetComponent<Rigidbody2D>().simulated = true;
            }
        }
        else
        {
            return;
        }
    }

    //Hand Popup Functions----------------------------
    public void popUpShowBtnFun(GameObject obj)
    {
        // Opens the in-game popup: closes the upgrade popup, cancels the spawn schedule, swaps the
        // open button for the close button, stops the player animations and hides
        // gameControllerPrefab.
        upgradePopUp.SetActive(false);
        CancelInvoke();
        obj.SetActive(false);
        popUpCloseBtn.SetActive(true);
        instantiateFlag = false;
        isPopUpOpen = true;
        gameController.instance.shootingAnimation.enabled = false;
        gameController.instance.walkingAnimation.enabled = false;
        gameControllerPrefab.SetActive(false);
        // The bottom UI buttons grow to 0.18 with an elastic ease.
        foreach (GameObject obj_1 in UI_Manager.instance.Bottom_UIButtons)
        {
            iTween.ScaleTo(obj_1, iTween.Hash("x", 0.18f, "y", 0.18f, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "islocal", true));
        }
        // Called last, so when stones are present it repeats the hide and flag steps above and
        // also freezes them.
        stopAllStoneClones_ForPowerUp();
    }
    /// <summary>
    /// Closes the popup and resumes play, starting a new InvokeRepeating without cancelling first;
    /// the cancel in popUpShowBtnFun is what keeps only one schedule running.
    /// </summary>
    public void popUpCloseBtnFun(GameObject obj)
    {
        gameController.instance.fireFlag = true;
        foreach (GameObject obj_1 in UI_Manager.instance.Bottom_UIButtons)
        {
            // Tweens are destroyed and the scale forced to zero, so the buttons vanish at once.
            Destroy(obj_1.GetComponent<iTween>());
            obj_1.transform.localScale = new Vector2(0f, 0f);
        }
        obj.SetActive(false);
        popUpOpenBtn.SetActive(true);
        isPopUpOpen = false;
        popUpOpenBtn.GetComponent<Button>().interactable = false;
        popUpOpenBtn.GetComponent<Button>().interactable = true;
        resumeAllStoneClones_ForPowerUp();
        // gameControllerPrefab and instantiateFlag are set here as well, because the resume call
        // above changes nothing when there are no stones.
        gameControllerPrefab.SetActive(true);
        instantiateFlag = true;
        InvokeRepeating("InstantiateStoneFun", 0.1f, stoneRepeatingFactor);
    }

    /// <summary>
    /// After 2.5 s, re-enables firing, the given button and the stones, and restarts the spawn
    /// schedule.
    /// </summary>
    IEnumerator resumeStones(Button btn)
    {
        yield return new WaitForSeconds(2.5f);
        // instantiateFlag is set here only when gameOverFlag is false, though the resume call that
        // follows sets it whenever stones exist.
        if (!gameOverFlag)
        {
            instantiateFlag = true;
        }
        gameController.instance.fireFlag = true;
        btn.GetComponent<Button>().interactable = true;
        resumeAllStoneClones_ForPowerUp();
        gameControllerPrefab.SetActive(true);
        InvokeRepeating("InstantiateStoneFun", 0.1f, stoneRepeatingFactor);
    }
    
    // Call Game Over Dialog........ 
    IEnumerator showGameOVerDialog()
    {
        // Game-over flow, started once from Update: records state, stops the player, plays the
        // death animation and particles after 0.3 s, then either offers a second chance or goes to
        // the panel.
        isGameOver = true;
        // Score and bar fill are stored in GameManager before anything else, because the
        // restarted scene's Start restores them from there when IsUserSecondChance is set.
        GameManager.bulletHittingPoint = int.Parse(bulletHittingText.text);
        GameManager.currentGameScore = int.Parse(AbbrevationUtility.AbbreviateNumber_string(bulletHittingText.text));
        GameManager.currentLevelOfLevelbar = levelCompletedBar.fillAmount;
        gameController.instance.shootingAnimation.enabled = false;
        gameController.instance.sparkParticles.Stop();
        gameController.instance.walkingAnimation.enabled = false;
        // After this wait the character's controller is replaced with the death controller, and
        // the player's Animator, which startGameBtn turned off, is turned on to play it.
        yield return new WaitForSeconds(0.3f);
        gameController.instance.characterBody.GetComponent<Animator>().runtimeAnimatorController = gameController.instance.deathAnimation;
        GameController.GetComponent<Animator>().enabled = true;
        gameOverParticles_1.Play();
        gameOverParticles_2.Play();
        gameOverParticles_3.Play();
        gameOverParticles_4.Play();
        gameOverParticles_5.Play();
        // A second chance is offered only when none was rewarded yet (isUserRewarded pref 0), the
        // device is online and ShowAdd reports a rewarded ad ready; otherwise the game-over panel
        // follows directly.
        if (PlayerPrefs.GetInt("isUserRewarded") == 0)
        {
            if ((Application.internetReachability != NetworkReachability.NotReachable) && ShowAdd.Instance.IsRewardedAdAvailable())
            {
                secondChanceDialog.SetActive(true);
                StartCoroutine(startVideoBtnLifeTime());
            }
            else
            {
                StartCoroutine(showGameOverPanel());
            }
        }
        else
        {
            StartCoroutine(showGameOverPanel());
        }
    }

    /// <summary>
    /// Fills and shows the game-over panel: sets up the double-reward button, updates the high
    /// score, may show an interstitial and resets the reward pref.
    /// </summary>
    IEnumerator showGameOverPanel()
    {
        // The three checks cover every case: the x2 button is usable only when the device is
        // online and a rewarded ad is available.
        if ((Application.internetReachability != NetworkReachability.NotReachable) && ShowAdd.Instance.IsRewardedAdAvailable())
        {
            x2Button_gameOver.interactable = true;
        }
        if ((Application.internetReachability != NetworkReachability.NotReachable) && !ShowAdd.Instance.IsRewardedAdAvailable())
        {
            x2Button_gameOver.interactable = false;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            x2Button_gameOver.interactable = false;
        }


        // The scale is reset first so the pulse starts from 0.4; a score equal to the saved high
        // score also counts as new, so the label pulses and the score is saved.
        UI_Manager.instance.highScoreText.transform.localScale = new Vector2(0.4f, 0.4f);
        int gameScore = int.Parse(bulletHittingText.text);
        int highScore = PlayerPrefs.GetInt("highScore");
        if (gameScore >= highScore)
        {
            iTween.ScaleTo(UI_Manager.instance.highScoreText.gameObject, iTween.Hash("x", 0.44f, "y", 0.44f, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
            UI_Manager.instance.highScoreText.text = bulletHittingText.text;
            PlayerPrefs.SetInt("highScore", gameScore);
        }
        else
        {
            UI_Manager.instance.highScoreText.text = PlayerPrefs.GetInt("highScore").ToString();
        }
        UI_Manager.instance.gameScoreText.text = bulletHittingText.text;
        yield return new WaitForSeconds(0.01f);
        // Interstitials run on every second value of the shared skipCounter unless the BuyAds pref
        // is 1; the countdown and the level-complete panel bump the same counter.
        GameManager.skipCounter++;
        if (GameManager.skipCounter % 2 == 0)
        {
            if (PlayerPrefs.GetInt("BuyAds") != 1)
            {
                ShowAdd.showInterstitial();
            }
        }
        // Resetting the pref here means the next game over can offer a second chance again.
        PlayerPrefs.SetInt("isUserRewarded", 0);
        gameOverDialog.SetActive(true);
        iTween.ScaleTo(gameOverDialog.transform.GetChild(0).gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "islocal", true));
    }

    /// <summary>
    /// Marks the second chance as taken, so the countdown loop exits at its next check and the next
    /// scene knows to restore progress, then shows the rewarded video.
    /// </summary>
    public void showVideoForSecondChance()
    {
        isSecondChanceAvail = true;
        GameManager.IsUserSecondChance = true;
        StopCoroutine(startVideoBtnLifeTime());
        ShowAdd.Instance.ShowRewardedVideoForSecondChance();
    }

    /// <summary>
    /// Flags the double-reward request on UI_Manager, shows the video and keeps the tapped button
    /// in x2Button.
    /// </summary>
    public void showVideoForDoubleCoins(GameObject obj)
    {
        UI_Manager.instance.isWatchVideoForDouble = true;
        ShowAdd.Instance.ShowRewardedVideoForDoubleCoins();
        x2Button = obj;

    }

    /// <summary>
    /// Countdown for the second-chance button: drains its fill from 1 toward 0 in steps of 0.002
    /// with a 0.01 s wait each, about 500 steps and at least five seconds, longer when a frame
    /// lasts more than 0.01 s.
    /// </summary>
    IEnumerator startVideoBtnLifeTime()
    {
        secondChaceVideoBtn.GetComponent<Image>().fillAmount = 1;
        for (float proValue = 1.00f; proValue >= 0.00f; proValue -= 0.002f)
        {
            // A press of the video or skip button sets isSecondChanceAvail and ends the coroutine
            // here, without reaching the panel code below.
            if (!isSecondChanceAvail)
            {
                secondChaceVideoBtn.GetComponent<Image>().fillAmount = proValue;
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(0.01f);
        }
        // On timeout the dialog closes and the game-over panel follows.
        secondChanceDialog.SetActive(false);

        // showGameOverPanel bumps the counter too, so a timeout moves it by two: from 1, this step
        // makes 2 and may show an ad, then the panel makes 3 and shows none.
        GameManager.skipCounter++;
        if (GameManager.skipCounter % 2 == 0)
        {
            if (PlayerPrefs.GetInt("BuyAds") != 1)
            {
                ShowAdd.showInterstitial();
            }
        }
        StartCoroutine(showGameOverPanel());
    }

    /// <summary>
    /// Skip path: setting isSecondChanceAvail ends the countdown at its next step, the given dialog
    /// is hidden and the panel shows.
    /// </summary>
    public void secondChanceSkipBtnFun(GameObject obj)
    {
        StopCoroutine(startVideoBtnLifeTime());
        isSecondChanceAvail = true;
        obj.SetActive(false);
        StartCoroutine(showGameOverPanel());
    }

    // Increase Level Bar.................
    public IEnumerator increaseLevelBar(int temp, GameObject obj)
    {
        // Animates the level bar by one hit's worth: the fill steps by 0.01 every 0.02 s up to the
        // target, then the given object is hidden and splitFlag is set again.
        float currentValue = levelCompletedBar.fillAmount;
        float updatedValue = 0f;
        // Any temp of 2 or more counts as 1, so one call adds at most 0.3 on levels 1 to 5 and 0.1
        // after: from 0.4 at level 3 the target is 0.7, about 30 steps over 0.6 s; with temp 0 the
        // loop runs once at the current value.
        if (temp >= 2)
        {
            temp = 1;
        }
        if (currentLevelNumber >= 1 && currentLevelNumber <= 5)
        {
            updatedValue = currentValue + (temp * 0.3f);
        }
        else
        {
            updatedValue = currentValue + (temp * 0.1f);
        }
        // Image clamps fillAmount to the range 0 to 1, so targets above 1 only leave the bar full.
        for (float i = currentValue; i <= updatedValue; i += 0.01f)
        {
            levelCompletedBar.fillAmount = i;
            yield return new WaitForSeconds(0.02f);
        }
        obj.SetActive(false);
		instance.splitFlag = true;
    }

    // Complete Level....
    void showLevelCompletedPanel()
    {
        // Polled by Update while levelCompletedFlag is true; nothing happens until the bar fill
        // passes 0.995, after which the flag is cleared so the panel opens once.
        if (levelCompletedBar.fillAmount > 0.995)
        {
            // Same rule as on game over: the x2 button works only when the device is online and a
            // rewarded ad is available.
            if ((Application.internetReachability != NetworkReachability.NotReachable) && ShowAdd.Instance.IsRewardedAdAvailable())
            {
                x2Button_levelCompleted.interactable = true;
            }
            if ((Application.internetReachability != NetworkReachability.NotReachable) && !ShowAdd.Instance.IsRewardedAdAvailable())
            {
                x2Button_levelCompleted.interactable = false;
            }
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                x2Button_levelCompleted.interactable = false;
            }
            levelCompletedFlag = false;
            instantiateFlag = false;
            // Both level labels advance by one in prefs, e.g. 3 and 4 become 4 and 5, which Start
            // reads on the next load.
            PlayerPrefs.SetInt("leftLevelNumber", int.Parse(leftLevelNumber.text) + 1);
            PlayerPrefs.SetInt("rightLevelNumber", int.Parse(rightLevelNumber.text) + 1);
            gameController.instance.shootingAnimation.enabled = false;
            gameController.instance.walkingAnimation.enabled = false;
            gameControllerPrefab.SetActive(false);
            gameStartParticles.Play();
            // Gameplay stops here: spawning and animations are off, and the player's parent
            // collider and the gameController script are disabled.
            gameController.instance.shootingPlayer.transform.parent.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            GameControllerScript.GetComponent<gameController>().enabled = false;
            // On an even count an interstitial may show and isAdShow is set; the rate prompt needs
            // a multiple of 3 without that ad, so a count of 3 or 9 prompts while 6 does not.
            GameManager.skipCounter++;
            if (GameManager.skipCounter % 2 == 0)
            {
                if (PlayerPrefs.GetInt("BuyAds") != 1)
                {
                    ShowAdd.showInterstitial();
                }
                isAdShow = true;
            }

            if (GameManager.skipCounter % 3 == 0 && !isAdShow)
            {
                UI_Manager.instance.rateUsBtn(rateUsDialog);
            }
            levelCompletedDialog.SetActive(true);

            // isAdShow is cleared again, so it only guards the rate-us check within this one call.
            isAdShow = false;
        }
    }

    /// <summary>
    /// Runs each frame and turns the public flags into one-time flows.
    /// </summary>
    void Update()
    {
        // The "gameOver" pref works as a latch: it is set before the coroutine starts, so the
        // dialog starts only once per scene load even while gameOverFlag stays true, until Awake
        // resets it.
        if (gameOverFlag && PlayerPrefs.GetInt("gameOver") == 0)
        {
            PlayerPrefs.SetInt("gameOver", 1);
            StartCoroutine(showGameOVerDialog());
        }
        // Started on every frame the flag is true, but stopAllStoneClones clears it immediately,
        // so each raise gives one freeze.
        if (stonesStopFlag)
        {
            StartCoroutine(stopAllStoneClones());
        }
        if (levelCompletedFlag)
        {
            showLevelCompletedPanel();
        }
    }

    /// <summary>
    /// Fills the stone fields from a fixed table keyed by currentLevelNumber; it does not touch a
    /// running spawn schedule, whose rate is read when InvokeRepeating starts.
    /// </summary>
    public void generateLevel()
    {
        {
            // Levels mostly come in pairs that share a value range, the second using a shorter
            // interval (1.5 s or 3 s instead of 3 s or 5 s); a number below 1 matches no row and
            // leaves the fields unchanged.
            if (currentLevelNumber == 1)
            {
                stoneMinNumber = 1;
                stoneMaxNumber = 2;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 1;
            }
            else if (currentLevelNumber == 2)
            {
                stoneMinNumber = 1;
                stoneMaxNumber = 2;
                stoneRepeatingFactor = 1.5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 1;
            }
            else if (currentLevelNumber == 3)
            {
                stoneMinNumber = 2;
                stoneMaxNumber = 3;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 2;
            }
            else if (currentLevelNumber == 4)
            {
                stoneMinNumber = 2;
                stoneMaxNumber = 3;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 2;
            }
            else if (currentLevelNumber == 5)
            {
                stoneMinNumber = 5;
                stoneMaxNumber = 10;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 6)
            {
                stoneMinNumber = 5;
                stoneMaxNumber = 10;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 7)
            {
                stoneMinNumber = 10;
                stoneMaxNumber = 20;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 4;
            }
            else if (currentLevelNumber == 8)
            {
                stoneMinNumber = 10;
                stoneMaxNumber = 20;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 4;
            }
            else if (currentLevelNumber == 9)
            {
                // From here the ranges grow quickly; level 9 values run from 30 to 49, and the
                // second label shows half, rounded to even.
                stoneMinNumber = 30;
                stoneMaxNumber = 50;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 6;
            }
            else if (currentLevelNumber == 10)
            {
                stoneMinNumber = 30;
                stoneMaxNumber = 50;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 6;
            }
            else if (currentLevelNumber == 11)
            {
                stoneMinNumber = 50;
                stoneMaxNumber = 80;
                stoneRepeatingFactor = 5f;
                // Levels 11, 12 and 21 to 24 use a divisor of 4, and 15, 16, 27 and 28 use 3;
                // every other row halves.
                stoneSplittingFactor = 4;
                stoneNextSplittingFactor = 6;
            }
            else if (currentLevelNumber == 12)
            {
                stoneMinNumber = 50;
                stoneMaxNumber = 80;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 4;
                stoneNextSplittingFactor = 6;
            }
            else if (currentLevelNumber == 13)
            {
                stoneMinNumber = 80;
                stoneMaxNumber = 110;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 14)
            {
                stoneMinNumber = 80;
                stoneMaxNumber = 110;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 15)
            {
                stoneMinNumber = 120;
                stoneMaxNumber = 150;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 3;
                stoneNextSplittingFactor = 3;
            }
            else if (currentLevelNumber == 16)
            {
                stoneMinNumber = 120;
                stoneMaxNumber = 150;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 3;
                stoneNextSplittingFactor = 3;
            }
            else if (currentLevelNumber == 17)
            {
                stoneMinNumber = 200;
                stoneMaxNumber = 250;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 18)
            {
                stoneMinNumber = 200;
                stoneMaxNumber = 250;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 19)
            {
                stoneMinNumber = 280;
                stoneMaxNumber = 350;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 20)
            {
                stoneMinNumber = 280;
                stoneMaxNumber = 350;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 21)
            {
                stoneMinNumber = 400;
                stoneMaxNumber = 450;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 4;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 22)
            {
                stoneMinNumber = 400;
                stoneMaxNumber = 450;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 4;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 23)
            {
                stoneMinNumber = 480;
                stoneMaxNumber = 520;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 4;
                stoneNextSplittingFactor = 4;
            }
            else if (currentLevelNumber == 24)
            {
                stoneMinNumber = 480;
                stoneMaxNumber = 520;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 4;
                stoneNextSplittingFactor = 4;
            }
            else if (currentLevelNumber == 25)
            {
                stoneMinNumber = 600;
                stoneMaxNumber = 700;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 4;
            }
            else if (currentLevelNumber == 26)
            {
                stoneMinNumber = 600;
                stoneMaxNumber = 700;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 4;
            }
            else if (currentLevelNumber == 27)
            {
                stoneMinNumber = 800;
                stoneMaxNumber = 950;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 3;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 28)
            {
                stoneMinNumber = 800;
                stoneMaxNumber = 950;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 3;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 29)
            {
                // Level 29 has no partner, so from 30 on the pairs start on even numbers (30 and
                // 31 share a range).
                stoneMinNumber = 1000;
                stoneMaxNumber = 1100;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 30)
            {
                stoneMinNumber = 1180;
                stoneMaxNumber = 1280;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 31)
            {
                stoneMinNumber = 1180;
                stoneMaxNumber = 1280;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 32)
            {
                stoneMinNumber = 1350;
                stoneMaxNumber = 1500;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 33)
            {
                stoneMinNumber = 1350;
                stoneMaxNumber = 1500;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 34)
            {
                stoneMinNumber = 1600;
                stoneMaxNumber = 1800;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 35)
            {
                stoneMinNumber = 1600;
                stoneMaxNumber = 1800;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 36)
            {
                stoneMinNumber = 1850;
                stoneMaxNumber = 2050;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 37)
            {
                stoneMinNumber = 1850;
                stoneMaxNumber = 2050;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 38)
            {
                stoneMinNumber = 2150;
                stoneMaxNumber = 2500;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 39)
            {
                stoneMinNumber = 2150;
                stoneMaxNumber = 2500;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 40)
            {
                stoneMinNumber = 2550;
                stoneMaxNumber = 2800;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 41)
            {
                stoneMinNumber = 2550;
                stoneMaxNumber = 2800;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 42)
            {
                stoneMinNumber = 2800;
                stoneMaxNumber = 3050;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 43)
            {
                stoneMinNumber = 2800;
                stoneMaxNumber = 3050;
                stoneRepeatingFactor = 3f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber == 44)
            {
                stoneMinNumber = 3100;
                stoneMaxNumber = 3250;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
            else if (currentLevelNumber >= 45)
            {
                // Every level from 45 upward reuses this last row.
                stoneMinNumber = 3300;
                stoneMaxNumber = 3450;
                stoneRepeatingFactor = 5f;
                stoneSplittingFactor = 2;
                stoneNextSplittingFactor = 5;
            }
        }
    }
}
