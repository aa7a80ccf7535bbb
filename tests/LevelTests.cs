// The jobs of hitting stones, collecting coins, losing, a second chance and finishing a level.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Each test starts a level with Playing, given saved prefs as name=value texts, drives it with
/// shots and scripted steps, then checks objects, texts, bars, prefs and the log.
/// </summary>
public class LevelTests
{
    [Fact]
    public void A_bullet_breaks_the_smallest_stone_filling_the_bar_and_dropping_coins()
    {
        using var play = Playing();
        var stone = play.Obj("stone(Clone)");
        play.Shoot();
        Assert.Equal(("1", 1), (play.Text("bulletHittingText"), Pref("bulletHittingText")));
        // The effect is picked by the tag's position in stoneTags, so each tag has its own
        // particle system at the same index.
        Assert.True(Game.stoneParticles[Game.stoneTags.IndexOf(stone.tag)].isPlaying);
        // The break takes a second: only then is the stone inactive, the bar filled by 0.3 and a
        // coin dropped.
        play.Run("wait 1");
        Assert.False(stone.activeSelf);
        Assert.Equal(0.3f, play.Fill("levelCompletedBar"), 2);
        Assert.Equal(1, play.Count("coin1(Clone)"));
        Assert.Equal(0, Game.stonesCounter);
    }

    [Fact]
    public void A_bigger_stone_loses_the_fire_power_and_at_0_splits_in_two_that_break_in_turn()
    {
        // The prefs set levels 5 and 6 and a fire power of 4; the stone's health is not fixed, so
        // it is read from its label.
        using var play = Playing("isFirstTime=1", "leftLevelNumber=5", "rightLevelNumber=6", "isGameStartFirstTime=1",
            "firePower=4", "fireSpeedPower=6", "firingSpeed=0.3", "coinsEarningPower=1");
        var value = play.Obj("stone(Clone)").transform.GetChild(0).GetChild(0).GetComponent<Text>();
        int health = int.Parse(value.text);
        play.Shoot();
        Assert.Equal((health - 4).ToString(), value.text);
        // Shots needed are health / 4 rounded up, (health + 3) / 4 in integer division, less the
        // one already fired; health 10 gives 13 / 4 = 3, two of them here.
        for (int i = 1; i < (health + 3) / 4; i++) play.Shoot();
        Assert.Equal(2, play.Count("stone(Clone)"));
        // Sorting the tags of the two active colliders makes the check independent of object
        // order.
        Assert.Equal(new[] { "leftChild", "rightChild" }, UnityStandIn.Engine.Objects.Where(o => o.name == "stoneCollider" && o.activeInHierarchy).Select(o => o.tag).OrderBy(t => t));
        // Splitting adds nothing to the bar; breaking a child adds the same 0.3 as a whole
        // smallest stone.
        Assert.Equal(0f, play.Fill("levelCompletedBar"));
        play.Shoot("stoneCollider#1").Run("wait 1");
        Assert.Equal(0.3f, play.Fill("levelCompletedBar"), 2);
    }

    [Fact]
    public void Coin_power_16_drops_three_coins()
    {
        using var play = Playing("isGameStartFirstTime=1", "fireSpeedPower=6", "firingSpeed=0.3", "firePower=1", "coinsEarningPower=16").Shoot();
        Assert.Equal(3, Enumerable.Range(1, 5).Sum(i => play.Count($"coin{i}(Clone)")));
    }

    [Fact]
    public void A_coin_touching_the_shooter_adds_its_reward()
    {
        using var play = Playing().Shoot().Run("hit coin player");
        // The dropped coin touching the player adds its reward of 5 to the shown and saved score.
        Assert.Equal(("5", 5), (play.Text("pointsText"), Pref("myCurrentScore")));
        Assert.Equal("+$5", play.Text("coinText1(Clone)"));
    }

    [Fact]
    public void Over_999_coins_the_shown_score_gains_10_more()
    {
        using var play = Playing("myCurrentScore=1000", "isUpgraded=1").Shoot().Run("hit coin player");
        // 1000 + 5 = 1005 is saved, but the text shows 1015 abbreviated as 1.02K.
        Assert.Equal(1005, Pref("myCurrentScore"));
        Assert.Equal("1.02K", play.Text("pointsText"));
    }

    [Fact]
    public void Stones_hitting_the_ground_throw_particles_and_shake_the_canvas_and_walls_hold_them()
    {
        using var play = Playing().Run("hit stoneCollider bottomBoundary");
        string tag = play.Obj("stone(Clone)").tag;
        Assert.True(play.Active($"Particles/{tag}GroundHit(Clone)"));
        // The hit shakes canvasPanel with an iTween; 0.6 s later the tween is gone and the z
        // rotation is back to 0.
        Assert.NotNull(Game.canvasPanel.GetComponent<iTween>());
        play.Run("wait 0.6");
        Assert.Null(Game.canvasPanel.GetComponent<iTween>());
        Assert.Equal(0f, Game.canvasPanel.transform.localRotation.eulerAngles.z, 3);

        // Touching a wall makes both colliders solid; leaving it turns both back into triggers.
        play.Run("hit stoneCollider leftBoundary");
        Assert.False(play.Get<CircleCollider2D>("stoneCollider").isTrigger || play.Get<BoxCollider2D>("leftBoundary").isTrigger);
        play.Run("exit stoneCollider leftBoundary");
        Assert.True(play.Get<CircleCollider2D>("stoneCollider").isTrigger && play.Get<BoxCollider2D>("leftBoundary").isTrigger);
    }

