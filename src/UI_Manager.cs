/*
 * Drives the game's menu and dialog buttons: shop purchases, upgrade panels, sound and settings
 * toggles, pause, rate-us, level restarts and the Escape quit dialog. Handlers reach shared game
 * state through the static instances of gamePlayScript, SwipeDetector, ShowAdd and GameManager.
 * Coins, sound and unlocks persist in PlayerPrefs. A purchase takes two calls in order: a buy
 * button stores the item price in lockedItemPrice, then a confirmation handler spends it. Panels
 * animate with iTween and coroutines on scaled time, so they stall while pause holds
 * Time.timeScale at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UI_Manager : MonoBehaviour {
	/// <summary>
	/// Set in Awake; a later Awake on another UI_Manager replaces it.
	/// </summary>
	public static UI_Manager instance;

	public List<GameObject> Bottom_UIButtons;
	public List<GameObject> top_UIButtons;
	public List<GameObject> settingsBtn;
	public GameObject settingsButton;
	public GameObject pasueDialog;

	/// <summary>
	/// True while the settings buttons are shown; only settingsBtnFun toggles it.
	/// </summary>
	bool settingFlag;

	public GameObject soundObject;

	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	/// <summary>
	/// True when the next sound press turns sound on; Start sets it true when the stored soundValue
	/// is 0.
	/// </summary>
	public bool soundFlag;

	public string rateUsURL;

	public List<GameObject> rateUsHearts;

	public Text gameScoreText;
	public Text highScoreText;

	public GameObject fireSpeedPanel;
	public GameObject firePowerPanel;
	public GameObject coinsEarningPanel;

	public bool upgradeFlag;

	public GameObject gameQuitDialog;

	/// <summary>
	/// Gates the Escape handler so the quit dialog opens once; Escape clears it, and
	/// noBtnQuitDialog and backBtnFun set it again.
	/// </summary>
	bool quitFlag=true;
	/// <summary>
	/// Shared by both shop flows: it holds the price from the last buy button pressed until a
	/// confirmation handler reads it.
	/// </summary>
	public int lockedItemPrice;

	public GameObject inAppsDialog;

	[Header("Upgrades")]

	public GameObject fireSpeedBarGameObject;
	public GameObject firePowerBarGameObject;
	public GameObject coinEarningBarGameObject;

	[Header("In-Apps")]
	public Button watchVideoBtn;
	public bool isWatchVideoForFreeCoins;
	public bool isWatchVideoForDouble;
	public GameObject inAppsPleaseWaitPanel;
	
	#region Awake
	void Awake () {
		instance = this;
	}
	#endregion

	// Use this for initialization
	void Start () {
		// A missing key reads as 0, so on a first launch soundFlag is also true.
		soundFlag = PlayerPrefs.GetInt("soundValue") == 0;
		quitFlag = true;
	}

	public void showRewardedVideoForFreeCoins()
	{ 
		// Both checks must pass; otherwise the internet panel opens, even when the network is up
		// and only the ad is not ready.
		if(Application.internetReachability != NetworkReachability.NotReachable && ShowAdd.Instance.IsRewardedAdAvailable ())
		{ 
			isWatchVideoForFreeCoins = true;
			ShowAdd.Instance.ShowRewardedVideoForFreeCoins ();
		}
		else
		{
			gamePlayScript.instance.internetPanelDialog.SetActive(true);
		}
	}

	public void buyCoinsBtn()
	{
		gamePlayScript.instance.excuseDialog.SetActive(false);
		inAppsBtn ();
	}

	public void inAppsBtn()
	{
		gamePlayScript.instance.pointsText.color=new Color(255,255,255,255);
		gamePlayScript.instance.gameStartParticles.Play();
		inAppsDialog.SetActive(true);
	}


	public void Environments_buyBtnFun(Text text)
	{
		SwipeDetector.instance.isTouchDisable=false;
		gamePlayScript.instance.warningDialog_Environments.SetActive(true);
		// int.Parse throws on price text that is not a plain integer, so the label must hold the
		// raw number.
		lockedItemPrice=int.Parse(text.text);
	}

	public void Players_buyBtnFun(Text text)
	{
		SwipeDetector.instance.isTouchDisable=false;
		gamePlayScript.instance.warningDialog_Players.SetActive(true);
		lockedItemPrice=int.Parse(text.text);
	}

	public void buyBtnConfirmation_Environments()
	{
		int coins=PlayerPrefs.GetInt("myCurrentScore");

		// Example: 500 coins and a price of 300 leave 200 stored and shown abbreviated; with 200
		// coins the excuse dialog opens instead and nothing is spent.
		if(coins>=lockedItemPrice)
		{
			gamePlayScript.instance.warningDialog_Environments.SetActive(false);
			coins-=lockedItemPrice;	
			PlayerPrefs.SetInt("myCurrentScore",coins);	
			gamePlayScript.instance.pointsText.text=gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(coins);
			// Hides the image on child 1, stores a 1 under the item's GameObject name and retags
			// the item unlock, so this depends on the child order and on unique item names.
			gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].transform.GetChild(1).gameObject.GetComponent<Image>().enabled=false;
			PlayerPrefs.SetInt(gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].name,1);
			gamePlayScript.instance.backGrounds[gamePlayScript.instance.index].tag="unlock";
			StartCoroutine(SwipeDetector.instance.applyingTheme ());
		}
		else
		{
			SwipeDetector.instance.isTouchDisable=false;
			gamePlayScript.instance.warningDialog_Environments.SetActive(false);
			gamePlayScript.instance.excuseDialog.SetActive(true);
		}
	}

	public void buyBtnConfirmation_Players()
	{
		int coins=PlayerPrefs.GetInt("myCurrentScore");

		if(coins>=lockedItemPrice)
		{
			gamePlayScript.instance.warningDialog_Players.SetActive(false);
			coins-=lockedItemPrice;	
			PlayerPrefs.SetInt("myCurrentScore",coins);	
			gamePlayScript.instance.pointsText.text=gamePlayScript.AbbrevationUtility.AbbreviateNumber_float(coins);
			// Applies the same unlock steps as the environment flow to the selected player.
			gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].transform.GetChild(1).gameObject.GetComponent<Image>().enabled=false;
			PlayerPrefs.SetInt(gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].name,1);
			gamePlayScript.instance.players[gamePlayScript.instance.playerIndex].tag="unlock";
			StartCoroutine(SwipeDetector.instance.applyingCharacter ());
		}
		else
		{
			SwipeDetector.instance.isTouchEnable=false;
			gamePlayScript.instance.warningDialog_Players.SetActive(false);
			gamePlayScript.instance.excuseDialog.SetActive(true);
		}
	}

	public void fireSpeedUpgradeFun()
	{
		// Hides the popup close button while an upgrade panel is up; closeUpgragePanels decides
		// whether to show it again.
		gamePlayScript.instance.popUpCloseBtn.SetActive(false);
		upgradeFlag=true;
		fireSpeedPanel.SetActive(true);
		iTween.MoveTo(fireSpeedPanel, iTween.Hash("y", 418f, "time", 0.5f, "easeType", iTween.EaseType.linear, "islocal",true));

		foreach(GameObject obj in Bottom_UIButtons)
		{
			// Removing the iTween first stops the looping pulse that closeUpgradePanels starts,
			// which would otherwise override the zero scale.
			Destroy (obj.GetComponent<iTween> ());
			obj.transform.localScale=new Vector2(0,0);
		}
	}

	public void firePowerUpgradeFun()
	{
		gamePlayScript.instance.popUpCloseBtn.SetActive(false);
		upgradeFlag=true;
		firePowerPanel.SetActive(true);
		iTween.MoveTo(firePowerPanel, iTween.Hash("y", 418f, "time", 0.5f, "easeType", iTween.EaseType.linear, "islocal",true));

		foreach(GameObject obj in Bottom_UIButtons)
		{
			Destroy (obj.GetComponent<iTween> ());
			obj.transform.localScale=new Vector2(0,0);
		}
	}

	public void coinsUpgradeFun()
	{
		gamePlayScript.instance.popUpCloseBtn.SetActive(false);
		upgradeFlag=true;
		coinsEarningPanel.SetActive(true);
		iTween.MoveTo(coinsEarningPanel, iTween.Hash("y", 418f, "time", 0.5f, "easeType", iTween.EaseType.linear, "islocal",true));

		foreach(GameObject obj in Bottom_UIButtons)
		{
			Destroy (obj.GetComponent<iTween> ());
			obj.transform.localScale=new Vector2(0,0);
		}
	}

	public void soundBtnFun()
	{
		// A stored soundValue of 1 means on and 0 means off; each press flips the flag, icon,
		// stored value and global volume together.
		if(soundFlag)
		{
			PlayerPrefs.SetInt("soundValue",1);

			soundObject.GetComponent<Image> ().sprite = soundOnSprite;
			AudioListener.volume=1;
			soundFlag=false;
		}
		else if(!soundFlag)
		{
			PlayerPrefs.SetInt("soundValue",0);

			soundObject.GetComponent<Image> ().sprite = soundOffSprite;
			AudioListener.volume=0;
			soundFlag=true;
		}
	}

	public void settingsBtnFun()
	{
		if(!settingFlag)
		{
			foreach(GameObject obj in settingsBtn)
			{
				obj.SetActive(true);
			}

			// Needs at least four settings buttons; they drop to local y -240 through -690, spaced
			// 150 apart.
			iTween.MoveTo(settingsBtn[0], iTween.Hash("y", -240f, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "islocal",true));
			iTween.MoveTo(settingsBtn[1], iTween.Hash("y", -390f, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "islocal",true));
			iTween.MoveTo(settingsBtn[2], iTween.Hash("y", -540f, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "islocal",true));
			iTween.MoveTo(settingsBtn[3], iTween.Hash("y", -690f, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "islocal",true));
			settingFlag=true;
		}
		else
		{
			foreach(GameObject obj in settingsBtn)
			{
				obj.SetActive(false);
				// Moving the buttons back to the settings button's position makes the next open
				// animate outward from it.
				obj.transform.position=settingsButton.transform.position;
			}
			settingFlag=false;
		}
	}

	IEnumerator shakeRotation()
	{
		foreach(GameObject obj in top_UIButtons)
		{
			iTween.ShakeRotation(obj, iTween.Hash("z", 8f, "time", 0.2f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"islocal",true));
		}

		yield return new WaitForSeconds(0.5f);
		foreach(GameObject obj in top_UIButtons)
		{
			iTween.Stop(obj);
			obj.transform.localRotation=Quaternion.Euler(0,0,0);
		}

		yield return new WaitForSeconds(2);

		StartCoroutine(shakeRotation());
	}

	public void pauseBtnFun()
	{
		pasueDialog.SetActive(true);
		// Scaled-time coroutines and tweens freeze until resumeBtn restores timeScale to 1.
		Time.timeScale=0;
	}

	public void rateUsBtn(GameObject obj)
	{
		obj.SetActive(true);
		StartCoroutine(showHearts());
	}

	public void rateUsClickBtn(GameObject obj)
	{
		obj.SetActive(false);
		// Resets the hearts to zero scale so showHearts grows them again next time.
		foreach(GameObject rateusHeart in rateUsHearts)
		{
			rateusHeart.transform.localScale=new Vector2(0,0);
		}

		Application.OpenURL(rateUsURL);
	}
	
	IEnumerator showHearts()
	{
		foreach(GameObject item in rateUsHearts)
		{
			// Each heart starts 0.1 s after the previous one; with five hearts, the particles play
			// after 0.5 s.
			iTween.ScaleTo(item, iTween.Hash("x", 0.35f, "y",0.35f,"time", 1f, "easeType", iTween.EaseType.easeOutElastic, "islocal",true));
			yield return new WaitForSeconds(0.1f);
		}

		gamePlayScript.instance.gameStartParticles.Play();
	}

	public void backBtnFun(GameObject obj)
	{
		obj.SetActive(false);
		quitFlag=true;
		SwipeDetector.instance.isTouchDisable=true;

		foreach(GameObject rateusHeart in rateUsHearts)
		{
			rateusHeart.transform.localScale=new Vector2(0,0);
		}
	}

	public void resumeBtn()
	{
		pasueDialog.SetActive(false);
		
		Time.timeScale=1;
	}

	IEnumerator closeUpgradePanels()
	{
		upgradeFlag=false;
		iTween.MoveTo(firePowerPanel, iTween.Hash("y", 0f, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal",true));
		iTween.MoveTo(coinsEarningPanel, iTween.Hash("y", 0f, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal",true));
		iTween.MoveTo(fireSpeedPanel, iTween.Hash("y", 0f, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal",true));

		// The 0.3 s wait outlasts the 0.2 s slide, so the panels deactivate only after they reach
		// y 0.
		yield return new WaitForSeconds(0.3f);

		firePowerPanel.SetActive(false);
		coinsEarningPanel.SetActive(false);
		fireSpeedPanel.SetActive(false);

		foreach(GameObject obj in Bottom_UIButtons)
		{
			// Buttons settle elastically at 0.18, then pulse between 0.18 and 0.195 for as long as
			// the loop runs.
			iTween.ScaleTo(obj, iTween.Hash("x", 0.18f, "y", 0.18f, "time", 0.5f, "easeType",iTween.EaseType.easeOutElastic, "islocal",true));
		}
		yield return new WaitForSeconds(0.5f);

		foreach(GameObject obj in Bottom_UIButtons)
		{
			iTween.ScaleTo(obj, iTween.Hash("x", 0.195f, "y",0.195f, "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong,"islocal",true));
		}
	}

	public void restartTheGame()
	{
		GameManager.isGameRestart=true;
		int score=int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(gamePlayScript.instance.pointsText.text));

		PlayerPrefs.SetInt("gameScore",0);
		Application.LoadLevel("gamePlayScene");
	}


	public void restartCompletedLevel()
	{
		// Steps both stored level counters back by one, for example from 5 to 4, before reloading
		// with gameScore cleared.
		PlayerPrefs.SetInt("leftLevelNumber",PlayerPrefs.GetInt("leftLevelNumber")-1);
		PlayerPrefs.SetInt("rightLevelNumber",PlayerPrefs.GetInt("rightLevelNumber")-1);

		int score=int.Parse(gamePlayScript.AbbrevationUtility.AbbreviateNumber_string(gamePlayScript.instance.pointsText.text));

		PlayerPrefs.SetInt("gameScore",0);
		GameManager.isGameRestart=true;
		Application.LoadLevel("gamePlayScene");
	}

	public void nextLevelFun()
	{
		// Static flags outlive the scene load, so the reloaded gamePlayScene can read them.
		GameManager.isGameRestart=true;
		GameManager.isNextLevelStarted=true;
		Application.LoadLevel("gamePlayScene");
	}

	public void quitApplication()
	{
		Application.Quit();
	}

	public void noBtnQuitDialog(GameObject obj)
	{
		obj.SetActive(false);
		quitFlag=true;
		gamePlayScript.instance.resumeAllStoneClones_ForPowerUp();
	}

	public void closeUpgragePanels()
	{
		// Shows the close button hidden by the upgrade handlers again only when a popup is open.
		if(gamePlayScript.instance.isPopUpOpen)
		{
			gamePlayScript.instance.popUpCloseBtn.SetActive(true);
		}
		else
		{
			gamePlayScript.instance.popUpCloseBtn.SetActive(false);
		}

		StartCoroutine(closeUpgradePanels());
	}

	void Update() 
	{
		// GetKey is true on every frame the key is held, so quitFlag limits this to one opening;
		// the stone clones stay stopped until noBtnQuitDialog resumes them.
		if(Input.GetKey(KeyCode.Escape)&& quitFlag)
		{
			quitFlag=false;
			gameQuitDialog.SetActive(true);
			gamePlayScript.instance.stopAllStoneClones_ForPowerUp();
			gamePlayScript.instance.gameStartParticles.Play();
		}
	}
}
