// The jobs of the menu, dialogs, shop, ads, sharing and decorations.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Each test opens the menu with Menu or a level with Playing, given saved prefs, and runs clicks,
/// keys, touches, mouse steps and waits.
/// </summary>
public class MenuTests
{
    static Transform Bar(string panel) => Host.Find(panel + "/" + panel + "Bar").transform;
    /// <summary>
    /// The text under the bar's second child holds the next upgrade price.
    /// </summary>
    static string Price(string panel) => Bar(panel).GetChild(1).GetChild(0).GetComponent<Text>().text;

    /// <summary>
    /// Rows give button, panel, power pref, its raised value, next price and expected firing speed;
    /// only the fire speed row expects other than 0.3.
    /// </summary>
    [Theory]
    [InlineData("fireSpeedBtn", "fireSpeedPanel", "fireSpeedPower", 7, "100", 0.249f)]
    [InlineData("firePowerBtn", "firePowerPanel", "firePower", 2, "120", 0.3f)]
    [InlineData("coinsBtn", "coinsEarningPanel", "coinsEarningPower", 2, "140", 0.3f)]
    public void An_upgrade_with_enough_coins_spends_them_and_raises_its_power_and_bar(string open, string panel, string power, int raised, string nextPrice, float firingSpeed)
    {
        // After 0.6 s the opened panel rests at y = 418.
        using var play = Menu("myCurrentScore=500", "isUpgraded=1").Run($"click {open}", "wait 0.6");
        Assert.Equal(418f, play.Obj(panel).transform.localPosition.y, 1);
        // The price is read from the label, so the coins left are 500 minus whatever it shows.
        int price = int.Parse(Price(panel));
        play.Run($"click {panel}UpgradeBtn");
        Assert.Equal((500 - price, raised), (Pref("myCurrentScore"), Pref(power)));
        Assert.Equal(firingSpeed, Game.firingSpeed, 3);
        Assert.Equal(nextPrice, Price(panel));
        // The button is off right after a purchase and on again 0.3 s later, when the bar shows
        // one step of 0.05, one twentieth.
        Assert.False(play.Get<Button>($"{panel}UpgradeBtn").interactable);
        play.Run("wait 0.3");
        Assert.Equal(0.05f, Bar(panel).GetChild(0).GetChild(0).GetComponent<Image>().fillAmount, 2);
        Assert.True(play.Get<Button>($"{panel}UpgradeBtn").interactable);
        // Closing hides the panel within 0.9 s and the first bottom button has grown back above a
        // scale of 0.1.
        play.Run($"click {panel}CloseBtn", "wait 0.9");
        Assert.False(play.Active(panel));
        Assert.True(UI_Manager.instance.Bottom_UIButtons[0].transform.localScale.x > 0.1f);
    }

    [Fact]
    public void The_last_upgrade_step_disables_the_button_and_too_few_coins_open_the_excuse()
    {
        // With getFirePowerIndex at 19 the purchase is the last step: power 20 becomes 21 and 5000
        // − 3800 = 1200 coins are spent.
        using (var play = Menu("myCurrentScore=5000", "isUpgraded=1", "getFirePowerIndex=19", "isGameStartFirstTime=1", "firePower=20")
            .Run("click firePowerBtn", "click firePowerPanelUpgradeBtn", "wait 0.3"))
        {
            // After the last step the price is empty and the button and price image stay off past
            // the usual 0.3 s.
            Assert.Equal(("", 21, 3800), (Price("firePowerPanel"), Pref("firePower"), Pref("myCurrentScore")));
            Assert.False(play.Get<Button>("firePowerPanelUpgradeBtn").interactable);
            Assert.False(Bar("firePowerPanel").GetChild(1).GetComponent<Image>().enabled);
        }
        // With 10 coins the fire speed purchase opens the excuse dialog and changes neither coins
        // nor power.
        using (var poor = Menu("myCurrentScore=10").Run("click fireSpeedBtn", "click fireSpeedPanelUpgradeBtn"))
        {
            Assert.True(Game.excuseDialog.activeSelf);
            Assert.Equal((10, 6), (Pref("myCurrentScore"), Pref("fireSpeedPower")));
        }
    }