    [Fact]
    public void After_game_over_stones_reaching_the_ground_stop_for_a_second()
    {
        // Offline a loss goes straight to game over; the 2.7 s wait brings a second stone, so one
        // stone ends the game and the other reaches the ground.
        using var play = Playing().Run("offline", "wait 2.7", "hit stoneCollider#1 player", "wait 0.02", "hit stoneCollider#2 bottomBoundary", "wait 0.02");
        var bodies = Game.canvasPanelObj.transform.GetComponentsInChildren<Rigidbody2D>();
        Assert.Equal(2, bodies.Length);
        Assert.All(bodies, body => Assert.False(body.simulated));
        play.Run("wait 1");
        Assert.All(bodies, body => Assert.True(body.simulated));
    }

    [Fact]
    public void Game_over_offline_shows_the_score_and_high_score_and_every_second_end_an_interstitial()
    {
        // One shot scores 1, so the offline game over shows score and high score 1; only the
        // second end brings the interstitial.
        using var play = Playing().Run("wait 2.7").Shoot("stoneCollider#1").Run("offline", "hit stoneCollider player", "wait 0.5");
        Assert.True(Game.gameOverDialog.activeSelf);
        Assert.Equal(("1", "1", 1), (UI_Manager.instance.gameScoreText.text, UI_Manager.instance.highScoreText.text, Pref("highScore")));
        Assert.Equal("death1", play.Get<Animator>("shooter1").runtimeAnimatorController.name);
        Assert.DoesNotContain("Advertisement.Show", play.Log);
        play.Run("click restartBtn", "wait 1", "hit stoneCollider player", "wait 0.5");
        Assert.Equal(("0", "1"), (UI_Manager.instance.gameScoreText.text, UI_Manager.instance.highScoreText.text));
        Assert.Contains("Advertisement.Show: video", play.Log);
    }

    [Fact]
    public void Game_over_online_offers_a_second_chance_that_counts_down_to_the_panel()
    {
        // Online a loss opens the second chance; 1.3 s in, the video button's fill lies between
        // full and empty as it counts down.
        using var play = Playing().Run("hit stoneCollider player", "wait 1.3");
        Assert.True(Game.secondChanceDialog.activeSelf && !Game.gameOverDialog.activeSelf);
        float fill = play.Fill("secondChaceVideoBtn");
        Assert.InRange(fill, 0.01f, 0.99f);
        play.Run("wait 10");
        Assert.True(!Game.secondChanceDialog.activeSelf && Game.gameOverDialog.activeSelf);
        // A countdown that runs out leaves skipCounter at 2, where the skip button in a later test
        // leaves 1.
        Assert.Equal(2, GameManager.skipCounter);
    }

    [Fact]
    public void The_second_chance_video_restarts_the_level_keeping_bar_and_hits()
    {
        using var play = Playing().Shoot().Run("wait 2.7", "hit stoneCollider player", "wait 0.5", "click secondChaceVideoBtn", "wait 0.1");
        Assert.Contains("Advertisement.Show: rewardedVideo", play.Log);
        // The rewarded video restarts the level keeping bar 0.3 and hit count 1; a second loss
        // then goes to game over.
        Assert.Equal(0.3f, play.Fill("levelCompletedBar"), 2);
        Assert.Equal("1", play.Text("bulletHittingText"));
        Assert.True(Game.ControlFreakController.activeSelf);
        play.Run("wait 2", "hit stoneCollider player", "wait 0.5");
        Assert.True(Game.gameOverDialog.activeSelf);
    }

    [Fact]
    public void A_skipped_second_chance_video_ends_the_run_and_a_restart_starts_afresh()
    {
        // ad skipped makes the second chance video count as skipped, so the run ends and a restart
        // resets both.
        using var play = Playing().Shoot().Run("wait 2.7", "ad skipped", "hit stoneCollider player", "wait 0.5", "click secondChaceVideoBtn", "wait 0.1");
        Assert.True(Game.gameOverDialog.activeSelf);
        play.Run("click restartBtn", "wait 1");
        Assert.Equal((0f, "0"), (play.Fill("levelCompletedBar"), play.Text("bulletHittingText")));
    }

