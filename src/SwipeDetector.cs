/*
 * Turns touch swipes and the B and N keys into one-step moves through two carousels held on
 * gamePlayScript: the players list and the backGrounds list. Update gathers input each frame,
 * checkSwipe turns finger movement into a direction, and OnSwipeLeft or OnSwipeRight slides the
 * current item out with iTween, shifts the index and slides the new item to the centre. If
 * PlayerPrefs holds 1 under the new item's name, a coroutine shows applyingPanel, waits, then
 * activates and saves the choice; otherwise that item's unlock button is shown. The flags
 * selectionFlag, isTouchEnable, isTouchEnable_itemLocked and isTouchDisable are shared between
 * Update, the step methods and the coroutines to limit input to one step per press and to block
 * stepping while a choice is applied.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SwipeDetector : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the SwipeDetector that woke most recently.
    /// </summary>
    public static SwipeDetector instance;
    /// <summary>
    /// Latest finger position; checkSwipe measures its distance from fingerUp.
    /// </summary>
    private Vector2 fingerDown;
    /// <summary>
    /// Reference point for measuring movement: set when a touch begins and moved up to fingerDown
    /// after each recognised swipe, so one long drag can produce several swipes.
    /// </summary>
    private Vector2 fingerUp;
    /// <summary>
    /// Overwritten every frame in Update from gamePlayScript.selectionBGFlag, so a value set in the
    /// Inspector does not last past the first frame.
    /// </summary>
    public bool detectSwipeOnlyAfterRelease = false;

    /// <summary>
    /// Minimum distance in screen pixels along the dominant axis; for example, a 15 px drag is
    /// ignored and a 25 px drag counts.
    /// </summary>
    public float SWIPE_THRESHOLD = 20f;

    public Text planenametext;
    public float turningSpeed;

    /// <summary>
    /// Cleared whenever a step is attempted and set again only on mouse button 0 release or B/N key
    /// release, so holding a key or continuing a drag gives at most one step.
    /// </summary>
    public bool selectionFlag;

    public ParticleSystem selectionparticles;

    public GameObject applyingPanel;

    /// <summary>
    /// Cleared by each step that passes its bounds check; it blocks further steps until it is
    /// restored.
    /// </summary>
    public bool isTouchEnable;
    /// <summary>
    /// Decides whether a release in Update restores isTouchEnable; it stays false while
    /// applyingCharacter or applyingTheme runs, so input is blocked until the coroutine restores
    /// both flags.
    /// </summary>
    public bool isTouchEnable_itemLocked;

    /// <summary>
    /// Must be true for either step method to do anything; the code here only ever sets it to true.
    /// </summary>
    public bool isTouchDisable;

    /// <summary>
    /// Requires gamePlayScript.instance to be assigned already, with non-empty players and
    /// backGrounds lists, or the PlayerPrefs lines below throw.
    /// </summary>
    void Awake()
    {
        instance = this;
        PlayerPrefs.SetInt("indexno", 0);
        selectionFlag = true;
        isTouchEnable = true;
        isTouchEnable_itemLocked = true;
        isTouchDisable = true;
        // Writing 1 under the first item's name marks it unlocked; the step methods treat a stored
        // 1 as unlocked.
        PlayerPrefs.SetInt(gamePlayScript.instance.players[0].name,1);
        PlayerPrefs.SetInt(gamePlayScript.instance.backGrounds[0].name, 1);
    }

    void Update()
    {
        // Releasing the button always re-arms selectionFlag, but re-enables stepping only when no
        // apply coroutine is pending.
        if (Input.GetMouseButtonUp(0))
        {
            selectionFlag = true;
            if (isTouchEnable_itemLocked)
            {
                isTouchEnable = true;
            }
            else
            {
                isTouchEnable = false;
            }
        }

        // Follows gamePlayScript.selectionBGFlag each frame: when it is set, swipes are recognised
        // only when the finger lifts, not while it moves.
        if (gamePlayScript.instance.selectionBGFlag)
        {
            detectSwipeOnlyAfterRelease = true;
        }
        else
        {
            detectSwipeOnlyAfterRelease = false;
        }
        


        // Keyboard shortcuts: B steps forward (same as a left swipe) and N steps back (same as a
        // right swipe).
        if (Input.GetKeyDown(KeyCode.B))
        {
            OnSwipeLeft();
        }


        if (Input.GetKeyDown(KeyCode.N))
        {
            OnSwipeRight();
        }

        // Key release re-arms selectionFlag only; isTouchEnable is restored only by the mouse
        // release above or by a coroutine.
        if (Input.GetKeyUp(KeyCode.B))
        {
            selectionFlag = true;
            
        }
        if (Input.GetKeyUp(KeyCode.N))
        {
            selectionFlag = true;
        }




        // Every active touch writes to the same two fields, so several fingers at once affect one
        // another's measurements.
        foreach (Touch touch in Input.touches) {

            if (touch.phase == TouchPhase.Began)
            {
                // Both points start at the touch-down position, so movement is measured from
                // there.
                fingerUp = touch.position;
                fingerDown = touch.position;
            }

            //Detects Swipe while finger is still moving
            if (touch.phase == TouchPhase.Moved)
            {
                // In continuous mode each Moved frame checks the swipe, and fingerUp moves forward
                // after each hit.
                if (!detectSwipeOnlyAfterRelease)
                {
                    fingerDown = touch.position;
                    checkSwipe();
                }
            }

            //Detects swipe after finger is released
            if (touch.phase == TouchPhase.Ended)
            {
                fingerDown = touch.position;
                // On lift the final position is checked against the last reference; if a swipe was
                // already recognised mid-drag, only the distance since then counts.
                checkSwipe();
            }
        }




    }

    /// <summary>
    /// A direction is chosen only when one axis passes SWIPE_THRESHOLD and is strictly larger than
    /// the other. Example: from (100,100) to (160,110) the horizontal move is 60, which is over 20
    /// and over 10, and the x difference is positive, so OnSwipeRight runs. A move of (30,30)
    /// matches neither branch and does nothing.
    /// </summary>
    void checkSwipe()
    {
        //Check if Vertical swipe
        if (verticalMove() > SWIPE_THRESHOLD && verticalMove() > horizontalValMove())
        {
            if (fingerDown.y - fingerUp.y > 0)//up swipe
            {
                OnSwipeUp();
            }
            else if (fingerDown.y - fingerUp.y < 0)//Down swipe
            {
                OnSwipeDown();
            }
            // Moving the reference to the current point makes the next check measure only fresh
            // movement.
            fingerUp = fingerDown;
        }

        //Check if Horizontal swipe
        else if (horizontalValMove() > SWIPE_THRESHOLD && horizontalValMove() > verticalMove())
        {
            if (fingerDown.x - fingerUp.x > 0)//Right swipe
            {
                OnSwipeRight();
            }
            else if (fingerDown.x - fingerUp.x < 0)//Left swipe
            {
                OnSwipeLeft();
            }
            fingerUp = fingerDown;
        }

        //No Movement at-all
        else
        {
        }
    }

    /// <summary>
    /// Absolute values, so direction is decided separately from the sign of the difference.
    /// </summary>
    float verticalMove()
    {
        return Mathf.Abs(fingerDown.y - fingerUp.y);
    }

    float horizontalValMove()
    {
        return Mathf.Abs(fingerDown.x - fingerUp.x);
    }

    //////////////////////////////////CALLBACK FUNCTIONS/////////////////////////////
    void OnSwipeUp()
    {
        // Vertical swipes only log; they change no state.
        Debug.Log("Swipe UP");
    }

    void OnSwipeDown()
    {
        Debug.Log("Swipe Down");
    }

    /// <summary>
    /// Moves forward to the next item in whichever carousel is active, guarded by the flags
    /// described at the fields.
    /// </summary>
    void OnSwipeLeft()
    {
        if (isTouchDisable)
        {
            if (gamePlayScript.instance.isPlayerSelectionScene)
            {
                if (selectionFlag == true)
                {
                    // Cleared before the bounds check, so a press at the last item still uses up
                    // the flag until release.
                    selectionFlag = false;
                    // The upper bound keeps playerIndex + 1 inside the list; isTouchEnable blocks
                    // steps while an earlier one is still unresolved.
                    if (gamePlayScript.instance.playerIndex < gamePlayScript.instance.players.Count - 1&& isTouchEnable == true)
                    {
                        isTouchEnable = false;
                        // The outgoing item slides to local x -1125 over 0.2 s; the index is
                        // advanced only after its tween has been started.
                        iTween.MoveTo(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex], iTween.Hash("x", -1125f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));
                        gamePlayScript.instance.playerIndex++;




                        // An unlocked item has its second child's Image (the lock overlay) hidden
                        // before it slides in.
                        if (PlayerPrefs.GetInt(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].name) == 1)
                        {
                            gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                        }

                        iTween.MoveTo(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex], iTween.Hash("x", 0f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));

                        // Only the next neighbour is kept active, and everything from playerIndex
                        // + 2 on is disabled. Example: with 5 players, stepping from 1 to 2
                        // activates 3 and disables 4.
                        if (gamePlayScript.instance.playerIndex != gamePlayScript.instance.players.Count - 1)
                        {
                            gamePlayScript.instance.players[gamePlayScript.instance.playerIndex + 1].SetActive(true);
                        }

                        for (int i = gamePlayScript.instance.playerIndex + 2; i < gamePlayScript.instance.players.Count; i++)
                        {
                            gamePlayScript.instance.players[i].SetActive(false);
                        }

                        // Unlocked items are applied at once; stepping stays blocked because
                        // isTouchEnable_itemLocked is false until applyingCharacter finishes.
                        if (PlayerPrefs.GetInt(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].name) == 1) {
                            isTouchEnable_itemLocked = false;
                            StartCoroutine(applyingCharacter());
                        }
                        else
                        {

                            // playerUnlockBtns is indexed by playerIndex, so it must line up
                            // one-to-one with players.
                            foreach (var item in gamePlayScript.instance.playerUnlockBtns)
                            {
                                item.SetActive(false);
                                item.GetComponent<Animator>().enabled = false;
                            }
                            gamePlayScript.instance.playerUnlockBtns[gamePlayScript.instance.playerIndex].SetActive(true);
                            // Rebind resets the Animator to its start state, so the button's
                            // animation plays from the beginning each time it is shown.
                            gamePlayScript.instance.playerUnlockBtns[gamePlayScript.instance.playerIndex].GetComponent<Animator>().Rebind();
                            gamePlayScript.instance.playerUnlockBtns[gamePlayScript.instance.playerIndex].GetComponent<Animator>().enabled = true;

                            // A locked item leaves stepping open: the next release restores
                            // isTouchEnable.
                            isTouchEnable_itemLocked = true;
                        }

                    }

                    Debug.Log("Swipe Left");
                }
            }

            // This check comes after the player block, which has already cleared selectionFlag, so
            // when both scene flags are true only the player carousel steps.
            if (gamePlayScript.instance.selectionSceneEnable == true)
            {
                if (selectionFlag == true)
                {
                    selectionFlag = false;
                    // Same bounds and flag guard as the player block, applied to
                    // gamePlayScript.index and backGrounds.
                    if (gamePlayScript.instance.index < gamePlayScript.instance.backGrounds.Count - 1&& isTouchEnable == true)
                    {
                        isTouchEnable = false;
                        iTween.MoveTo(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index], iTween.Hash("x", -1125f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));
                        gamePlayScript.instance.index++;

                        if (PlayerPrefs.GetInt(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].name) == 1)
                        {
                            gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                        }

                        iTween.MoveTo(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index], iTween.Hash("x", 0f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));

                        if (gamePlayScript.instance.index != gamePlayScript.instance.backGrounds.Count - 1)
                        {
                            gamePlayScript.instance.backGrounds[gamePlayScript.instance.index + 1].SetActive(true);
                        }

                        for (int i = gamePlayScript.instance.index + 2; i < gamePlayScript.instance.backGrounds.Count; i++)
                        {
                            gamePlayScript.instance.backGrounds[i].SetActive(false);
                        }
                        // EnvironrmntUnlockBtns is indexed by index and must line up with
                        // backGrounds.
                        if (PlayerPrefs.GetInt(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].name) == 1)
                        {
                            isTouchEnable_itemLocked = false;
                            StartCoroutine(applyingTheme());
                        }
                        else
                        {
                            foreach (var item in gamePlayScript.instance.EnvironrmntUnlockBtns)
                            {
                                item.SetActive(false);
                                item.GetComponent<Animator>().enabled = false;
                            }
                            gamePlayScript.instance.EnvironrmntUnlockBtns[gamePlayScript.instance.index].SetActive(true);
                            gamePlayScript.instance.EnvironrmntUnlockBtns[gamePlayScript.instance.index].GetComponent<Animator>().Rebind();
                            gamePlayScript.instance.EnvironrmntUnlockBtns[gamePlayScript.instance.index].GetComponent<Animator>().enabled = true;

                            isTouchEnable_itemLocked = true;
                        }
                    }

                    Debug.Log("Swipe Left");
                }
            }
        }
    }

    /// <summary>
    /// Moves back to the previous item; it mirrors OnSwipeLeft with a lower bound of 0 and the
    /// outgoing item sliding to +1125.
    /// </summary>
    void OnSwipeRight()
    {
        if (isTouchDisable)
        {
            if (gamePlayScript.instance.isPlayerSelectionScene)
            {
                if (selectionFlag == true)
                {
                    selectionFlag = false;
                    // Requiring a non-zero index keeps playerIndex - 1 from going negative.
                    if (gamePlayScript.instance.playerIndex != 0 && isTouchEnable == true)
                    {
                        isTouchEnable = false;
                        iTween.MoveTo(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex], iTween.Hash("x", 1125f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));
                        gamePlayScript.instance.playerIndex--;
                        if (PlayerPrefs.GetInt(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].name) == 1)
                        {
                            gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                        }
                        iTween.MoveTo(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex], iTween.Hash("x", 0f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));


                        // Going back, playerIndex + 1 is the item that just slid out. Example:
                        // stepping from 3 to 2 keeps 3 active and disables 4 and later items.
                        if (gamePlayScript.instance.playerIndex != 0)
                        {
                            gamePlayScript.instance.players[gamePlayScript.instance.playerIndex + 1].SetActive(true);
                        }

                        for (int i = gamePlayScript.instance.playerIndex + 2; i < gamePlayScript.instance.players.Count; i++)
                        {
                            gamePlayScript.instance.players[i].SetActive(false);
                        }
                        if (PlayerPrefs.GetInt(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].name) == 1)
                        {
                            isTouchEnable_itemLocked = false;
                            StartCoroutine(applyingCharacter());
                        }
                        else
                        {
                            foreach (var item in gamePlayScript.instance.playerUnlockBtns)
                            {
                                item.SetActive(false);
                                item.GetComponent<Animator>().enabled = false;
                            }
                            gamePlayScript.instance.playerUnlockBtns[gamePlayScript.instance.playerIndex].SetActive(true);
                            gamePlayScript.instance.playerUnlockBtns[gamePlayScript.instance.playerIndex].GetComponent<Animator>().Rebind();
                            gamePlayScript.instance.playerUnlockBtns[gamePlayScript.instance.playerIndex].GetComponent<Animator>().enabled = true;

                            isTouchEnable_itemLocked = true;
                        }
                    }
                    
                    }
                // This log is outside the selectionFlag check, so it prints whenever the player
                // scene flag is set, even if no step happened.
                Debug.Log("Swipe Right");
            }

            if (gamePlayScript.instance.selectionSceneEnable == true)
            {
                if (selectionFlag == true)
                {
                    selectionFlag = false;
                    // Same lower-bound guard applied to the background index.
                    if (gamePlayScript.instance.index != 0 && isTouchEnable == true)
                    {
                        isTouchEnable = false;
                        iTween.MoveTo(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index], iTween.Hash("x", 1125f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));
                        gamePlayScript.instance.index--;
                        if (PlayerPrefs.GetInt(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].name) == 1)
                        {
                            gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
                        }
                        iTween.MoveTo(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index], iTween.Hash("x", 0f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));


                        if (gamePlayScript.instance.index != 0)
                        {
                            gamePlayScript.instance.backGrounds[gamePlayScript.instance.index + 1].SetActive(true);
                        }

                        for (int i = gamePlayScript.instance.index + 2; i < gamePlayScript.instance.backGrounds.Count; i++)
                        {
                            gamePlayScript.instance.backGrounds[i].SetActive(false);
                        }
                        if (PlayerPrefs.GetInt(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].name) == 1)
                        {
                            isTouchEnable_itemLocked = false;
                            StartCoroutine(applyingTheme());
                        }
                        else
                        {

                            foreach (var item in gamePlayScript.instance.EnvironrmntUnlockBtns)
                            {
                                item.SetActive(false);
                                item.GetComponent<Animator>().enabled = false;
                            }
                            gamePlayScript.instance.EnvironrmntUnlockBtns[gamePlayScript.instance.index].SetActive(true);
                            gamePlayScript.instance.EnvironrmntUnlockBtns[gamePlayScript.instance.index].GetComponent<Animator>().Rebind();
                            gamePlayScript.instance.EnvironrmntUnlockBtns[gamePlayScript.instance.index].GetComponent<Animator>().enabled = true;

                            isTouchEnable_itemLocked = true;
                        }

                        
                    }
                    
                }
                Debug.Log("Swipe Right");
            }
        }
        }

    /// <summary>
    /// Applies the character at playerIndex after a short wait behind applyingPanel. playerIndex
    /// cannot change during the wait, because stepping stays blocked until the flags are restored
    /// at the end.
    /// </summary>
    public IEnumerator applyingCharacter()
    {
        // Unlock buttons are hidden because the item being applied is already unlocked.
        foreach (var item in gamePlayScript.instance.playerUnlockBtns)
        {
            item.SetActive(false);
            item.GetComponent<Animator>().enabled = false;
        }
        applyingPanel.SetActive(true);
        applyingPanel.GetComponent<Animator>().Rebind();
        applyingPanel.GetComponent<Animator>().enabled = true;
        // Looks up playerSelectionController's arrays by playerIndex, so they must line up with
        // gamePlayScript.players.
        gamePlayScript.instance.idleAnimation = playerSelectionController.instance.player_IdleAnimation[gamePlayScript.instance.playerIndex];
        gamePlayScript.instance.GameController = playerSelectionController.instance.players[gamePlayScript.instance.playerIndex];
        gamePlayScript.instance.GameController.GetComponent<Animator>().runtimeAnimatorController = playerSelectionController.instance.player_IdleAnimation[gamePlayScript.instance.playerIndex];
        // Random.Range with float arguments gives a wait of between 1.3 and 2 seconds.
        yield return new WaitForSeconds(Random.Range(1.3f, 2f));
        // Every character is disabled first, so exactly the chosen one is active afterwards.
        foreach (GameObject player in playerSelectionController.instance.players)
        {
            player.SetActive(false);
        }//for all objects disabled seclection

         playerSelectionController.instance.players[gamePlayScript.instance.playerIndex].SetActive(true);
        selectionparticles.Play();
        // Saves the chosen index under "playerIndex" for later reads.
        PlayerPrefs.SetInt("playerIndex", gamePlayScript.instance.playerIndex);
        applyingPanel.SetActive(false);
        applyingPanel.GetComponent<Animator>().enabled = false;
        // All three flags are restored directly, so stepping resumes without waiting for a
        // release.
        isTouchEnable = true;
        isTouchEnable_itemLocked = true;
        isTouchDisable = true;
    }

    /// <summary>
    /// Works like applyingCharacter but switches gamePlayScript.gameEnvironments and saves the
    /// background index.
    /// </summary>
    public IEnumerator applyingTheme()
    {
        foreach (var item in gamePlayScript.instance.EnvironrmntUnlockBtns)
        {
            item.SetActive(false);
            item.GetComponent<Animator>().enabled = false;
        }
        applyingPanel.SetActive(true);
        applyingPanel.GetComponent<Animator>().Rebind();
        applyingPanel.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(Random.Range(1.3f, 2f));
        // gameEnvironments is indexed by the same index as backGrounds, so the two lists must line
        // up.
        foreach (GameObject theme in gamePlayScript.instance.gameEnvironments)
        {
            theme.SetActive(false);
        }
        gamePlayScript.instance.gameEnvironments[gamePlayScript.instance.index].SetActive(true);
        selectionparticles.Play();
        // Saves the chosen background under "EnvironmentIndex".
        PlayerPrefs.SetInt("EnvironmentIndex", gamePlayScript.instance.index);
        applyingPanel.SetActive(false);
        applyingPanel.GetComponent<Animator>().enabled = false;
        // Restoring the flags here ends the input block that began when the step started this
        // coroutine.
        isTouchEnable_itemLocked = true;
        isTouchEnable = true;
        isTouchDisable = true;
    }   
}
