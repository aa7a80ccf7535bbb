/*
 * Handles every collision and trigger event between stones, their split halves, coins, bullets,
 * the walls, the floor and the object tagged player. Each call reads this object's own tag and the
 * tag of whatever it touches. It then switches isTrigger on the colliders involved, so pieces
 * either pass through one another or bounce off. Bullet hits lower the health number drawn on a
 * stone, and at zero health splitIntoTwoChilds does one of two things: it spawns two halves, or on
 * the last generation it breaks the stone and throws out coins. Shared state lives on the static
 * gamePlayScript.instance and gameController.instance objects. This includes splitFlag,
 * gameOverFlag, stonesCounter and the score labels, and two PlayerPrefs keys are also written.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The same component serves stone collider objects, split halves, coins and bullets. Every branch
/// is chosen by comparing transform.gameObject.tag, so each object's tag must name its role. The
/// parent and child layout that a branch reaches into, such as a parent body with a
/// CircleCollider2D or Text labels on fixed child indices, must exist on that object.
/// </summary>
public class colliderScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    //Stone to child collider disable code for entering points bounds
    private void OnCollisionExit2D(Collision2D col)
    {
        // Runs when a solid contact ends. When a stone collider object or a half leaves the bottom
        // boundary, three colliders become triggers: the stone body's collider, this object's own
        // collider and the bottom PolygonCollider2D. The pieces can then pass into each other. The
        // bottom collider is one shared object, so the switch affects every piece on it until a
        // later trigger entry in OnTriggerEnter2D makes it solid again.
        if(transform.gameObject.tag == "leftChild"
            && col.gameObject.tag == "bottomBoundary") 
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<PolygonCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "rightChild" 
            && col.gameObject.tag == "bottomBoundary")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<PolygonCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "stoneCollider" 
            && col.gameObject.tag == "bottomBoundary")
        {

            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<PolygonCollider2D>().isTrigger 
                = true;
        }

        // Leaving a side wall turns only this piece's own CircleCollider2D and that wall's
        // BoxCollider2D into triggers, and the stone body above is left as it is. The side-wall
        // entries in OnTriggerEnter2D set both back to solid, so each wall alternates between
        // solid and trigger as pieces come and go.
        if (transform.gameObject.tag == "leftChild" 
            && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "rightChild"
            && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "stoneCollider" 
            && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "leftChild" 
            && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag  == "rightChild" 
            && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "stoneCollider" 
            && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        // When two stone collider objects, or two halves in any left/right pairing, separate, both
        // stone bodies become triggers. The bodies are the parents of the two colliding objects,
        // so both objects need a parent that carries a CircleCollider2D. The stones can then
        // overlap instead of knocking each other aside.
        if (transform.gameObject.tag == "stoneCollider" && col.gameObject.tag == "stoneCollider")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "leftChild" && col.gameObject.tag == "rightChild")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "rightChild" && col.gameObject.tag == "leftChild")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "leftChild" && col.gameObject.tag == "leftChild")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "rightChild" && col.gameObject.tag == "rightChild")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "stoneCollider" && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "leftChild" && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "rightChild" && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "stoneCollider" && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if(transform.gameObject.tag == "leftChild" && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }

        if(transform.gameObject.tag == "rightChild" && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = true;
        }
    }

    //Score coins rewards collect definition
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Coin pickup. Only contact with the object tagged player collects a coin. The coin's tag,
        // coin_1 to coin_5, picks which of five reward-text prefabs is cloned.
        if(transform.gameObject.tag == "coin_1" 
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"   
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            if (col.gameObject.tag == "player")
            {

                // Hiding the coin's parent hides the whole coin, so it is not collected twice.
                // Deactivating does not stop the rest of this method, so this object's position is
                // still read below to place the reward text.
                transform.gameObject.transform.parent.gameObject.SetActive(false);

                // coinText is always assigned by one of the five checks that follow, because the
                // outer condition already limits the tag to those five values.
                GameObject coinText = null;
                if (transform.gameObject.tag == "coin_1")
                {
                    coinText = Instantiate(gamePlayScript.instance.coinTextReward_1);
                }
                if (transform.gameObject.tag == "coin_2")
                {
                    coinText = Instantiate(gamePlayScript.instance.coinTextReward_2);
                }
                if (transform.gameObject.tag == "coin_3")
                {
                    coinText = Instantiate(gamePlayScript.instance.coinTextReward_3);
                }
                if (transform.gameObject.tag == "coin_4")
                {
                    coinText = Instantiate(gamePlayScript.instance.coinTextReward_4);
                }
                if (transform.gameObject.tag == "coin_5")
                {
                    coinText = Instantiate(gamePlayScript.instance.coinTextReward_5);
                }
                // The clone is put under coinTextRewardObject, moved to the coin's position and
                // shrunk to 0.3 scale. Its Text is then read to find the reward amount.
                coinText.transform.parent = gameController.instance.coinTextRewardObject.transform;
                coinText.transform.position = transform.position;
                coinText.transform.localScale = new Vector2(0.3f, 0.3f);

                // The running score is kept only in the on-screen pointsText label. It is passed
                // through AbbreviateNumber_string and then parsed with int.Parse, so the label
                // must always parse after that call or this line throws.
                int checkPointsText = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(gamePlayScript.instance.pointsText.text));
                // The reward amount comes from the cloned text. It is split on '$' and the piece
                // after the first '$' is parsed, so that text must hold a '$' followed by digits
                // only, up to the end or to the next '$'.
                string[] scoreIncrement = coinText.GetComponent<Text>().text.Split('$');

                // Scores above 999 get 10 extra on top of the reward. With a score of 1200 and a
                // reward of 5 the label becomes 1215. With a score of 500 and a reward of 5 it
                // becomes 505.
                if (checkPointsText > 999)
                {
                    checkPointsText = checkPointsText + int.Parse(scoreIncrement[1]) + 10;
                }
                else
                {
                    checkPointsText = checkPointsText + int.Parse(scoreIncrement[1]);
                }
                // The new score is written back through AbbreviateNumber_float, and this is the
                // text the next pickup parses.
                gamePlayScript.instance.pointsText.text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(checkPointsText);
                // The stored myCurrentScore grows by the raw reward only, without the 10 extra.
                // Above 999, the stored total and the label therefore grow by different amounts on
                // each pickup.
                PlayerPrefs.SetInt("myCurrentScore", PlayerPrefs.GetInt("myCurrentScore") + int.Parse(scoreIncrement[1]));

                // The reward text rises to the coin's world y plus 10, applied as a local y
                // target, over one second at linear speed.
                iTween.MoveTo(coinText, iTween.Hash("y", transform.position.y + 10, "time", 1f, "easeType", iTween.EaseType.linear, "islocal", true));
            }

        }

        // A stone collider object touching the object tagged player starts the game-over steps.
        if (transform.gameObject.tag == "stoneCollider")
        {
            if (col.gameObject.tag == "player")
            {
                // The stone's first child Animator is turned on. The player's PolygonCollider2D is
                // disabled so it fires no further triggers, and both character animations stop.
                // The gameControllerPrefab object is hidden and the device vibrates once.
                transform.gameObject.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                col.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
                col.gameObject.GetComponent<PolygonCollider2D>().isTrigger = false;
                gameController.instance.shootingAnimation.enabled = false;
                gameController.instance.walkingAnimation.enabled = false;
                gamePlayScript.instance.gameControllerPrefab.SetActive(false);
                Handheld.Vibrate();

                // The character's face bone turns to local z -27 over 0.2 seconds.
                iTween.RotateTo(gameController.instance.characterfaceBone, iTween.Hash("z", -27, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal", true));

                // gameOverFlag is checked by the bottom-boundary branches below, which then set
                // stonesStopFlag when the next piece lands. instantiateFlag is cleared at the same
                // moment.
                gamePlayScript.instance.gameOverFlag = true;
                gamePlayScript.instance.instantiateFlag = false;
            }
        }

        // Left and right halves touching the player run exactly the same game-over steps as a
        // whole stone.
        if (transform.gameObject.tag == "leftChild" || transform.gameObject.tag  == "rightChild")
        {
            if (col.gameObject.tag  == "player")
            {
                transform.gameObject.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                col.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
                col.gameObject.GetComponent<PolygonCollider2D>().isTrigger = false;
                gameController.instance.shootingAnimation.enabled = false;
                gameController.instance.walkingAnimation.enabled = false;
                gamePlayScript.instance.gameControllerPrefab.SetActive(false);
                Handheld.Vibrate();

                iTween.RotateTo(gameController.instance.characterfaceBone, iTween.Hash("z", -27, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal", true));

                gamePlayScript.instance.gameOverFlag = true;
                gamePlayScript.instance.instantiateFlag = false;
            }
        }


        //Bullet collision with stonesIntoTwo Definition

        if(transform.gameObject.tag  == "bullet" && col.gameObject.tag == "stoneCollider")
        {
            // Each bullet hit adds one to the counter shown in bulletHittingText and saves it
            // under the bulletHittingText key. The label must hold a plain integer, because
            // int.Parse reads it with no conversion.
            int checkfireCounter = int.Parse(gamePlayScript.instance.bulletHittingText.text);
            checkfireCounter = checkfireCounter + 1;
            gamePlayScript.instance.bulletHittingText.text = checkfireCounter.ToString();
            PlayerPrefs.SetInt("bulletHittingText", checkfireCounter);
            // Rebind followed by enabling restarts the label's Animator, so its animation plays on
            // every hit rather than only the first.
            gamePlayScript.instance.bulletHittingText.gameObject.GetComponent<Animator>().Rebind();
            gamePlayScript.instance.bulletHittingText.gameObject.GetComponent<Animator>().enabled = true;

            // Hiding the bullet's Image and disabling its BoxCollider2D takes it out of play
            // without destroying it, so the same bullet cannot register a second hit.
            transform.gameObject.GetComponent<Image>().enabled = false;
            transform.gameObject.GetComponent<BoxCollider2D>().enabled = false;

            //POWER OF FIRE DECREMENT OF STONE BODY
            int stoneHealth = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(col.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text));
            // Health is read from the stone's first child Text. Above 999 a hit removes
            // fireHittingPower plus 10, otherwise fireHittingPower alone. With a power of 20, a
            // health of 1500 becomes 1470 and a health of 50 becomes 30. Health can fall below
            // zero, and the label is rewritten through AbbreviateNumber_float either way.
            if (stoneHealth > 999)
            {
                stoneHealth = stoneHealth - (gamePlayScript.instance.fireHittingPower + 10);
            }
            else
            {
                stoneHealth = stoneHealth - gamePlayScript.instance.fireHittingPower;
            }
            col.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(stoneHealth);


            //Particles for stone on fire 
            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[0])
            {
                // The stone body's tag is compared with stoneTags in order, and a match picks one
                // of seven ParticleSystems that are reused rather than cloned. The chosen one is
                // moved 100 units below the hit collider and played. stoneTags and stoneParticles
                // each need at least seven entries, and a body whose tag matches none of them
                // plays nothing.
                gamePlayScript.instance.stoneParticles[0].transform.position = new Vector2 (col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[0].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[1])
            {
                gamePlayScript.instance.stoneParticles[1].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[1].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[2])
            {
                gamePlayScript.instance.stoneParticles[2].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[2].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[3])
            {
                gamePlayScript.instance.stoneParticles[3].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[3].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[4])
            {
                gamePlayScript.instance.stoneParticles[4].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[4].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[5])
            {
                gamePlayScript.instance.stoneParticles[5].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[5].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[6])
            {
                gamePlayScript.instance.stoneParticles[6].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[6].Play();
            }



            // A split starts only when health is at or below zero and splitFlag is set. The flag
            // is cleared first, and splitIntoTwoChilds sets it true again at the end of both of
            // its branches.
            if (stoneHealth <=0 && gamePlayScript.instance.splitFlag)
            {
                gamePlayScript.instance.splitFlag = false;
                Debug.Log("Inside Parent Split Function");
                // Retagging the spent collider object as Untagged means no bullet, boundary or
                // player branch here matches it again.
                col.gameObject.tag = "Untagged";
                splitIntoTwoChilds(col.gameObject, transform.gameObject);
            }
        }

        if (transform.gameObject.tag == "bullet" 
            && col.gameObject.tag == "leftChild")
        {
            // A left half follows the whole stone's bullet rules, with two differences. Its health
            // is updated before the hit counter, and it keeps its leftChild tag when it splits.
            transform.gameObject.GetComponent<Image>().enabled = false;
            transform.gameObject.GetComponent<BoxCollider2D>().enabled = false;

            //POWER OF FIRE DECREMENT OF STONE BODY
            int stoneHealth = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(col.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text));
            if (stoneHealth > 999)
            {
                stoneHealth = stoneHealth - (gamePlayScript.instance.fireHittingPower + 10);
            }
            else
            {
                stoneHealth = stoneHealth - gamePlayScript.instance.fireHittingPower;
            }

            // The health label is rewritten before the split check, so a half at zero or below
            // shows that value until its body is hidden by splitIntoTwoChilds.
            col.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(stoneHealth);
            int checkfireCounter = int.Parse(gamePlayScript.instance.bulletHittingText.text);
            checkfireCounter = checkfireCounter + 1;
            gamePlayScript.instance.bulletHittingText.text = checkfireCounter.ToString();
            PlayerPrefs.SetInt("bulletHittingText", checkfireCounter);
            gamePlayScript.instance.bulletHittingText.gameObject.GetComponent<Animator>().Rebind();
            gamePlayScript.instance.bulletHittingText.gameObject.GetComponent<Animator>().enabled = true;

            //Particles for stone on fire 
            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[0])
            {
                gamePlayScript.instance.stoneParticles[0].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[0].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[1])
            {
                gamePlayScript.instance.stoneParticles[1].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[1].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[2])
            {
                gamePlayScript.instance.stoneParticles[2].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[2].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[3])
            {
                gamePlayScript.instance.stoneParticles[3].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[3].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[4])
            {
                gamePlayScript.instance.stoneParticles[4].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[4].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[5])
            {
                gamePlayScript.instance.stoneParticles[5].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[5].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[6])
            {
                gamePlayScript.instance.stoneParticles[6].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[6].Play();
            }

            // This uses the same split gate as a whole stone: health at or below zero and
            // splitFlag set, with the flag cleared before the call.
            if (stoneHealth <= 0 && gamePlayScript.instance.splitFlag)
            {
                gamePlayScript.instance.splitFlag = false;
                Debug.Log("Inside LeftChild Split Function");
                splitIntoTwoChilds(col.gameObject, transform.gameObject);
            }

        }

        if(transform.gameObject.tag == "bullet" && col.gameObject.tag == "rightChild")
        {
            // A right half repeats the left half's steps exactly, including particle selection by
            // the parent body's tag.
            transform.gameObject.GetComponent<Image>().enabled = false;
            transform.gameObject.GetComponent<BoxCollider2D>().enabled = false;

            //POWER OF FIRE DECREMENT OF STONE BODY
            int stoneHealth = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(col.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text));
            if (stoneHealth > 999)
            {
                stoneHealth = stoneHealth - (gamePlayScript.instance.fireHittingPower + 10);
            }
            else
            {
                stoneHealth = stoneHealth - gamePlayScript.instance.fireHittingPower;
            }
            col.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(stoneHealth);
            int checkfireCounter = int.Parse(gamePlayScript.instance.bulletHittingText.text);
            checkfireCounter = checkfireCounter + 1;
            gamePlayScript.instance.bulletHittingText.text = checkfireCounter.ToString();
            PlayerPrefs.SetInt("bulletHittingText", checkfireCounter);
            gamePlayScript.instance.bulletHittingText.gameObject.GetComponent<Animator>().Rebind();
            gamePlayScript.instance.bulletHittingText.gameObject.GetComponent<Animator>().enabled = true;

            //Particles for stone on fire 
            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[0])
            {
                gamePlayScript.instance.stoneParticles[0].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[0].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[1])
            {
                gamePlayScript.instance.stoneParticles[1].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[1].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[2])
            {
                gamePlayScript.instance.stoneParticles[2].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[2].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[3])
            {
                gamePlayScript.instance.stoneParticles[3].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[3].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[4])
            {
                gamePlayScript.instance.stoneParticles[4].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[4].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[5])
            {
                gamePlayScript.instance.stoneParticles[5].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[5].Play();
            }

            if (col.transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[6])
            {
                gamePlayScript.instance.stoneParticles[6].transform.position = new Vector2(col.transform.position.x, col.transform.position.y - 100);
                gamePlayScript.instance.stoneParticles[6].Play();
            }

            // Once splitFlag is cleared, any other piece reaching zero health before
            // splitIntoTwoChilds returns will not split.
            if (stoneHealth <= 0 && gamePlayScript.instance.splitFlag)
            {
                gamePlayScript.instance.splitFlag = false;
                Debug.Log("Inside RightChild Split Function");
                splitIntoTwoChilds(col.gameObject, transform.gameObject);
            }
        }

        // Overlapping stones or halves make both stone bodies triggers. This matches the
        // contact-exit rule, so stones keep passing through each other while they overlap.
        if (transform.gameObject.tag == "stoneCollider" && col.gameObject.tag == "stoneCollider")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "leftChild" && col.gameObject.tag == "rightChild")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
            
            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "rightChild" && col.gameObject.tag == "leftChild")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "leftChild" && col.gameObject.tag == "leftChild")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        if (transform.gameObject.tag == "rightChild" && col.gameObject.tag == "rightChild")
        {
            transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;

            col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = true;
        }

        // Entering a side wall as a trigger turns this piece's collider and the wall's
        // BoxCollider2D solid again. This undoes what OnCollisionExit2D set when the piece left
        // the wall, so the next contact with that wall is a real bounce.
        if (transform.gameObject.tag == "stoneCollider" && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = false;
        }

        if (transform.gameObject.tag == "leftChild" && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = false;
        }

        if (transform.gameObject.tag == "rightChild" && col.gameObject.tag == "leftBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = false;
        }

        if (transform.gameObject.tag == "stoneCollider" && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = false;
        }

        if (transform.gameObject.tag == "leftChild" && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = false;
        }

        if (transform.gameObject.tag == "rightChild" && col.gameObject.tag == "rightBoundary")
        {
            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                = false;
        }



        //Points Stone to Bottom Boundary reposition and animation
        if (transform.gameObject.tag == "stoneCollider" 
            && col.gameObject.tag == "bottomBoundary")
        {
            // particle1 stays null if the body's tag matches none of the seven stoneTags, and it
            // is still passed to shakeRotation.
            ParticleSystem particle1 = null;

            // After game over, any stone or half that reaches the floor sets stonesStopFlag on
            // gamePlayScript.
            if(gamePlayScript.instance.gameOverFlag == true)
            {
                gamePlayScript.instance.stonesStopFlag = true;
            }

            // For a whole stone, the body's collider and the shared bottom polygon become solid,
            // so the stone rests on or bounces off the floor. The halves below make their own
            // collider solid instead.
            transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<PolygonCollider2D>().isTrigger 
                = false;

            // The body's tag picks a ground-hit particle prefab, one colour per stoneTags entry.
            // The clone is put under the scene object named Particles, which is looked up by name
            // on every landing and must exist, and is placed 100 units below this object.
            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[0])
            {
                particle1 = Instantiate(gamePlayScript.instance.blueHittingGroundParticles);
                particle1.transform.parent = GameObject.Find("Particles").transform;
                particle1.transform.position = new Vector2(transform.position.x,transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[1])
            {
                particle1 = Instantiate(gamePlayScript.instance.orangeHittingGroundParticles);
                particle1.transform.parent = GameObject.Find("Particles").transform;
                particle1.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[2])
            {
                particle1 = Instantiate(gamePlayScript.instance.greenHittingGroundParticles);
                particle1.transform.parent = GameObject.Find("Particles").transform;
                particle1.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[3])
            {
                particle1 = Instantiate(gamePlayScript.instance.greyHittingGroundParticles);
                particle1.transform.parent = GameObject.Find("Particles").transform;
                particle1.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[4])
            {
                particle1 = Instantiate(gamePlayScript.instance.pinkHittingGroundParticles);
                particle1.transform.parent = GameObject.Find("Particles").transform;
                particle1.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[5])
            {
                particle1 = Instantiate(gamePlayScript.instance.redHittingGroundParticles);
                particle1.transform.parent = GameObject.Find("Particles").transform;
                particle1.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[6])
            {
                particle1 = Instantiate(gamePlayScript.instance.yellowHittingGroundParticles);
                particle1.transform.parent = GameObject.Find("Particles").transform;
                particle1.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            // shakeRotation runs as a coroutine owned by this component, so it stops if this
            // object is deactivated or destroyed.
            StartCoroutine(gamePlayScript.instance.shakeRotation(particle1));
        }

        if (transform.gameObject.tag == "leftChild" 
            && col.gameObject.tag == "bottomBoundary")
        {
            // Left halves land the same way. Their own collider is made solid, while the parent
            // body still supplies the tag that chooses the particle colour.
            ParticleSystem particle2 = null;

            if (gamePlayScript.instance.gameOverFlag == true)
            {
                gamePlayScript.instance.stonesStopFlag = true;
            }

            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<PolygonCollider2D>().isTrigger 
                = false;

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[0])
            {
                particle2 = Instantiate(gamePlayScript.instance.blueHittingGroundParticles);
                particle2.transform.parent = GameObject.Find("Particles").transform;
                particle2.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[1])
            {
                particle2 = Instantiate(gamePlayScript.instance.orangeHittingGroundParticles);
                particle2.transform.parent = GameObject.Find("Particles").transform;
                particle2.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[2])
            {
                particle2 = Instantiate(gamePlayScript.instance.greenHittingGroundParticles);
                particle2.transform.parent = GameObject.Find("Particles").transform;
                particle2.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[3])
            {
                particle2 = Instantiate(gamePlayScript.instance.greyHittingGroundParticles);
                particle2.transform.parent = GameObject.Find("Particles").transform;
                particle2.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[4])
            {
                particle2 = Instantiate(gamePlayScript.instance.pinkHittingGroundParticles);
                particle2.transform.parent = GameObject.Find("Particles").transform;
                particle2.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[5])
            {
                particle2 = Instantiate(gamePlayScript.instance.redHittingGroundParticles);
                particle2.transform.parent = GameObject.Find("Particles").transform;
                particle2.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[6])
            {
                particle2 = Instantiate(gamePlayScript.instance.yellowHittingGroundParticles);
                particle2.transform.parent = GameObject.Find("Particles").transform;
                particle2.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            StartCoroutine(gamePlayScript.instance.shakeRotation(particle2));
        }

        if (transform.gameObject.tag == "rightChild" 
            && col.gameObject.tag == "bottomBoundary")
        {
            // Right halves land exactly like left halves.
            ParticleSystem particle3 = null;

            if (gamePlayScript.instance.gameOverFlag == true)
            {
                gamePlayScript.instance.stonesStopFlag = true;
            }

            transform.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                = false;

            col.gameObject.GetComponent<PolygonCollider2D>().isTrigger 
                = false;

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[0])
            {
                particle3 = Instantiate(gamePlayScript.instance.blueHittingGroundParticles);
                particle3.transform.parent = GameObject.Find("Particles").transform;
                particle3.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[1])
            {
                particle3 = Instantiate(gamePlayScript.instance.orangeHittingGroundParticles);
                particle3.transform.parent = GameObject.Find("Particles").transform;
                particle3.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[2])
            {
                particle3 = Instantiate(gamePlayScript.instance.greenHittingGroundParticles);
                particle3.transform.parent = GameObject.Find("Particles").transform;
                particle3.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[3])
            {
                particle3 = Instantiate(gamePlayScript.instance.greyHittingGroundParticles);
                particle3.transform.parent = GameObject.Find("Particles").transform;
                particle3.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[4])
            {
                particle3 = Instantiate(gamePlayScript.instance.pinkHittingGroundParticles);
                particle3.transform.parent = GameObject.Find("Particles").transform;
                particle3.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[5])
            {
                particle3 = Instantiate(gamePlayScript.instance.redHittingGroundParticles);
                particle3.transform.parent = GameObject.Find("Particles").transform;
                particle3.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            if (transform.parent.gameObject.tag == gamePlayScript.instance.stoneTags[6])
            {
                particle3 = Instantiate(gamePlayScript.instance.yellowHittingGroundParticles);
                particle3.transform.parent = GameObject.Find("Particles").transform;
                particle3.transform.position = new Vector2(transform.position.x, transform.position.y - 100);
            }

            StartCoroutine(gamePlayScript.instance.shakeRotation(particle3));
        }

        //Coin to Others colliders definition
        if(transform.gameObject.tag == "coin_1" 
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"   
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            // A coin meeting coinBoundry makes its body collider and that boundary's BoxCollider2D
            // solid. It also enables the CircleCollider2D on the coin body's second child, so that
            // child must exist and carry one.
            if (col.gameObject.tag == "coinBoundry")
            {
                transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = false;

                col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                    = false;

                transform.gameObject.transform.parent.GetChild(1).gameObject.GetComponent<CircleCollider2D>().enabled = true;
            }
        }

        if (transform.gameObject.tag == "coin_1"
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            // Coins pass through stone collider objects and halves. Here the stone side's own
            // collider becomes a trigger, not its parent body's.
            if (col.gameObject.tag == "stoneCollider")
            {
                transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;

                col.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;

            }
        }

        if (transform.gameObject.tag == "coin_1"
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            if (col.gameObject.tag == "leftChild")
            {
                transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;

                col.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;

            }
        }

        if (transform.gameObject.tag == "coin_1"
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            if (col.gameObject.tag == "rightChild")
            {
                transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;

                col.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;

            }
        }

        if (transform.gameObject.tag == "coin_1"
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            // Side walls turn solid for coins as well, so coins bounce off them. The debug line
            // only logs the contact.
            if (col.gameObject.tag == "rightBoundary")
            {
                Debug.Log("Right Boundary Collider");

                transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = false;

                col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                    = false;
            }
        }

        if (transform.gameObject.tag == "coin_1" 
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"   
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            if (col.gameObject.tag == "leftBoundary")
            {
                Debug.Log("Left Boundary Collider");

                transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = false;

                col.gameObject.GetComponent<BoxCollider2D>().isTrigger 
                    = false;
            }
        }

        if (transform.gameObject.tag == "coin_1"
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            // At the bottom, the coin body and the shared floor polygon become triggers, so the
            // coin drops through. This also affects any stone on the floor at that moment.
            if (col.gameObject.tag == "bottomBoundary")
            {
                transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;

                col.gameObject.GetComponent<PolygonCollider2D>().isTrigger 
                    = true;

            }
        }

        if (transform.gameObject.tag == "coin_1"
            || transform.gameObject.tag == "coin_2"
            || transform.gameObject.tag == "coin_3"
            || transform.gameObject.tag == "coin_4"
            || transform.gameObject.tag == "coin_5")
        {
            // Two coins meeting make both coin bodies triggers, so coins overlap instead of
            // colliding.
            if (col.gameObject.tag == "coin_1"
                || col.gameObject.tag == "coin_2"
                || col.gameObject.tag == "coin_3"
                || col.gameObject.tag == "coin_4"
                || col.gameObject.tag == "coin_5")
            {
                transform.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;

                col.gameObject.transform.parent.gameObject.GetComponent<CircleCollider2D>().isTrigger 
                    = true;
            }
        }

    }


    //Split function for parent stone ( main )
    private void splitIntoTwoChilds(GameObject parentObj,GameObject bullet)
    {
        //Disable the balls colider 
        parentObj.GetComponent<CircleCollider2D>().enabled = false;
        // parentObj is a stone's collider object, and its parent is the stone body. Disabling both
        // colliders removes the broken stone from further collisions before the replacements
        // appear.
        parentObj.transform.parent.gameObject.GetComponent<CircleCollider2D>().enabled = false;

        //Instantiate the stone2 objects
        GameObject child1 = Instantiate(gameController.instance.stoneObj);
        // Both halves are clones of gameController.stoneObj. Each clone's first child must carry
        // three Text labels in the same layout as parentObj: child 0 health, child 1 the value
        // tested against 1 below, and child 2 the value later sent to increaseLevelBar.
        GameObject child2 = Instantiate(gameController.instance.stoneObj);

        //Set the parents
        child1.transform.parent = gameController.instance.canvasPanelObj.transform;
        child2.transform.parent = gameController.instance.canvasPanelObj.transform;

        //Set the position as we want
        child1.transform.position = parentObj.transform.parent.gameObject.transform.position;
        // Both halves start at the broken body's world position, which is set after the new
        // parent, so the canvas panel does not shift them.
        child2.transform.position = parentObj.transform.parent.gameObject.transform.position;

        //Asssingint he sizes
        child1.GetComponent<RectTransform>().sizeDelta = new Vector2(140f,140f);
        child2.GetComponent<RectTransform>().sizeDelta = new Vector2(140f,140f);

        child1.transform.localScale = new Vector2(2f,2f);
        // Size is fixed at 140 by 140 with a local scale of 2 for every generation, so halves are
        // no smaller than the stones they replace.
        child2.transform.localScale = new Vector2(2f,2f);


        // The parent's child-1 value, parsed after AbbreviateNumber_string, decides the outcome.
        // Above 1 the stone splits into two halves. At 1 or less it breaks for good and drops
        // coins.
        if (int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(parentObj.transform.GetChild(1).gameObject.GetComponent<Text>().text)) > 1)
        {
            // Two halves replace one stone, so the live stone count rises by one net.
            gamePlayScript.instance.stonesCounter++;
            //stone hit count check if > 1 then do split ball into divided the countr
            child1.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = parentObj.transform.GetChild(1).gameObject.GetComponent<Text>().text;
            // Each half's health text is a verbatim copy of the parent's child-1 text, with no
            // parsing involved.
            child2.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = parentObj.transform.GetChild(1).gameObject.GetComponent<Text>().text;

            // Each half's child-1 value is the parent's child-1 value divided by
            // stoneNextSplittingFactor. With 40 and a factor of 2, both halves get health 40,
            // child-1 value 20 and child-2 value 40. When they break, they split into halves with
            // 20, 10 and 20, and so on until child 1 reaches 1 or less.
            child1.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = System.Convert.ToInt32(int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(parentObj.transform.GetChild(1).gameObject.GetComponent<Text>().text)) / gamePlayScript.instance.stoneNextSplittingFactor).ToString();
            child2.gameObject.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = System.Convert.ToInt32(int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(parentObj.transform.GetChild(1).gameObject.GetComponent<Text>().text)) / gamePlayScript.instance.stoneNextSplittingFactor).ToString();

            // Child 2 holds the parent's child-1 text. When a half of this generation finally
            // breaks, this is the value passed to increaseLevelBar.
            child1.gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<Text>().text = parentObj.transform.GetChild(1).gameObject.GetComponent<Text>().text;
            child2.gameObject.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject.GetComponent<Text>().text = parentObj.transform.GetChild(1).gameObject.GetComponent<Text>().text;

            // The old body is only deactivated, not destroyed.
            parentObj.transform.parent.gameObject.SetActive(false);

            //Assigning the gravity
            child1.GetComponent<Rigidbody2D>().gravityScale = gamePlayScript.instance.gravityScale;
            // Both halves fall with gamePlayScript.gravityScale, whatever value the stone's prefab
            // carries.
            child2.GetComponent<Rigidbody2D>().gravityScale = gamePlayScript.instance.gravityScale;

            //Choosing the random number of color
            int i = UnityEngine.Random.Range(0, gamePlayScript.instance.stoneColors.Count);
            
            //Assigning the color
            child1.GetComponent<Image>().sprite = gamePlayScript.instance.stoneColors[i];
            // A single random index, from 0 to stoneColors.Count minus 1, sets both halves' sprite
            // and their body tag. stoneTags must therefore have at least as many entries as
            // stoneColors, and the colour and tag lists must be in matching order.
            child2.GetComponent<Image>().sprite = gamePlayScript.instance.stoneColors[i];

            //Assigning tags to both parents because bullet acting as a bullet
            child1.tag = gamePlayScript.instance.stoneTags[i];
            child2.tag = gamePlayScript.instance.stoneTags[i];

            //Assigning tags to left and right child since we need to check bullet collider
            child1.transform.GetChild(0).gameObject.tag = "leftChild";
            // These tags on the halves' collider objects are what the bullet, boundary, coin and
            // player branches match on.
            child2.transform.GetChild(0).gameObject.tag = "rightChild";

            //Making them active
            child1.SetActive(true);
            // The halves are activated only after their tags, colour and gravity are in place.
            child2.SetActive(true);

            //Add forces
            child1.GetComponent<Rigidbody2D>().AddForce(Vector2.up * gameController.instance.splitingForce, ForceMode2D.Impulse);
            // Each half gets an upward impulse and then a sideways one, both of splitingForce. The
            // two halves fly apart diagonally, one to the left and one to the right.
            child2.GetComponent<Rigidbody2D>().AddForce(Vector2.up * gameController.instance.splitingForce, ForceMode2D.Impulse);

            child1.GetComponent<Rigidbody2D>().AddForce(Vector2.left * gameController.instance.splitingForce, ForceMode2D.Impulse);
            child2.GetComponent<Rigidbody2D>().AddForce(Vector2.right * gameController.instance.splitingForce, ForceMode2D.Impulse);

            // splitFlag goes back on, so the next piece to reach zero health can split.
            gamePlayScript.instance.splitFlag = true;
        }
        else
        {

            // With no further split, the stone leaves the live count.
            gamePlayScript.instance.stonesCounter--;


            // The parent's child-2 value, parsed after AbbreviateNumber_string, is passed with the
            // bullet to the increaseLevelBar coroutine, which is started on this component.
            int value = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(parentObj.transform.GetChild(2).gameObject.GetComponent<Text>().text));
            Debug.Log("VALUE: " + value);
            StartCoroutine(gamePlayScript.instance.increaseLevelBar(value,bullet));

            gamePlayScript.instance.splitFlag = true;

            // Break particles are cloned fresh on every break, placed at the body's position and
            // played without a parent.
            ParticleSystem particle1 = Instantiate(gamePlayScript.instance.stoneBreakParticles);
            particle1.transform.position = parentObj.transform.parent.gameObject.transform.position;

            particle1.Play();

            //Instantiate Coins Objects
            parentObj.transform.parent.gameObject.SetActive(false);

            // Unity's integer Random.Range excludes its upper bound: Range(1, 2) always gives 1,
            // Range(1, 3) gives 1 or 2, and Range(1, 4) gives 1 to 3. randomCoins stays 0 when
            // coinsPower is outside 1 to 21, and then no coin is made.
            int randomCoins = 0;
            GameObject coinObject1 = null;
            GameObject coinObject2 = null;
            GameObject coinObject3 = null;
            // coinsPower sets both the coin count and the prefab range. Within each group of three
            // powers, the first always drops one coin, the second one or two, and the third one to
            // three. Powers 1 to 3 use only coinsObject[0]. Powers 4 to 6 use indices 0 to 1, 7 to
            // 9 use 0 to 2, 10 to 12 use 0 to 3, and 13 to 15 use 0 to 4.
            if(gamePlayScript.instance.coinsPower == 1)
            {
                randomCoins = UnityEngine.Random.Range(1,2);
                coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[0]);
            }

            if(gamePlayScript.instance.coinsPower == 2)
            {
                randomCoins = UnityEngine.Random.Range(1, 3);


                if(randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                }

                if(randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 3)
            {
                randomCoins = UnityEngine.Random.Range(1, 4);

                if(randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                }

                if (randomCoins == 3)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                    coinObject3 = Instantiate(gamePlayScript.instance.coinsObject[0]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 4)
            {
                randomCoins = UnityEngine.Random.Range(1, 2);
                // From power 4 upward, each coin draws its own prefab index, so coins from one
                // break can be of different kinds.
                coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0,2)]);
            }

            if(gamePlayScript.instance.coinsPower == 5)
            {
                randomCoins = UnityEngine.Random.Range(1, 3);

                if(randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0,2)]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 2)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 2)]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 6)
            {
                randomCoins = UnityEngine.Random.Range(1, 4);

                if (randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 2)]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 2)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 2)]);
                }

                if (randomCoins == 3)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 2)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 2)]);
                    coinObject3 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 2)]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 7)
            {
                randomCoins = UnityEngine.Random.Range(1, 2);
                coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
            }

            if (gamePlayScript.instance.coinsPower == 8)
            {
                randomCoins = UnityEngine.Random.Range(1, 3);

                if (randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 9)
            {
                randomCoins = UnityEngine.Random.Range(1, 4);

                if (randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                }

                if (randomCoins == 3)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                    coinObject3 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 3)]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 10)
            {
                randomCoins = UnityEngine.Random.Range(1, 2);
                coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
            }

            if (gamePlayScript.instance.coinsPower == 11)
            {
                randomCoins = UnityEngine.Random.Range(1, 3);

                if (randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 12)
            {
                randomCoins = UnityEngine.Random.Range(1, 4);

                if (randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                }

                if (randomCoins == 3)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                    coinObject3 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 4)]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 13)
            {
                randomCoins = UnityEngine.Random.Range(1, 2);
                coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
            }

            if (gamePlayScript.instance.coinsPower == 14)
            {
                randomCoins = UnityEngine.Random.Range(1, 3);

                if (randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                }
            }

            if(gamePlayScript.instance.coinsPower == 15)
            {
                randomCoins = UnityEngine.Random.Range(1, 4);

                if (randomCoins == 1)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                }

                if (randomCoins == 2)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                }

                if (randomCoins == 3)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                    coinObject3 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                }
            }

            // Powers 16 to 21 always drop three coins from indices 0 to 4. Unity's integer
            // Range(3, 3) returns 3, because equal bounds give the minimum. coinsObject needs at
            // least five entries for powers 13 and above.
            if(gamePlayScript.instance.coinsPower == 16 || gamePlayScript.instance.coinsPower == 17 ||
                gamePlayScript.instance.coinsPower == 18 || gamePlayScript.instance.coinsPower == 19 ||
                gamePlayScript.instance.coinsPower == 20 || gamePlayScript.instance.coinsPower == 21)
            {
                randomCoins = UnityEngine.Random.Range(3, 3);

                if (randomCoins == 3)
                {
                    coinObject1 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                    coinObject2 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                    coinObject3 = Instantiate(gamePlayScript.instance.coinsObject[UnityEngine.Random.Range(0, 5)]);
                }
            }

            // randomCoins always equals the number of coins created above, so the coin variables
            // used in each block below have been assigned. A single coin goes under coinsClones at
            // the body's position, at scale 1, and is pushed straight up.
            if (randomCoins == 1)
            {
                coinObject1.transform.parent = gameController.instance.coinsClones.transform;
                coinObject1.transform.position = parentObj.transform.parent.gameObject.transform.position;
                coinObject1.transform.localScale = new Vector2(1f, 1f);
                coinObject1.SetActive(true);
                coinObject1.GetComponent<Rigidbody2D>().AddForce(Vector2.up * gameController.instance.splitingForce, ForceMode2D.Impulse);
            }

            // Two coins are pushed left and right with impulses of splitingForce.
            if (randomCoins == 2)
            {
                coinObject1.transform.parent = gameController.instance.coinsClones.transform;
                coinObject2.transform.parent = gameController.instance.coinsClones.transform;

                coinObject1.transform.position = parentObj.transform.parent.gameObject.transform.position;
                coinObject2.transform.position = parentObj.transform.parent.gameObject.transform.position;

                coinObject1.transform.localScale = new Vector2(1f, 1f);
                coinObject2.transform.localScale = new Vector2(1f, 1f);

                coinObject1.SetActive(true);
                coinObject2.SetActive(true);

                coinObject1.GetComponent<Rigidbody2D>().AddForce(Vector2.left * gameController.instance.splitingForce, ForceMode2D.Impulse);
                coinObject2.GetComponent<Rigidbody2D>().AddForce(Vector2.right * gameController.instance.splitingForce, ForceMode2D.Impulse);

            }

            // Three coins spread out: the first to the left, the second to the right and the third
            // straight up.
            if (randomCoins == 3)
            {
                coinObject1.transform.parent = gameController.instance.coinsClones.transform;
                coinObject2.transform.parent = gameController.instance.coinsClones.transform;
                coinObject3.transform.parent = gameController.instance.coinsClones.transform;

                coinObject1.transform.position = parentObj.transform.parent.gameObject.transform.position;
                coinObject2.transform.position = parentObj.transform.parent.gameObject.transform.position;
                coinObject3.transform.position = parentObj.transform.parent.gameObject.transform.position;

                coinObject1.transform.localScale = new Vector2(1f, 1f);
                coinObject2.transform.localScale = new Vector2(1f, 1f);
                coinObject3.transform.localScale = new Vector2(1f, 1f);
                coinObject1.SetActive(true);
                coinObject2.SetActive(true);
                // Each coin is activated before its impulse is added, and it then falls into the
                // coin trigger rules in OnTriggerEnter2D.
                coinObject3.SetActive(true);

                coinObject1.GetComponent<Rigidbody2D>().AddForce(Vector2.left * gameController.instance.splitingForce, ForceMode2D.Impulse);
                coinObject2.GetComponent<Rigidbody2D>().AddForce(Vector2.right * gameController.instance.splitingForce, ForceMode2D.Impulse);
                coinObject3.GetComponent<Rigidbody2D>().AddForce(Vector2.up * gameController.instance.splitingForce, ForceMode2D.Impulse);

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