    [Fact]
    public void Skipping_the_second_chance_opens_the_panel()
    {
        using var play = Playing().Run("hit stoneCollider player", "wait 0.5", "click secondChanceSkipBtn", "wait 0.1");
        Assert.True(!Game.secondChanceDialog.activeSelf && Game.gameOverDialog.activeSelf);
        play.Run("wait 10");
        Assert.Equal(1, GameManager.skipCounter);
    }

    /// <summary>
    /// Sets skipCounter to the earlier ends, then breaks four smallest stones, a shot and 0.7 s
    /// each: 4 × 0.3 = 1.2 fills the bar.
    /// </summary>
    static Play CompleteLevel1(int endsBefore, params string[] saved)
    {
        var play = Playing(saved);
        GameManager.skipCounter = endsBefore;
        for (int i = 0; i < 4; i++) play.Shoot().Run("wait 0.7");
        return play;
    }

    [Fact]
    public void A_full_bar_completes_the_level_and_saves_the_next_numbers()
    {
        using var play = CompleteLevel1(0);
        Assert.True(Game.levelCompletedDialog.activeSelf);
        // The saved level numbers advance from 1 and 2 to 2 and 3, and the player's collider is
        // disabled.
        Assert.Equal((2, 3), (Pref("leftLevelNumber"), Pref("rightLevelNumber")));
        Assert.False(play.Get<PolygonCollider2D>("player").enabled);
        Assert.DoesNotContain("Advertisement.Show", play.Log);
        Assert.False(Game.rateUsDialog.activeSelf);
    }

    /// <summary>
    /// Counting this end, totals are 2, 3 and 6: 2 is even and shows the ad, 3 is an odd three and
    /// opens rate us, 6 is both but shows only the ad.
    /// </summary>
    [Theory]
    [InlineData(1, true, false)]
    [InlineData(2, false, true)]
    [InlineData(5, true, false)]
    public void Level_ends_bring_an_interstitial_on_even_counts_and_rate_us_on_other_threes(int endsBefore, bool interstitial, bool rateUs)
    {
        using var play = CompleteLevel1(endsBefore);
        Assert.Equal(interstitial, play.Log.Contains("Advertisement.Show: video"));
        Assert.Equal(rateUs, Game.rateUsDialog.activeSelf);
    }

    [Fact]
    public void Next_level_plays_level_2_at_once()
    {
        using var play = CompleteLevel1(0).Run("click nextLevelBtn", "wait 0.5");
        Assert.Equal(("2", "3"), (Game.leftLevelNumber.text, Game.rightLevelNumber.text));
        Assert.Equal((1, 3), (Game.stoneMinNumber, Game.stoneMaxNumber));
        // The hit count 4 is carried from the four shots of level 1.
        Assert.Equal("4", play.Text("bulletHittingText"));
        Assert.True(Game.ControlFreakController.activeSelf && Game.levelBarPanel.activeSelf);
    }

    [Fact]
    public void Restarting_a_completed_level_with_1000_coins_lowers_the_saved_numbers_once_and_reloads()
    {
        using var play = CompleteLevel1(0, "myCurrentScore=1000", "isUpgraded=1").Run("click restartLevelBtn", "wait 0.5");
        Assert.Equal(("1", "2"), (Game.leftLevelNumber.text, Game.rightLevelNumber.text));
        // Splitting the log into 3 parts means scene 2 was loaded twice.
        Assert.Equal(3, play.Log.Split("Loaded scene 2").Length);
        Assert.True(Game.ControlFreakController.activeSelf);
    }

    [Fact]
    public void A_stone_of_2000_or_more_splits_and_a_child_with_a_K_label_breaks_and_fills_the_bar()
    {
        // At levels 38 and 39 one shot with fire power 2500 splits the stone; each child's label
        // is its collider's third child and ends in K.
        using var play = Playing("isFirstTime=1", "leftLevelNumber=38", "rightLevelNumber=39", "isGameStartFirstTime=1",
            "firePower=2500", "fireSpeedPower=6", "firingSpeed=0.3", "coinsEarningPower=1").Shoot();
        Assert.Equal(2, play.Count("stone(Clone)"));
        Assert.EndsWith("K", play.Obj("stoneCollider#1").transform.GetChild(2).GetComponent<Text>().text);
        play.Shoot("stoneCollider#1").Run("wait 0.5");
        // A child broken at this level fills 0.1 of the bar, against 0.3 at level 1.
        Assert.Equal(0.1f, play.Fill("levelCompletedBar"), 2);
    }

    [Fact]
    public void Home_goes_back_to_the_menu()
    {
        // With 2.5 million coins, an offline loss and the home button leave restart mode, hide the
        // controls and show the play button again.
        using var play = Playing("myCurrentScore=2500000", "isUpgraded=1").Run("hit stoneCollider player", "offline", "wait 0.5", "click gameOverHomeBtn", "wait 1");
        Assert.False(GameManager.isGameRestart);
        Assert.False(Game.ControlFreakController.activeSelf);
        Assert.True(Game.playBtn.transform.localScale.x > 0);
    }
}
