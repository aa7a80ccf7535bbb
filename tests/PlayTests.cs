// The jobs of starting and playing a level, each driven through the example's scenes and commands.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Every test builds its own Play inside a using block, so each game gets a fresh prefs file.
/// Parallel runs are off at assembly level because GameManager flags, Engine.Output and
/// gamePlayScript.instance are static and shared between games.
/// </summary>
public class PlayTests
{
    [Fact]
    public void Splash_leads_through_loading_to_the_game()
    {
        // An empty saved list still writes the marker line, so the game starts with the marker and
        // no other keys.
        using var play = new Play(new string[0]);
        Assert.True(play.Active("splash"));
        play.Run("wait 1.1");
        Assert.True(play.Active("loading"));
        // The two waits add up to 1.6 s, the same delay Menu uses to reach the menu.
        play.Run("wait 0.5");
        Assert.True(play.Active("GamePlay"));
        // Carriage returns are stripped first, so the check holds whichever newline the writer
        // emits.
        Assert.Contains("Loaded scene 1: loading\nLoaded scene 2: gamePlayScene", play.Log.Replace("\r", ""));
    }

    [Fact]
    public void First_launch_erases_old_data_and_opens_the_menu_on_level_1()
    {
        // A marker other than the scene's means the saved score and shooter index are not kept, so
        // the checks below expect defaults.
        using var play = new Play(new[] { "myCurrentScore=500", "playerIndex=2" }, marker: "old");
        play.Run("wait 1.6");
        Assert.Equal("0", play.Text("pointsText"));
        Assert.Equal(("1", "2"), (Game.leftLevelNumber.text, Game.rightLevelNumber.text));
        Assert.Equal(1, Pref("soundValue"));
        Assert.Equal("soundOn", UI_Manager.instance.soundObject.GetComponent<Image>().sprite.name);
        Assert.True(play.Active("environment1") && play.Active("shooter1") && !play.Active("shooter3"));
        var bar = UI_Manager.instance.fireSpeedBarGameObject.transform;
        // The bar's children are reached by index, so these checks depend on its child order.
        Assert.Equal("50", bar.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("0 %", bar.GetChild(0).GetChild(1).GetComponent<Text>().text);
    }

    [Fact]
    public void Saved_choices_open_as_they_were_left()
    {
        // None of these values has a point, so Play saves each one as Int32, which is the type
        // PlayerPrefs.GetInt reads.
        using var play = Menu("isFirstTime=1", "leftLevelNumber=7", "rightLevelNumber=8", "soundValue=0",
            "EnvironmentIndex=2", "playerIndex=1", "isGameStartFirstTime=1", "getFirePowerIndex=20", "getCoinEarningIndex=3");
        Assert.Equal(("7", "8"), (Game.leftLevelNumber.text, Game.rightLevelNumber.text));
        Assert.Equal((0f, "soundOff"), (AudioListener.volume, UI_Manager.instance.soundObject.GetComponent<Image>().sprite.name));
        // The saved indices map to names one higher: EnvironmentIndex 2 shows environment3, and
        // playerIndex 1 shows shooter2.
        Assert.True(play.Active("environment3") && !play.Active("environment1"));
        Assert.True(play.Active("shooter2") && !play.Active("shooter1"));
        var power = UI_Manager.instance.firePowerBarGameObject.transform;
        Assert.Equal("", power.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.False(power.GetChild(4).GetComponent<Button>().interactable);
        var coins = UI_Manager.instance.coinEarningBarGameObject.transform;
        Assert.Equal("280", coins.GetChild(1).GetChild(0).GetComponent<Text>().text);
        // The last argument compares to three decimal places.
        Assert.Equal(0.15f, coins.GetChild(0).GetChild(0).GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void The_upgrade_pop_up_shows_once_when_coins_reach_50()
    {
        // The first game is disposed before the second starts, because both read the same static
        // instance.
        using (var play = Menu("myCurrentScore=50"))
        {
            Assert.True(Game.upgradePopUp.activeSelf);
            Assert.Equal(1, Pref("isUpgraded"));
        }
        // Passing isUpgraded=1, the value the first game saved, keeps the pop-up hidden.
        using (var again = Menu("myCurrentScore=50", "isUpgraded=1"))
            Assert.False(Game.upgradePopUp.activeSelf);
    }

    [Fact]
    public void Play_hides_the_menu_and_spawns_level_stones_that_slide_in()
    {
        using var play = Menu().Run("click playBtn", "wait 0.7");
        Assert.Equal((0f, 0f), (Game.playBtn.transform.localScale.x, Game.playBtn.transform.localScale.y));
        Assert.Equal((1, 2, 3f), (Game.stoneMinNumber, Game.stoneMaxNumber, Game.stoneRepeatingFactor));
        var stone = play.Obj("stone(Clone)");
        var labels = Enumerable.Range(0, 3).Select(i => stone.transform.GetChild(0).GetChild(i).GetComponent<Text>().text);
        Assert.Equal(new[] { "1", "0", "1" }, labels);
        Assert.Contains(stone.tag, Scenes.StoneTags);
        play.Run("wait 0.5");
        // Abs accepts a stone that slid in from either side.
        Assert.Equal(300f, Mathf.Abs(stone.transform.localPosition.x));
        Assert.Equal(50f, stone.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Theory]
    [InlineData(2, 1, 3, 3f, 1f)]
    [InlineData(50, 3300, 3450, 6f, 3450f)]
    public void Each_level_sets_its_stone_values(int level, int min, int max, float rate, float nextSplit)
    {
        // The extra 0.3 s wait runs after the menu opens and before the stone values are read. At
        // level 50 the next split equals the max, 3450.
        using var play = Menu("isFirstTime=1", $"leftLevelNumber={level}", $"rightLevelNumber={level + 1}").Run("wait 0.3");
        Assert.Equal((min, max, rate, 2f, nextSplit),
            (Game.stoneMinNumber, Game.stoneMaxNumber, Game.stoneRepeatingFactor, Game.stoneSplittingFactor, Game.stoneNextSplittingFactor));
    }

    [Fact]
    public void The_shooter_moves_within_bounds_and_fires_at_the_fire_rate()
    {
        // The touch is at x 1200 and the axis is held right for 2 s, yet x ends between 540 and
        // 560.
        using var play = Playing().Run("touch began 1200 300", "axis Horizontal 1", "wait 2");
        float x = play.Obj("player").transform.localPosition.x;
        Assert.InRange(x, 540f, 560f);
        play.Run("axis Horizontal 0", "touch ended 1200 300", "wait 2.5", "touch began 600 300", "wait 0.99");
        // With no saved fire values, holding for just under a second leaves four bullets alive.
        Assert.Equal(4, play.Count("bullet(Clone)"));
        play.Run("touch ended 600 300", "wait 2.5");
        Assert.Equal(0, play.Count("bullet(Clone)"));
        Assert.DoesNotContain("Index out of bounds", play.Log);
    }

    [Theory]
    [InlineData(14, 1)]
    [InlineData(15, 2)]
    [InlineData(21, 3)]
    public void Fire_speed_power_15_and_21_add_bullets(int power, int bulletsAShot)
    {
        using var play = Playing("isGameStartFirstTime=1", $"fireSpeedPower={power}", "firingSpeed=0.3", "firePower=1", "coinsEarningPower=1")
            .Run("touch began 600 300", "wait 0.02");
        Assert.Equal(bulletsAShot, play.Count("bullet(Clone)"));
    }
}
