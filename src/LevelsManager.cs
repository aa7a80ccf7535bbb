/*
 * Loads saved upgrade progress and the current level number into the shared gamePlayScript
 * instance, draws three upgrade bars (fire speed, fire power, coin earning) and picks per-level
 * stone settings. Start runs once. It seeds PlayerPrefs on first launch, copies the stats into
 * gamePlayScript, sets each bar from its saved index, waits 0.2 s and then calls generateLevel.
 * The three public upgrade methods are called with a Button. Each checks the score against the
 * displayed cost, charges it, advances the saved index, raises the matching stat and starts a
 * coroutine that grows the bar by 0.05. PlayerPrefs holds the persistent state, while the index
 * fields and gamePlayScript's stats hold in-memory copies that the handlers update together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelsManager: MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so other scripts can reach this component without a lookup; if a second
	/// LevelsManager woke up, it would replace the reference.
	/// </summary>
	public static LevelsManager instance;

	/// <summary>
	/// Cost lists with one entry per upgrade step. Entry i is the price of the step bought while
	/// the saved index is i, and Count is the number of steps. A saved index equal to Count means
	/// that stat is maxed.
	/// </summary>
	[Header("Fire Speed Points")]
	public List<int> fireSpeedPoints;
	/// <summary>
	/// Same layout as fireSpeedPoints, paired with the saved key getFirePowerIndex.
	/// </summary>
	[Header("Fire Power Points")]
	public List<int> firePowerPoints;
	/// <summary>
	/// Same layout again, paired with the saved key getCoinEarningIndex.
	/// </summary>
	[Header("Coins Earning Points")]
	public List<int> coinsEarningPoints;

	/// <summary>
	/// In-memory copies of the saved indices, used to pick which list entry to charge. They are
	/// written only on paths where the saved index is below Count. After the last step they
	/// therefore stay at Count - 1, while PlayerPrefs holds Count.
	/// </summary>
	public int fireSpeedIndex, firePowerIndex, coinsEarningIndex;

	/// <summary>
	/// Unity calls every Awake of objects loaded with the scene before any Start, so instance is
	/// set before other scripts' Start methods read it.
	/// </summary>
	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Declared as a coroutine because of the 0.2 s wait before generateLevel; everything above the
	/// yield runs in the first frame. It reads gamePlayScript.instance and UI_Manager.instance, and
	/// both must already be assigned when this runs.
	/// </summary>
	IEnumerator Start () {

		// GetInt returns 0 for a missing key, so this block runs when no flag has been saved yet.
		// It writes the starting stats: firing speed 0.3, fire and coin power 1, and
		// fireSpeedPower 6. Setting the flag last makes later launches skip the block and keep
		// upgraded values.
		if(PlayerPrefs.GetInt("isGameStartFirstTime") == 0){
		PlayerPrefs.SetInt("fireSpeedPower",6);
		PlayerPrefs.SetFloat("firingSpeed",0.3f);
		PlayerPrefs.SetInt("firePower",1);
		PlayerPrefs.SetInt("coinsEarningPower",1);
		PlayerPrefs.SetInt("isGameStartFirstTime",1);
		}


		// Copy the persisted stats into gamePlayScript so that play starts with the upgrades
		// already bought.
		gamePlayScript.instance.fireSpeedPower = PlayerPrefs.GetInt("fireSpeedPower");
		gamePlayScript.instance.firingSpeed = PlayerPrefs.GetFloat("firingSpeed");
		// Each speed step subtracts 0.051 from 0.3, so after 5 steps firingSpeed is about 0.045
		// and after 6 it is about -0.006. Once the value is negative, the bullet object's
		// bulletDestroyTime is set to 0.4. Repeating the check on load keeps that setting after a
		// restart.
		if(gamePlayScript.instance.firingSpeed < 0){
			gamePlayScript.instance.bullet.GetComponent<bulletDestroyScript>().bulletDestroyTime = 0.4f;
		}
		// fireHittingPower and coinsPower start at 1 from the first-run block and rise by one per
		// bought step.
		gamePlayScript.instance.fireHittingPower = PlayerPrefs.GetInt("firePower");
		gamePlayScript.instance.coinsPower= PlayerPrefs.GetInt("coinsEarningPower");

		// The level number is parsed from the text of leftLevelNumber, saved and read back into
		// gamePlayScript. int.Parse throws if that text is not a plain integer, and the exception
		// ends this coroutine before the bars are drawn or generateLevel runs.
		PlayerPrefs.SetInt("currentLevelNumber",int.Parse(gamePlayScript.instance.leftLevelNumber.text));
		gamePlayScript.instance.currentLevelNumber = PlayerPrefs.GetInt("currentLevelNumber");


		//fireSpeed
		if(PlayerPrefs.GetInt("getFireSpeedIndex") == fireSpeedPoints.Count){
			// Maxed branch: the saved index equals Count, so there is no next cost to show. The
			// cost label is cleared, its Image hidden and the Button at child 4 disabled, so no
			// further purchase can start from it.
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = string.Empty;
			// Child indices used for every bar: child 0 holds the fill Image (its child 0) and the
			// percentage Text (its child 1); child 1 is the cost Image, with the cost Text as its
			// child 0; child 4 is the Button. Each step adds 0.05 to the fill, so index 4 gives
			// 0.2, shown as about 20 %, and index 20 fills the bar.
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = PlayerPrefs.GetInt("getFireSpeedIndex") * 0.05f; 
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = (PlayerPrefs.GetInt("getFireSpeedIndex") * 0.05f * 100).ToString() +" %"; 
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(4).transform.gameObject.GetComponent<Button>().interactable = false;
		}
		else{
			// Not maxed: the saved index becomes the current step and its list entry is shown as
			// the next cost. The index must lie in 0..Count. A value above Count skips the maxed
			// branch, and the list lookup then throws.
			fireSpeedIndex = PlayerPrefs.GetInt("getFireSpeedIndex");
			// The cost is formatted with AbbreviateNumber_float. The upgrade handlers read it back
			// through AbbreviateNumber_string and int.Parse, which needs the result to be a plain
			// integer.
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(fireSpeedPoints[fireSpeedIndex]);
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = PlayerPrefs.GetInt("getFireSpeedIndex") * 0.05f; 
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = (PlayerPrefs.GetInt("getFireSpeedIndex") * 0.05f * 100).ToString() +" %";
		}

		//firePower
		if(PlayerPrefs.GetInt("getFirePowerIndex") == firePowerPoints.Count){
			// Fire power bar, handled exactly like the fire speed bar but with getFirePowerIndex
			// and firePowerPoints.
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = string.Empty;
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = PlayerPrefs.GetInt("getFirePowerIndex") * 0.05f; 
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = (PlayerPrefs.GetInt("getFirePowerIndex") * 0.05f * 100).ToString() +" %";
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(4).transform.gameObject.GetComponent<Button>().interactable = false;
		}
		else{
			// The in-memory firePowerIndex is set here only when the stat is not maxed.
			firePowerIndex = PlayerPrefs.GetInt("getFirePowerIndex");
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(firePowerPoints[firePowerIndex]);
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = PlayerPrefs.GetInt("getFirePowerIndex") * 0.05f; 
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = (PlayerPrefs.GetInt("getFirePowerIndex") * 0.05f * 100).ToString() +" %";
		}

		//coinsEarning
		if(PlayerPrefs.GetInt("getCoinEarningIndex") == coinsEarningPoints.Count){
			// Coin earning bar, handled the same way with getCoinEarningIndex and
			// coinsEarningPoints.
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = string.Empty;
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = PlayerPrefs.GetInt("getCoinEarningIndex") * 0.05f; 
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = (PlayerPrefs.GetInt("getCoinEarningIndex") * 0.05f * 100).ToString() +" %";
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(4).transform.gameObject.GetComponent<Button>().interactable = false;
		}
		else{
			// The in-memory coinsEarningIndex is set here only when the stat is not maxed.
			coinsEarningIndex = PlayerPrefs.GetInt("getCoinEarningIndex");
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(coinsEarningPoints[coinsEarningIndex]);
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = PlayerPrefs.GetInt("getCoinEarningIndex") * 0.05f; 
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = (PlayerPrefs.GetInt("getCoinEarningIndex") * 0.05f * 100).ToString() +" %";
		}

		// generateLevel runs after one 0.2 s wait. Until then, gamePlayScript's stone fields keep
		// whatever values they held before.
		yield return new WaitForSeconds(0.2f);

		generateLevel ();
	}

	void Update () {
	}
	
/****** coinEarning upgradeButton Clicked *****/
	public void upgradeCoinsBtn(Button upgradeBtn){
		// Purchase of one coin earning step. The cost is read back from the label beside the
		// button (the button parent's child 1, then its child 0), so the button must sit directly
		// under the bar object. The text goes through AbbreviateNumber_string and int.Parse, which
		// throws on anything that is not a plain integer.
		int requiredPoints = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(upgradeBtn.transform.parent.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text));
		// Buy only when the saved score covers the displayed cost; an equal score is enough.
		if(requiredPoints <= PlayerPrefs.GetInt("myCurrentScore")){	
			// Disabling the button first blocks repeat clicks while the bar animates. The bar
			// coroutine turns it back on when it finishes, unless the stat is now maxed.
			upgradeBtn.interactable = false;
			// isUpgraded is set to 1 on every purchase and is never cleared in this class.
			PlayerPrefs.SetInt("isUpgraded",1);
			int currPoints = PlayerPrefs.GetInt("myCurrentScore");
			// The charge is the list entry at the in-memory index. Start and earlier purchases
			// keep this equal to the saved index, so it matches the cost that was shown. Example:
			// with costs 100, 250 and 600 at index 1, a score of 400 becomes 150.
			currPoints -= coinsEarningPoints[coinsEarningIndex];
			PlayerPrefs.SetInt("myCurrentScore",currPoints);
			gamePlayScript.instance.pointsText.text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(currPoints);

			// This guard keeps the saved index from going past Count. The button is disabled at
			// Count, so in practice this moves the index up by one.
			if(PlayerPrefs.GetInt("getCoinEarningIndex") != coinsEarningPoints.Count){
				PlayerPrefs.SetInt("getCoinEarningIndex",PlayerPrefs.GetInt("getCoinEarningIndex") + 1);
			}
			// Branch on the new index. Below Count there is a next step to price; at Count this
			// purchase was the last one. With three costs, buying at index 2 moves the index to 3
			// and takes the else branch.
			if(PlayerPrefs.GetInt("getCoinEarningIndex") != coinsEarningPoints.Count){
				coinsEarningIndex = PlayerPrefs.GetInt("getCoinEarningIndex");
				// Show the next step's cost, read with the saved index that was just written.
				UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(coinsEarningPoints[PlayerPrefs.GetInt("getCoinEarningIndex")]);
				// The animation starts from the bar's current fill rather than from a value
				// computed from the index, so each purchase adds 0.05 to whatever the bar shows
				// now.
				float LevelBarCurrentValue = UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount;
				// The saved value and the field both receive the same sum (old stat + 1), so they
				// stay equal.
				PlayerPrefs.SetInt("coinsEarningPower",gamePlayScript.instance.coinsPower + 1);
				gamePlayScript.instance.coinsPower = gamePlayScript.instance.coinsPower + 1;
				// The coroutine receives the fill Image and the percentage Text directly, plus the
				// button it will re-enable.
				StartCoroutine(updateBarFun_CoinsEarning(LevelBarCurrentValue,LevelBarCurrentValue+ 0.05f, UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>(), UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>(),upgradeBtn));

			}
			else{
				// Last step bought: the cost label is cleared and its Image hidden, but the stat
				// still rises and the bar still animates. The coroutine then finds the index at
				// Count and leaves the button disabled.
				UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = string.Empty;
				UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
				float LevelBarCurrentValue = UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount;
				PlayerPrefs.SetInt("coinsEarningPower",gamePlayScript.instance.coinsPower + 1);
				gamePlayScript.instance.coinsPower = gamePlayScript.instance.coinsPower + 1;
				StartCoroutine(updateBarFun_CoinsEarning(LevelBarCurrentValue,LevelBarCurrentValue+0.05f, UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>(), UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>(),upgradeBtn));

			}
		}
		else{
			// Not enough score: nothing is charged or saved. The points text is recoloured and
			// excuseDialog is shown instead.
			gamePlayScript.instance.pointsText.color = new Color(255f,255f,255f,255f);
			gamePlayScript.instance.excuseDialog.SetActive(true);
		}
	}


	/// <summary>
	/// Moves the fill from currentValue to updatedValue in steps of 0.005, waiting 0.02 s after
	/// each one. A 0.05 rise takes about ten steps, roughly 0.2 s, and ToString("0") shows the
	/// percentage as a whole number. At the end the button is re-enabled, or kept off once the
	/// saved coin index has reached Count.
	/// </summary>
	IEnumerator updateBarFun_CoinsEarning(float currentValue,float updatedValue,Image levelBar,Text levelBarText,Button upgradeBtn){ 
	
		float slowAmount = 0.005f;
		// Float steps may not land exactly on updatedValue, so the last fill set in the loop can
		// fall just short of it.
		for(float i = currentValue;i <= updatedValue;i += slowAmount){
			levelBar.fillAmount = i;
			levelBarText.text = (levelBar.fillAmount*100).ToString("0") +" %";
			yield return new WaitForSeconds(0.02f);
		}
		// A final 0.001 is added after the loop. Image keeps fillAmount within 0..1, so on a full
		// bar this has no visible effect.
		levelBar.fillAmount = levelBar.fillAmount + 0.001f;
		// The saved index decides the button state rather than the field, because the field stays
		// at Count - 1 once the stat is maxed.
		if(PlayerPrefs.GetInt("getCoinEarningIndex") != coinsEarningPoints.Count) {
			upgradeBtn.interactable = true;
		}
		else{
			upgradeBtn.interactable = false;
			// At Count the cost Image is hidden again here as well, after the animation has
			// finished.
			UI_Manager.instance.coinEarningBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
		}
	}

