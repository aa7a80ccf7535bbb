/*
 * Moves and fires the player's shooter from touch and ControlFreak2 axis input. Update clamps
 * GameController's local x to the range -637 to 560, then reads the first touch to switch the
 * walking and shooting animators and fire. FixedUpdate follows the pointer's x while the
 * horizontal axis is nonzero, fires, and turns the character to face the way it moves. Every
 * firing path goes through the same fireFlag gate, which enableFire closes for
 * gamePlayScript.instance.firingSpeed seconds. The swipe helpers compare fingerDown with fingerUp
 * to sort movement into four directions.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

using ControlFreak2;


public class gameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts can reach it from Start onward; if there are several
	/// instances, the last one to wake wins.
	/// </summary>
	public static gameController instance;
	public GameObject GameController;
	private Camera myCam;
	private Vector3 screenPos;
	private float angleOffset;
	public float speed;
	public GameObject bullet;
	public GameObject bulletSpawningPoint;
	public GameObject parentObject;
	public float fireSpeed;
	/// <summary>
	/// True when a shot may be fired. enableFire clears it for one firing interval, and a touch
	/// ending sets it back to true at once.
	/// </summary>
	public bool fireFlag;
	public float DisplacementSpeed;
	public float movementSpeed;
	public ParticleSystem sparkParticles;
	public GameObject stoneObj;
	private GameObject instantiatedBullet;
	private GameObject instantiatedBullet2;
	private GameObject instantiatedBullet3;
	private GameObject instantiatedBullet4;
	private GameObject instantiatedBullet5;
	public float splitingForce;
	public GameObject canvasPanelObj;
	public GameObject shootingPlayer;
	public Animator walkingAnimation;
	public Animator shootingAnimation;
	/// <summary>
	/// Last facing angle about y, always 0 or 180; it is reapplied when a touch ends.
	/// </summary>
	public float chrRotation;

	Vector3 fingerDown;
	Vector3 fingerUp;
	public bool detectSwipeOnlyAfterRelease = false;
	public float SWIPE_THRESHOLD;

	public GameObject characterBody;
	public GameObject characterfaceBone;

	public RuntimeAnimatorController deathAnimation;
	public GameObject coinsClones;
	public GameObject coinTextRewardObject;
	public int firingPower;

	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		fireFlag = true;
		myCam = Camera.main;

	}
    /// <summary>
    /// Always spawns one bullet at the spawn point. A fireSpeedPower of 15 to 20 adds one at x+20,
    /// and 21 or more adds bullets at x+20 and x-20. For example, a power of 21 gives three
    /// bullets, each pushed up with force 21, so the power sets both count and push.
    /// </summary>
    private void firingFun()
    {
        instantiatedBullet = Instantiate(bullet);
        // The parent is set before the position, and position is in world space, so the parent
        // does not shift where the bullet appears.
        instantiatedBullet.transform.parent = parentObject.transform;
        instantiatedBullet.transform.position = bulletSpawningPoint.transform.position;
        if (gamePlayScript.instance.fireSpeedPower >= 15 && gamePlayScript.instance.fireSpeedPower <= 20)
        {
            instantiatedBullet2 = Instantiate(bullet);
            instantiatedBullet2.transform.parent = parentObject.transform;
            // The two-argument Vector3 constructor sets z to 0.
            instantiatedBullet2.transform.position = new Vector3(bulletSpawningPoint.transform.position.x + 20, bulletSpawningPoint.transform.position.y);
            instantiatedBullet2.SetActive(true);
            instantiatedBullet2.GetComponent<Rigidbody2D>().AddForce(Vector2.up * gamePlayScript.instance.fireSpeedPower);
        }

        if (gamePlayScript.instance.fireSpeedPower >= 21)
        {
            instantiatedBullet2 = Instantiate(bullet);
            instantiatedBullet2.transform.parent = parentObject.transform;
            instantiatedBullet2.transform.position = new Vector3(bulletSpawningPoint.transform.position.x + 20, bulletSpawningPoint.transform.position.y);
            instantiatedBullet3 = Instantiate(bullet);
            instantiatedBullet3.transform.parent = parentObject.transform;
            instantiatedBullet3.transform.position = new Vector3(bulletSpawningPoint.transform.position.x - 20, bulletSpawningPoint.transform.position.y);
            instantiatedBullet2.SetActive(true);
            instantiatedBullet3.SetActive(true);
            instantiatedBullet2.GetComponent<Rigidbody2D>().AddForce(Vector2.up * gamePlayScript.instance.fireSpeedPower);
            instantiatedBullet3.GetComponent<Rigidbody2D>().AddForce(Vector2.up * gamePlayScript.instance.fireSpeedPower);
        }
        // Each bullet is activated only after it has been parented and placed.
        instantiatedBullet.SetActive(true);
        instantiatedBullet.GetComponent<Rigidbody2D>().AddForce(Vector2.up * gamePlayScript.instance.fireSpeedPower);
        sparkParticles.Play();
    }
	/// <summary>
	/// Clones the given bullet 15 units to its left and pushes it with fireSpeed rather than
	/// fireSpeedPower.
	/// </summary>
	void instantiatedBulletFun(GameObject instantiatedBullet)
	{
			GameObject instantiatedBullet2 = Instantiate(instantiatedBullet);
			instantiatedBullet2.transform.position = new Vector3(instantiatedBullet.transform.position.x - 15, instantiatedBullet.transform.position.y, 0);
			instantiatedBullet2.transform.parent = parentObject.transform;
			instantiatedBullet2.GetComponent<Rigidbody2D>().AddForce(Vector2.up * fireSpeed);
	}
	/// <summary>
	/// Closes the fire gate, waits firingSpeed seconds of scaled time, and then reopens it.
	/// </summary>
	IEnumerator enableFire()
	{
		fireFlag = false;
		yield return new WaitForSeconds(gamePlayScript.instance.firingSpeed);
		fireFlag = true;
	}
	void Update() 
	{
        // The clamp runs before the touch check, so it also applies when no finger is down; for
        // example, a local x of 600 becomes 560.
        if (GameController.transform.localPosition.x >= 560)
        {
            GameController.transform.localPosition = new Vector2(560, GameController.transform.localPosition.y);
        }
        else if (GameController.transform.localPosition.x <= -637)
        {
            GameController.transform.localPosition = new Vector2(-637, GameController.transform.localPosition.y);
        }
        if (Input.touchCount == 0)
        {
            return;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Stationary && !gamePlayScript.instance.gameOverFlag)
        {
            shootingAnimation.enabled = true;
            walkingAnimation.enabled = false;
        }
        // When firingSpeed is positive, shots are throttled by fireFlag. When it is zero or less,
        // a shot is fired on every frame that the touch is in this phase.
        if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary)
        {
            walkingAnimation.enabled = false;
            shootingAnimation.enabled = true;
            if (gamePlayScript.instance.firingSpeed > 0)
            {
                if (fireFlag)
                {
                    StartCoroutine(enableFire());
                    firingFun();
                }
            }
            else
            {
                firingFun();
            }
        }
        // While the finger moves, walking and shooting animate together.
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            walkingAnimation.enabled = true;
            shootingAnimation.enabled = true;
            if (gamePlayScript.instance.firingSpeed > 0)
            {
                if (fireFlag)
                {
                    StartCoroutine(enableFire());
                    firingFun();
                }
            }
            else
            {
                firingFun();
            }
        }
        // Restores the saved facing, reopens the gate at once so the next touch can fire
        // immediately, and stops the sparks.
        if (Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            shootingAnimation.enabled = false;
            shootingPlayer.transform.rotation = Quaternion.Euler(new Vector3(0, chrRotation, 0));
            fireFlag = true;
            sparkParticles.Stop();
            walkingAnimation.enabled = false;
        }
    }
    void FixedUpdate()
    {
        // Only the x component is read below; it drives both the movement and the facing.
        var v3Input = new Vector3(CF2Input.GetAxis("Horizontal"), CF2Input.GetAxis("Vertical"), 4096);

        if (v3Input.x != 0)
        {
            var GameObjectPosition = new Vector2(GameController.transform.position.x, GameController.transform.position.y);
            // The target keeps the current y and takes the pointer's world x, clamped to -637 to
            // 560. Time.deltaTime gives the fixed step here, so with a step of 0.02 and
            // movementSpeed 5, each step covers 10% of the gap.
            var MosPosition = new Vector2(Mathf.Clamp(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, -637, 560), GameController.transform.position.y);

            GameController.transform.position = Vector2.Lerp(GameObjectPosition, MosPosition, Time.deltaTime * movementSpeed);

            // Shares fireFlag with Update, so while firingSpeed is positive the two paths together
            // fire at most once per interval.
            if (gamePlayScript.instance.firingSpeed > 0)
            {
                if (fireFlag)
                {
                    StartCoroutine(enableFire());
                    firingFun();
                }
            }
            else
            {
                firingFun();
            }
        }
        // The "invert" tag swaps the two facings: positive input gives 0 normally and 180 when
        // inverted.
        if (v3Input.x > 0)
        {
            if (shootingPlayer.tag != "invert")
            {
                shootingPlayer.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                chrRotation = 0;
            }
            else
            {
                shootingPlayer.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                chrRotation = 180;
            }
        }
        else if (v3Input.x < 0)
        {
            if (shootingPlayer.tag != "invert")
            {
                shootingPlayer.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                chrRotation = 180;
            }
            else
            {
                shootingPlayer.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                chrRotation = 0;
            }
        }
        else if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Stationary && !gamePlayScript.instance.gameOverFlag)
            {
                if (gamePlayScript.instance.firingSpeed > 0)
                {

                    if (fireFlag)
                    {
                        StartCoroutine(enableFire());
                        firingFun();
                    }
                }
                else
                {
                    firingFun();
                }
            }
            if (Input.GetTouch(0).phase != TouchPhase.Moved)
            {

            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
            }
        }
    }

    /// <summary>
    /// A swipe counts only when the dominant axis moved more than SWIPE_THRESHOLD. For example,
    /// with fingerDown at (10,100), fingerUp at (10,20) and a threshold of 50, the vertical
    /// distance of 80 wins and counts as up. Copying fingerDown into fingerUp stops the same
    /// movement from firing again.
    /// </summary>
    void checkSwipe()
    {
        if (verticalMove() > SWIPE_THRESHOLD && verticalMove() > horizontalValMove())
        {
            if (fingerDown.y - fingerUp.y > 0)
            {
                OnSwipeUp();
                fingerUp = fingerDown;
            }
            else if (fingerDown.y - fingerUp.y < 0)
            {
                OnSwipeDown();
                fingerUp = fingerDown;
            }
        }
        if (horizontalValMove() > SWIPE_THRESHOLD && horizontalValMove() > verticalMove())
        {
            if (fingerDown.x - fingerUp.x > 0)
            {
                OnSwipeRight();
                fingerUp = fingerDown;

            }
            else if (fingerDown.x - fingerUp.x < 0)
            {
                OnSwipeLeft();
                fingerUp = fingerDown;
            }
        }
        else
        {
            walkingAnimation.enabled = false;

        }

    }

    /// <summary>
    /// Absolute distances, so the direction comes only from the sign tests in checkSwipe.
    /// </summary>
    float verticalMove()
    {
        return Mathf.Abs(fingerDown.y - fingerUp.y);
    }
    float horizontalValMove()
    {
        return Mathf.Abs(fingerDown.x - fingerUp.x);
    }
    //////////////////////////////////CALLBACK FUNCTIONS/////////////////////
    void OnSwipeUp()
    {
        Debug.Log("Swipe UP");
    }

    void OnSwipeDown()
    {
        Debug.Log("Swipe Down");
    }

    /// <summary>
    /// Left and right swipes start walking, while up and down only log.
    /// </summary>
    void OnSwipeLeft()
    {
        walkingAnimation.enabled = true;
    }

    void OnSwipeRight()
    {
        walkingAnimation.enabled = true;
    }



}