    [Fact]
    public void The_power_up_pop_up_freezes_the_stones_and_closing_it_resumes_them()
    {
        using var play = Playing().Run("click popUpOpenBtn");
        var body = play.Get<Rigidbody2D>("stone(Clone)");
        // The open pop-up pauses the stone's body, clears instantiateFlag and hides the game
        // controller; closing restores all three.
        Assert.False(body.simulated || Game.instantiateFlag || Game.gameControllerPrefab.activeSelf);
        Assert.True(play.Active("popUpCloseBtn"));
        play.Run("click popUpCloseBtn");
        Assert.True(body.simulated && Game.instantiateFlag && Game.gameControllerPrefab.activeSelf);
        Assert.True(play.Active("popUpOpenBtn"));
    }

    [Fact]
    public void Pause_freezes_time_until_resume()
    {
        using var play = Playing().Run("click pauseBtn", "wait 1");
        Assert.True(UI_Manager.instance.pasueDialog.activeSelf);
        // While paused timeScale is 0 and a second of waiting spawns no stone; after resuming, 3 s
        // bring a second one.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, play.Count("stone(Clone)"));
        play.Run("click resumeBtn", "wait 3");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, play.Count("stone(Clone)"));
    }

    [Fact]
    public void Sound_saved_off_turns_on_then_off_and_is_saved()
    {
        // Saved off, one click turns sound on: pref 1, listener volume 1 and the soundOn sprite; a
        // second click reverses all three.
        using var play = Menu("soundValue=0").Run("click settingsButton", "click soundBtn");
        Assert.Equal((1, 1f, "soundOn"), (Pref("soundValue"), AudioListener.volume, play.Get<Image>("soundBtn").sprite.name));
        play.Run("click soundBtn");
        Assert.Equal((0, 0f, "soundOff"), (Pref("soundValue"), AudioListener.volume, play.Get<Image>("soundBtn").sprite.name));
    }

    [Fact]
    public void Settings_fan_out_and_fold()
    {
        using var play = Menu().Run("click settingsButton", "wait 0.6");
        // The four buttons fan out 150 apart, from −240 to −690 rounded; a second click hides them
        // at the settings button's position.
        Assert.Equal(new[] { -240f, -390f, -540f, -690f }, UI_Manager.instance.settingsBtn.ConvertAll(b => (float)System.Math.Round(b.transform.localPosition.y)));
        play.Run("click settingsButton");
        Assert.All(UI_Manager.instance.settingsBtn, b => Assert.False(b.activeSelf));
        Assert.All(UI_Manager.instance.settingsBtn, b => Assert.Equal(UI_Manager.instance.settingsButton.transform.position, b.transform.position));
    }

    [Fact]
    public void Rate_us_shows_hearts_opens_the_store_and_goes_back()
    {
        using var play = Menu().Run("click settingsButton", "click rateUsBtn", "wait 1.5");
        Assert.All(UI_Manager.instance.rateUsHearts, h => Assert.Equal(0.35f, h.transform.localScale.x, 2));
        play.Run("click rateUsClickBtn");
        // Rating opens the store, closes the dialog and resets the hearts to 0; the back button
        // does the same.
        Assert.Contains("Application.OpenURL: market://details?id=com.example.stoneshooter", play.Log);
        Assert.False(Game.rateUsDialog.activeSelf);
        Assert.All(UI_Manager.instance.rateUsHearts, h => Assert.Equal(0f, h.transform.localScale.x));
        play.Run("click rateUsBtn", "wait 0.3", "click rateUsBackBtn");
        Assert.False(Game.rateUsDialog.activeSelf);
        Assert.All(UI_Manager.instance.rateUsHearts, h => Assert.Equal(0f, h.transform.localScale.x));
    }

    [Fact]
    public void Escape_opens_the_quit_dialog_which_stops_stones_until_no_and_quit_ends_the_program()
    {
        using var play = Playing().Run("key Escape", "wait 0.1");
        var body = play.Get<Rigidbody2D>("stone(Clone)");
        Assert.True(UI_Manager.instance.gameQuitDialog.activeSelf);
        // The quit dialog pauses the stone's body; No resumes it and Quit asks the engine to end
        // the program.
        Assert.False(body.simulated);
        play.Run("click noQuitBtn");
        Assert.True(body.simulated && !UI_Manager.instance.gameQuitDialog.activeSelf);
        play.Run("key Escape", "wait 0.1", "click quitBtn");
        Assert.True(UnityStandIn.Engine.QuitRequested);
    }

    [Fact]
    public void Backgrounds_swipe_show_unlock_buttons_and_buying_applies_one()
    {
        using var play = Menu("myCurrentScore=250").Run("click backgroundsBtn", "key B", "wait 0.3");
        // Pressing B shows the second background: pages are 1125 wide, the first moving to −1125
        // as the second reaches 0.
        Assert.Equal((-1125f, 0f), (Game.backGrounds[0].transform.localPosition.x, Game.backGrounds[1].transform.localPosition.x));
        Assert.True(play.Active("backgroundUnlock2") && play.Get<Animator>("backgroundUnlock2").enabled);
        play.Run("click backgroundUnlock2", "click buyEnvironmentBtn");
        // Buying the second background costs 250 − 50 = 200 coins and saves background2; 2.1 s
        // later it applies as EnvironmentIndex 1.
        Assert.Equal((50, 1), (Pref("myCurrentScore"), Pref("background2")));
        Assert.False(Game.backGrounds[1].transform.GetChild(1).GetComponent<Image>().enabled);
        play.Run("wait 2.1");
        Assert.Equal(1, Pref("EnvironmentIndex"));
        Assert.True(play.Active("environment2") && !play.Active("environment1"));

        // A 300-pixel swipe to the left moves the selection to the third background, index 2.
        play.Run("touch began 600 300", "wait 0.02", "touch moved 300 300", "wait 0.3", "touch ended 300 300", "wait 0.1");
        Assert.Equal(2, Game.index);
        // With 50 coins the third cannot be bought: the excuse dialog opens and nothing is saved
        // or spent.
        play.Run("click backgroundUnlock3", "click buyEnvironmentBtn");
        Assert.True(Game.excuseDialog.activeSelf);
        Assert.Equal((0, 50), (Pref("background3"), Pref("myCurrentScore")));

        // Two N presses, each given 2.1 s, take the index from 2 to 0; changeBackgroundsBtn then
        // shows the second environment again.
        play.Run("click excuseCloseBtn", "key N", "wait 2.1", "key N", "wait 2.1");
        Assert.Equal((0, 0), (Game.index, Pref("EnvironmentIndex")));
        Assert.True(play.Active("environment1"));
        play.Run("click changeBackgroundsBtn");
        Assert.True(play.Active("environment2") && !play.Active("environment1"));
    }

    [Fact]
    public void Characters_swipe_and_a_bought_one_is_the_one_that_plays()
    {
        using var play = Menu("myCurrentScore=250").Run("click playersBtn", "key B", "wait 0.3");
        Assert.True(play.Active("characterUnlock2"));
        // Buying the second character also costs 200 coins, and 2.1 s later it is saved as
        // playerIndex 1 and shown instead of shooter1.
        play.Run("click characterUnlock2", "click buyPlayerBtn", "wait 2.1");
        Assert.Equal((50, 1, 1), (Pref("myCurrentScore"), Pref("character2"), Pref("playerIndex")));
        Assert.True(play.Active("shooter2") && !play.Active("shooter1"));
        play.Run("key B", "wait 0.3", "click characterUnlock3", "click buyPlayerBtn");
        Assert.True(Game.excuseDialog.activeSelf);
        Assert.Equal((0, 50), (Pref("character3"), Pref("myCurrentScore")));
        // The bought character is the one the level plays, with its own idle2 animator controller.
        play.Run("click excuseCloseBtn", "click characterCloseBtn", "click playBtn", "wait 1");
        Assert.Equal("shooter2", gameController.instance.shootingPlayer.name);
        Assert.Equal("idle2", play.Get<Animator>("shooter2").runtimeAnimatorController.name);
    }

    [Fact]
    public void Closing_a_selection_panel_ends_its_selection()
    {
        // The swipe runs with only the background panel open; afterwards the second background and
        // the first character both sit at x 0.
        using (var play = Menu().Run("click playersBtn", "click characterCloseBtn", "click backgroundsBtn",
            "touch began 900 900", "wait 0.1", "touch ended 500 900", "wait 0.3"))
            Assert.Equal((0f, 0f), (Game.backGrounds[1].transform.localPosition.x, Game.players[0].transform.localPosition.x));
        // A swipe during play, after closing the background panel, neither shows nor saves the
        // owned second environment.
        using var playing = Menu("background2=1").Run("click backgroundsBtn", "click backgroundCloseBtn", "click playBtn", "wait 1",
            "touch began 600 300", "wait 0.1", "touch moved 200 300", "wait 0.1", "touch ended 200 300", "wait 2.5");
        Assert.True(playing.Active("environment1") && !playing.Active("environment2"));
        Assert.Equal(0, Pref("EnvironmentIndex"));
    }

    [Fact]
    public void The_in_app_dialog_opens_from_its_button_and_from_the_excuse()
    {
        using var play = Menu().Run("click inAppsBtn");
        Assert.True(UI_Manager.instance.inAppsDialog.activeSelf);
        // Without saved coins the coins upgrade opens the excuse dialog, whose buy button swaps it
        // for the in-app dialog.
        play.Run("click inAppsCloseBtn", "click coinsBtn", "click coinsEarningPanelUpgradeBtn");
        Assert.True(Game.excuseDialog.activeSelf);
        play.Run("click buyCoinsBtn");
        Assert.True(!Game.excuseDialog.activeSelf && UI_Manager.instance.inAppsDialog.activeSelf);
    }

    [Fact]
    public void A_finished_free_coins_video_adds_100()
    {
        // A finished free coins video adds 100, 250 to 350, and clears isWatchVideoForFreeCoins.
        using var play = Menu("myCurrentScore=250").Run("click freeCoinsBtn", "wait 0.02");
        Assert.Equal((350, "350"), (Pref("myCurrentScore"), play.Text("pointsText")));
        Assert.False(UI_Manager.instance.isWatchVideoForFreeCoins);
    }

    [Fact]
    public void A_finished_double_coins_video_doubles_the_score_once()
    {
        // Skipping leads to game over, where x2 doubles 150 to 300 in pref, points text and score
        // text, then disables itself.
        using var play = Playing("myCurrentScore=150", "isUpgraded=1")
            .Run("hit stoneCollider player", "wait 0.5", "click secondChanceSkipBtn", "wait 0.05", "click x2Button_gameOver", "wait 0.02");
        Assert.Equal((300, "300", "300"), (Pref("myCurrentScore"), play.Text("pointsText"), UI_Manager.instance.gameScoreText.text));
        Assert.False(play.Get<Button>("x2Button_gameOver").interactable);
    }

    [Theory]
    [InlineData("offline", "ad finished")]
    [InlineData("online", "ad failed")]
    public void Without_a_network_or_an_ad_or_when_the_video_fails_the_internet_panel_opens(string network, string ad)
    {
        // Either case, offline or a failed ad, opens the internet panel and leaves the 250 coins.
        using var play = Menu("myCurrentScore=250").Run(network, ad, "click freeCoinsBtn", "wait 0.02");
        Assert.True(Game.internetPanelDialog.activeSelf);
        Assert.Equal(250, Pref("myCurrentScore"));
    }

    [Fact]
    public void A_skipped_video_gives_nothing()
    {
        using var play = Menu("myCurrentScore=250").Run("ad skipped", "click freeCoinsBtn", "wait 0.02");
        Assert.Equal(250, Pref("myCurrentScore"));
        Assert.False(Game.internetPanelDialog.activeSelf);
    }

    [Fact]
    public void Share_sends_the_name_and_link_in_an_Android_intent()
    {
        using var play = Menu().Run("click settingsButton", "click shareBtn", "click shareBtn");
        // Share is clicked twice and only the last startActivity line in the log is checked.
        string line = play.Log.Split('\n').Last(l => l.StartsWith("startActivity:"));
        // The intent is a chooser over a plain-text ACTION_SEND whose subject is the game's name
        // and whose text is the name, a newline and the link.
        Assert.Contains("createChooser(android.content.Intent() setAction(\"android.content.Intent.ACTION_SEND\") setType(\"text/plain\")", line);
        Assert.Contains("putExtra(\"android.content.Intent.EXTRA_SUBJECT\", \"Stone Shooter\")", line);
        Assert.Contains("putExtra(\"android.content.Intent.EXTRA_TEXT\", \"Stone Shooter\\nhttps://example.com/stone-shooter\")", line);
    }

    [Fact]
    public void Ground_hit_and_stone_break_effects_clean_themselves_up()
    {
        using var play = Playing().Run("hit stoneCollider bottomBoundary").Shoot();
        var thread = play.Obj("stoneBreak(Clone)").GetComponent<ParticleSystem>();
        // Break particles start with emission off and turn it on 0.02 s later; after 1.7 s every
        // ground-hit clone and the break clone are gone.
        Assert.False(thread.enableEmission);
        play.Run("wait 0.02");
        Assert.True(thread.enableEmission && thread.isPlaying);
        play.Run("wait 1.7");
        Assert.Equal(0, play.Count("blueGroundHit(Clone)") + play.Count("orangeGroundHit(Clone)") + play.Count("greenGroundHit(Clone)")
            + play.Count("greyGroundHit(Clone)") + play.Count("pinkGroundHit(Clone)") + play.Count("redGroundHit(Clone)") + play.Count("yellowGroundHit(Clone)"));
        Assert.Equal(0, play.Count("stoneBreak(Clone)"));
    }

    [Fact]
    public void Decorations_turn_and_the_drag_item_follows_the_mouse_and_snaps_back()
    {
        // With no prefs, after 0.5 s the camera is 10 from the origin at x = −10 · sin 15° ≈
        // −2.59, and the splash effect has turned.
        using (var splash = new Play(new string[0]).Run("wait 0.5"))
        {
            var camera = splash.Obj("Main Camera").transform.position;
            Assert.Equal((-10f * Mathf.Sin(15f * Mathf.Deg2Rad), 10f), (camera.x, new Vector3(camera.x, camera.y, camera.z).magnitude), new Near());
            Assert.InRange(splash.Obj("splashEffect").transform.eulerAngles.y, 0.001f, 360f);
        }
        using var play = Menu();
        Vector3 Turn(string name) => play.Obj(name).transform.eulerAngles;
        var (coin, sun, fan) = (Turn("coinIcon").y, Turn("sunRays").z, Turn("fan").y);
        play.Run("wait 0.5");
        // In 0.5 s the coin turns 180°, the sun rays 90° and the fan 20°, that is 360, 180 and 40
        // degrees per second, each within 0.05.
        Assert.Equal((180f, 90f, 20f), (Turn("coinIcon").y - coin, Turn("sunRays").z - sun, Turn("fan").y - fan), new Near());
        // Dragging the mouse 100 pixels right moves the item from x 100 to 200; releasing returns
        // it to (100, 200, 0).
        play.Run("mouse down dragItem 700 1000", "mouse drag dragItem 800 1000");
        Assert.Equal(new Vector3(200, 200, 0), play.Obj("dragItem").transform.position);
        play.Run("mouse up dragItem 800 1000");
        Assert.Equal(new Vector3(100, 200, 0), play.Obj("dragItem").transform.position);
    }

    /// <summary>
    /// Compares float pairs and triples item by item within 0.05; the hash is always 0 so only
    /// Equals decides.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<(float, float)>, System.Collections.Generic.IEqualityComparer<(float, float, float)>
    {
        static bool Close(float a, float b) => System.Math.Abs(a - b) < 0.05f;
        public bool Equals((float, float) a, (float, float) b) => Close(a.Item1, b.Item1) && Close(a.Item2, b.Item2);
        public bool Equals((float, float, float) a, (float, float, float) b) => Close(a.Item1, b.Item1) && Close(a.Item2, b.Item2) && Close(a.Item3, b.Item3);
        public int GetHashCode((float, float) v) => 0;
        public int GetHashCode((float, float, float) v) => 0;
    }

    [Fact]
    public void The_ad_buttons_show_their_placements()
    {
        using var play = Menu().Run("click testAdBtn", "click testAd2Btn", "click rewardedVideoBtn", "wait 0.02");
        // The three buttons log default, rewardedVideo and rewardedVideo in order; dropping
        // carriage returns lets the joined lines match, and the finished rewarded video saves
        // rewarded as 1.
        Assert.Contains("Advertisement.Show: default\nAdvertisement.Show: rewardedVideo\nAdvertisement.Show: rewardedVideo", play.Log.Replace("\r", ""));
        Assert.Equal(1, Pref("rewarded"));
        play.Run("offline", "click rewardedVideoBtn");
        Assert.True(Game.internetPanelDialog.activeSelf);
    }
}