/****** firePoints upgradeButton Clicked *****/
	public void upgradeFirePowerBtn(Button upgradeBtn){
	// Purchase of one fire power step. It follows the same steps as upgradeCoinsBtn but uses
	// firePowerPoints, getFirePowerIndex and fireHittingPower, which is saved under firePower.
	int requiredPoints = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(upgradeBtn.transform.parent.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text));
		if(requiredPoints <= PlayerPrefs.GetInt("myCurrentScore")){
			PlayerPrefs.SetInt("isUpgraded",1);
			upgradeBtn.interactable = false;
			int currPoints = PlayerPrefs.GetInt("myCurrentScore");
			// The charge comes from the in-memory firePowerIndex, which matches the shown cost
			// while the stat is not maxed.
			currPoints -= firePowerPoints[firePowerIndex];
			PlayerPrefs.SetInt("myCurrentScore",currPoints);
			gamePlayScript.instance.pointsText.text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(currPoints);

			// Raise the saved index by one unless it already equals Count.
			if(PlayerPrefs.GetInt("getFirePowerIndex") != firePowerPoints.Count){
				PlayerPrefs.SetInt("getFirePowerIndex",PlayerPrefs.GetInt("getFirePowerIndex") + 1);
			}
			// Below Count, the next cost is shown; at Count, the cost label is cleared and hidden.
			// Both branches raise fireHittingPower by one and start the bar animation.
			if(PlayerPrefs.GetInt("getFirePowerIndex") != firePowerPoints.Count){
				firePowerIndex = PlayerPrefs.GetInt("getFirePowerIndex");
				UI_Manager.instance.firePowerBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(firePowerPoints[PlayerPrefs.GetInt("getFirePowerIndex")]);
				float LevelBarCurrentValue = UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount;
				PlayerPrefs.SetInt("firePower",gamePlayScript.instance.fireHittingPower + 1);
				gamePlayScript.instance.fireHittingPower = gamePlayScript.instance.fireHittingPower + 1;
				StartCoroutine(updateBarFun_firePower(LevelBarCurrentValue,LevelBarCurrentValue+ 0.05f, UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>(), UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>(),upgradeBtn));

			}
			else{
				// Final fire power step: hide the cost, then still apply the stat increase and the
				// animation.
				UI_Manager.instance.firePowerBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = string.Empty;
				UI_Manager.instance.firePowerBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
				float LevelBarCurrentValue = UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount;
				PlayerPrefs.SetInt("firePower",gamePlayScript.instance.fireHittingPower + 1);
				gamePlayScript.instance.fireHittingPower = gamePlayScript.instance.fireHittingPower + 1;
				StartCoroutine(updateBarFun_firePower(LevelBarCurrentValue,LevelBarCurrentValue+0.05f, UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>(), UI_Manager.instance.firePowerBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>(),upgradeBtn));

			}
		}
		else{
			// Not enough score: same response as in the coin handler, with nothing charged.
			gamePlayScript.instance.pointsText.color = new Color(255f,255f,255f,255f);
			gamePlayScript.instance.excuseDialog.SetActive(true);
		}
	}

/****** fireSpeed upgradeButton Clicked *****/
	public void upgradeFireSpeedBtn(Button upgradeBtn){

	    // Purchase of one fire speed step. It follows the same steps as the other two handlers,
	    // and in addition lowers firingSpeed on every step.
	    int requiredPoints = int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(upgradeBtn.transform.parent.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text));

		if(requiredPoints <= PlayerPrefs.GetInt("myCurrentScore")){
			PlayerPrefs.SetInt("isUpgraded",1);
			upgradeBtn.interactable = false;
			int currPoints = PlayerPrefs.GetInt("myCurrentScore");

			// The charge is the fireSpeedPoints entry at the in-memory fireSpeedIndex.
			currPoints -= fireSpeedPoints[fireSpeedIndex];
			PlayerPrefs.SetInt("myCurrentScore",currPoints);
				gamePlayScript.instance.pointsText.text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(currPoints);
			
			// Raise the saved index by one unless it already equals Count.
			if(PlayerPrefs.GetInt("getFireSpeedIndex") != fireSpeedPoints.Count){
				PlayerPrefs.SetInt("getFireSpeedIndex",PlayerPrefs.GetInt("getFireSpeedIndex") + 1);
			}

			if(PlayerPrefs.GetInt("getFireSpeedIndex") != fireSpeedPoints.Count){
				fireSpeedIndex = PlayerPrefs.GetInt("getFireSpeedIndex");
				UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(fireSpeedPoints[PlayerPrefs.GetInt("getFireSpeedIndex")]);
				float LevelBarCurrentValue = UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount;
				// fireSpeedPower rises by one per step, starting from its first-run value of 6.
				PlayerPrefs.SetInt("fireSpeedPower",gamePlayScript.instance.fireSpeedPower + 1);
				gamePlayScript.instance.fireSpeedPower = gamePlayScript.instance.fireSpeedPower + 1;

				// firingSpeed drops by 0.051 per step and is saved. Starting from 0.3, step 1
				// gives about 0.249 and step 6 gives about -0.006, the first negative value.
				PlayerPrefs.SetFloat("firingSpeed",gamePlayScript.instance.firingSpeed - 0.051f);
				gamePlayScript.instance.firingSpeed = gamePlayScript.instance.firingSpeed - 0.051f;
				// Once firingSpeed is below zero, the bullet's bulletDestroyTime becomes 0.4.
				// Start runs the same check on load.
				if(gamePlayScript.instance.firingSpeed < 0){
					gamePlayScript.instance.bullet.GetComponent<bulletDestroyScript>().bulletDestroyTime = 0.4f;
				}
				StartCoroutine(updateBarFun_fireSpeed(LevelBarCurrentValue,LevelBarCurrentValue + 0.05f, UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>(), UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>(),upgradeBtn));

			}
			else{
				// Final speed step: the cost label is cleared and hidden, but the speed change and
				// the animation still apply.
				UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(1).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = string.Empty;
				UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
				float LevelBarCurrentValue = UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount;
				PlayerPrefs.SetInt("fireSpeedPower",gamePlayScript.instance.fireSpeedPower + 1);
				gamePlayScript.instance.fireSpeedPower = gamePlayScript.instance.fireSpeedPower + 1;

				// The last step lowers firingSpeed by the same 0.051 as every other step.
				PlayerPrefs.SetFloat("firingSpeed",gamePlayScript.instance.firingSpeed - 0.051f);
				gamePlayScript.instance.firingSpeed = gamePlayScript.instance.firingSpeed - 0.051f;
				if(gamePlayScript.instance.firingSpeed < 0){
					gamePlayScript.instance.bullet.GetComponent<bulletDestroyScript>().bulletDestroyTime = 0.4f;
				}
				StartCoroutine(updateBarFun_fireSpeed(LevelBarCurrentValue,LevelBarCurrentValue + 0.05f, UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).gameObject.GetComponent<Image>(), UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(0).transform.gameObject.transform.GetChild(1).gameObject.GetComponent<Text>(),upgradeBtn));

			}
		}
		else{
			// Not enough score: same response as in the other two handlers.
			gamePlayScript.instance.pointsText.color = new Color(255f,255f,255f,255f);
			gamePlayScript.instance.excuseDialog.SetActive(true);
		}
	}

	/// <summary>
	/// Same animation as updateBarFun_CoinsEarning; only the key and list used in the final check
	/// differ.
	/// </summary>
	IEnumerator updateBarFun_fireSpeed(float currentValue,float updatedValue,Image levelBar,Text levelBarText,Button upgradeBtn){ 

		float slowAmount = 0.005f;
		for(float i = currentValue;i <= updatedValue;i += slowAmount){
			levelBar.fillAmount = i;
			levelBarText.text = (levelBar.fillAmount*100).ToString("0")+" %";
			yield return new WaitForSeconds(0.02f);
		}
		levelBar.fillAmount = levelBar.fillAmount + 0.001f;
		// Re-enable the button only while getFireSpeedIndex is below Count; otherwise keep it off
		// and hide the cost Image.
		if(PlayerPrefs.GetInt("getFireSpeedIndex") != fireSpeedPoints.Count) {
			upgradeBtn.interactable = true;
		}
		else{
			upgradeBtn.interactable = false;
			UI_Manager.instance.fireSpeedBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
		}
	}

	/// <summary>
	/// Same animation again, ending with the fire power index check.
	/// </summary>
	IEnumerator updateBarFun_firePower(float currentValue,float updatedValue,Image levelBar,Text levelBarText,Button upgradeBtn){ 

		float slowAmount = 0.005f;
		for(float i = currentValue;i <= updatedValue;i += slowAmount){
			levelBar.fillAmount = i;
			levelBarText.text = (levelBar.fillAmount*100).ToString("0") +" %";
			yield return new WaitForSeconds(0.02f);
		}
		levelBar.fillAmount = levelBar.fillAmount + 0.001f;
		// The saved getFirePowerIndex decides whether the button comes back on.
		if(PlayerPrefs.GetInt("getFirePowerIndex") != firePowerPoints.Count) {
			upgradeBtn.interactable = true;
		}
		else{
			upgradeBtn.interactable = false;
			UI_Manager.instance.firePowerBarGameObject.transform.GetChild(1).transform.gameObject.GetComponent<Image>().enabled = false;
		}
	}

	/// <summary>
	/// Sets five stone fields on gamePlayScript from currentLevelNumber, as a fixed table; each
	/// branch assigns all five fields and returns. Levels 1 to 44 each have their own branch, and
	/// level 45 and above share the last one. A level below 1 matches no branch and leaves the
	/// fields unchanged. Most levels share their values in pairs, such as 3 and 4 or 5 and 6.
	/// </summary>
	public void generateLevel(){
		

		 
			// Start calls this once, 0.2 s after setting currentLevelNumber from the level label.
			if (gamePlayScript.instance.currentLevelNumber == 1){
					gamePlayScript.instance.stoneMinNumber = 1;
					gamePlayScript.instance.stoneMaxNumber = 2;
					gamePlayScript.instance.stoneRepeatingFactor = 3;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1;
					return;
				}
			else if (gamePlayScript.instance.currentLevelNumber == 2){
					// Level 2 differs from level 1 only in stoneMaxNumber, which is 3 instead of
					// 2.
					gamePlayScript.instance.stoneMinNumber = 1;
					gamePlayScript.instance.stoneMaxNumber = 3;
					gamePlayScript.instance.stoneRepeatingFactor = 3;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 3){
					// From level 3 onward, stoneRepeatingFactor is 6 in every branch, up from 3 in
					// levels 1 and 2.
					gamePlayScript.instance.stoneMinNumber = 3;
					gamePlayScript.instance.stoneMaxNumber = 5;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 3;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 4){
					gamePlayScript.instance.stoneMinNumber = 3;
					gamePlayScript.instance.stoneMaxNumber = 5;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 3;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 5){
					gamePlayScript.instance.stoneMinNumber = 5;
					gamePlayScript.instance.stoneMaxNumber = 10;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 5;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 6){
					gamePlayScript.instance.stoneMinNumber = 5;
					gamePlayScript.instance.stoneMaxNumber = 10;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 5;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 7){
					// From here the gap between stoneMinNumber and stoneMaxNumber widens; levels 7
					// and 8 use 10 and 20.
					gamePlayScript.instance.stoneMinNumber = 10;
					gamePlayScript.instance.stoneMaxNumber = 20;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 6;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 8){
					gamePlayScript.instance.stoneMinNumber = 10;
					gamePlayScript.instance.stoneMaxNumber = 20;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 6;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 9){
					gamePlayScript.instance.stoneMinNumber = 30;
					gamePlayScript.instance.stoneMaxNumber = 50;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 8;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 10){
					gamePlayScript.instance.stoneMinNumber = 30;
					gamePlayScript.instance.stoneMaxNumber = 50;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 8;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 11){
					// Levels 11 and 12 are the only ones with stoneSplittingFactor 4. Levels 15,
					// 16, 27 and 28 use 3, and all the others use 2.
					gamePlayScript.instance.stoneMinNumber = 50;
					gamePlayScript.instance.stoneMaxNumber = 80;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 4;
					gamePlayScript.instance.stoneNextSplittingFactor = 20;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 12){
					gamePlayScript.instance.stoneMinNumber = 50;
					gamePlayScript.instance.stoneMaxNumber = 80;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 4;
					gamePlayScript.instance.stoneNextSplittingFactor = 20;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 13){
					// From level 13 onward, stoneNextSplittingFactor equals stoneMaxNumber in
					// every branch. Before that it is lower; levels 11 and 12, for example, use 20
					// against 80.
					gamePlayScript.instance.stoneMinNumber = 80;
					gamePlayScript.instance.stoneMaxNumber = 110;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 110;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 14){
					gamePlayScript.instance.stoneMinNumber = 80;
					gamePlayScript.instance.stoneMaxNumber = 110;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 110;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 15){
					// Levels 15 and 16 combine the higher splitting factor 3 with a minimum of
					// 120.
					gamePlayScript.instance.stoneMinNumber = 120;
					gamePlayScript.instance.stoneMaxNumber = 150;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 3;
					gamePlayScript.instance.stoneNextSplittingFactor = 150;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 16){
					gamePlayScript.instance.stoneMinNumber = 120;
					gamePlayScript.instance.stoneMaxNumber = 150;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 3;
					gamePlayScript.instance.stoneNextSplittingFactor = 150;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 17){
					gamePlayScript.instance.stoneMinNumber = 200;
					gamePlayScript.instance.stoneMaxNumber = 250;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 250;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 18){
					gamePlayScript.instance.stoneMinNumber = 200;
					gamePlayScript.instance.stoneMaxNumber = 250;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 250;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 19){
					gamePlayScript.instance.stoneMinNumber = 280;
					gamePlayScript.instance.stoneMaxNumber = 350;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 350;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 20){
					gamePlayScript.instance.stoneMinNumber = 280;
					gamePlayScript.instance.stoneMaxNumber = 350;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 350;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 21){
					gamePlayScript.instance.stoneMinNumber = 400;
					gamePlayScript.instance.stoneMaxNumber = 450;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 450;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 22){
					gamePlayScript.instance.stoneMinNumber = 400;
					gamePlayScript.instance.stoneMaxNumber = 450;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 450;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 23){
					gamePlayScript.instance.stoneMinNumber = 480;
					gamePlayScript.instance.stoneMaxNumber = 520;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 520;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 24){
					gamePlayScript.instance.stoneMinNumber = 480;
					gamePlayScript.instance.stoneMaxNumber = 520;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 520;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 25){
					gamePlayScript.instance.stoneMinNumber = 600;
					gamePlayScript.instance.stoneMaxNumber = 700;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 700;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 26){
					gamePlayScript.instance.stoneMinNumber = 600;
					gamePlayScript.instance.stoneMaxNumber = 700;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 700;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 27){
					gamePlayScript.instance.stoneMinNumber = 800;
					gamePlayScript.instance.stoneMaxNumber = 950;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 3;
					gamePlayScript.instance.stoneNextSplittingFactor = 950;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 28){
					gamePlayScript.instance.stoneMinNumber = 800;
					gamePlayScript.instance.stoneMaxNumber = 950;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 3;
					gamePlayScript.instance.stoneNextSplittingFactor = 950;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 29){
					// Level 29 has values of its own, and levels 30 and 31 then share the next
					// pair.
					gamePlayScript.instance.stoneMinNumber = 1000;
					gamePlayScript.instance.stoneMaxNumber = 1100;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1100;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 30){
					gamePlayScript.instance.stoneMinNumber = 1180;
					gamePlayScript.instance.stoneMaxNumber = 1280;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1280;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 31){
					gamePlayScript.instance.stoneMinNumber = 1180;
					gamePlayScript.instance.stoneMaxNumber = 1280;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1280;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 32){
					gamePlayScript.instance.stoneMinNumber = 1350;
					gamePlayScript.instance.stoneMaxNumber = 1500;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1500;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 33){
					gamePlayScript.instance.stoneMinNumber = 1350;
					gamePlayScript.instance.stoneMaxNumber = 1500;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1500;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 34){
					gamePlayScript.instance.stoneMinNumber = 1600;
					gamePlayScript.instance.stoneMaxNumber = 1800;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1800;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 35){
					gamePlayScript.instance.stoneMinNumber = 1600;
					gamePlayScript.instance.stoneMaxNumber = 1800;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 1800;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 36){
					gamePlayScript.instance.stoneMinNumber = 1850;
					gamePlayScript.instance.stoneMaxNumber = 2050;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 2050;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 37){
					gamePlayScript.instance.stoneMinNumber = 1850;
					gamePlayScript.instance.stoneMaxNumber = 2050;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 2050;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 38){
					gamePlayScript.instance.stoneMinNumber = 2150;
					gamePlayScript.instance.stoneMaxNumber = 2500;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 2500;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 39){
					gamePlayScript.instance.stoneMinNumber = 2150;
					gamePlayScript.instance.stoneMaxNumber = 2500;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 2500;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 40){
					gamePlayScript.instance.stoneMinNumber = 2550;
					gamePlayScript.instance.stoneMaxNumber = 2800;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 2800;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 41){
					gamePlayScript.instance.stoneMinNumber = 2550;
					gamePlayScript.instance.stoneMaxNumber = 2800;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 2800;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 42){
					gamePlayScript.instance.stoneMinNumber = 2800;
					gamePlayScript.instance.stoneMaxNumber = 3050;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 3050;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 43){
					gamePlayScript.instance.stoneMinNumber = 2800;
					gamePlayScript.instance.stoneMaxNumber = 3050;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 3050;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber == 44){
					gamePlayScript.instance.stoneMinNumber = 3100;
					gamePlayScript.instance.stoneMaxNumber = 3250;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 3250;
					return;
				}
				else if (gamePlayScript.instance.currentLevelNumber >=45){
					// Catch-all for level 45 and above. Every higher level reuses these values, so
					// raising the level past 45 no longer changes these fields.
					gamePlayScript.instance.stoneMinNumber = 3300;
					gamePlayScript.instance.stoneMaxNumber = 3450;
					gamePlayScript.instance.stoneRepeatingFactor = 6;
					gamePlayScript.instance.stoneSplittingFactor = 2;
					gamePlayScript.instance.stoneNextSplittingFactor = 3450;
					return;
				}
	}
}
