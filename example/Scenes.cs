// Builds the game's three scenes in code, as Unity would load them from scene files: every field
// that a script reads is set, the shapes that their code walks, and each button wired to its
// handler. Art is blank: named Sprite and animator controller placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

/// <summary>
/// Builds each scene's objects and wires their fields and buttons through a few small helpers; each
/// builder runs when the engine loads the index it is registered under.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Order matters: index k of this array names the k-th ground-hit and spark particles, stone
    /// sprite and stone tag, so blueHittingGroundParticles = hits[0] matches "blue".
    /// </summary>
    public static readonly string[] StoneTags = { "blue", "orange", "green", "grey", "pink", "red", "yellow" };

    public static void Register()
    {
        // Host.Start loads index 0, the splash script points at 1, and the loading script names
        // scene 2 by the string registered here, so indices and names must stay in step.
        Engine.RegisterScene(0, "splash", BuildSplash);
        Engine.RegisterScene(1, "loading", BuildLoading);
        Engine.RegisterScene(2, "gamePlayScene", BuildGamePlay);
    }

    /// <summary>
    /// The tag and the parent are set before the position, so x and y are local to the parent; z is
    /// always 0.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Each image gets its own placeholder sprite named after its object, which Host.Describe
    /// prints.
    /// </summary>
    static Image Picture(string name, GameObject parent, bool active = true)
    {
        var image = Obj(name, parent, active).AddComponent<Image>();
        image.sprite = new Sprite { name = name };
        return image;
    }

    /// <summary>
    /// Every button is also a Picture and so carries an Image; a null click adds no listener, which
    /// is used where the handler's owner is only added afterwards.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, Action click, bool active = true)
    {
        var go = Picture(name, parent, active).gameObject;
        var button = go.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return go;
    }

    static ParticleSystem Particles(string name, GameObject parent) => Obj(name, parent).AddComponent<ParticleSystem>();

    /// <summary>
    /// Indices start at 1: Many(3, make) calls make with 1, 2 and 3, which is why names end in 1 to
    /// 3 and StoneTags is read at i - 1.
    /// </summary>
    static List<T> Many<T>(int count, Func<int, T> make) => Enumerable.Range(1, count).Select(make).ToList();

    static void BuildSplash()
    {
        var start = Obj("splash").AddComponent<startSceneScript>();
        // 1 is the loading scene's registered index.
        start.NextSceneNumber = 1;
        start.LoadingTime = 1f;
        var effect = Particles("splashEffect", null);
        effect.playOnAwake = true;
        effect.gameObject.AddComponent<CFX_Demo_RandomDir>();
        var camera = Obj("Main Camera", null, true, "MainCamera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // The camera sits at z -10 and turns about the splash effect's transform.
        camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = effect.transform;
    }

    static void BuildLoading()
    {
        var loading = Obj("loading").AddComponent<LoadingScript>();
        // Must equal the name registered for index 2 in Register.
        loading.SceneName = "gamePlayScene";
        loading.loadingBar = Picture("loadingBar", loading.gameObject);
        loading.loadingBar.fillAmount = 0f;
    }

    static void BuildGamePlay()
    {
        // Script execution order: gamePlayScript first, LevelsManager after it.
        var gp = Obj("GamePlay").AddComponent<gamePlayScript>();
        var levels = Obj("LevelsManager").AddComponent<LevelsManager>();
        var ui = Obj("UI_Manager").AddComponent<UI_Manager>();
        var selection = Obj("PlayerSelection").AddComponent<playerSelectionController>();
        var swipe = Obj("SwipeDetector").AddComponent<SwipeDetector>();
        var ads = Obj("AdsManager").AddComponent<ShowAdd>();
        var controllerObject = Obj("GameController");
        var controller = controllerObject.AddComponent<gameController>();
        // The controller object stays active, but its gameController component starts disabled.
        controller.enabled = false;
        Obj("Main Camera", null, true, "MainCamera").AddComponent<Camera>();

        // Prefabs live under an inactive holder, so that only their clones run.
        var prefabs = Obj("Prefabs", null, false);
        // The stone prefab and its children are inactive in the hierarchy through their holder,
        // even stoneCollider, which is itself active, so Host.Find cannot reach them.
        var stone = Obj("stone", prefabs, false);
        stone.AddComponent<Image>();
        stone.AddComponent<Rigidbody2D>();
        stone.AddComponent<CircleCollider2D>();
        var stoneCollider = Obj("stoneCollider", stone, true, "stoneCollider");
        stoneCollider.AddComponent<CircleCollider2D>();
        stoneCollider.AddComponent<colliderScript>();
        // The three labels become stoneCollider's children 0, 1 and 2 in this order; only value
        // carries an Animator, and it starts disabled.
        Label("value", stoneCollider, "0").gameObject.AddComponent<Animator>().enabled = false;
        Label("splitValue", stoneCollider, "0");
        Label("rawValue", stoneCollider, "0");

        var bullet = Obj("bullet", prefabs, false, "bullet");
        bullet.AddComponent<Image>();
        bullet.AddComponent<BoxCollider2D>();
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<colliderScript>();
        // bulletDestroyScript destroys each bullet clone 2 seconds after its Start.
        bullet.AddComponent<bulletDestroyScript>().bulletDestroyTime = 2f;

        // Five coin prefabs, coin1 to coin5; each has a trigger face child tagged coin_1 to coin_5
        // and a body child whose collider starts disabled.
        gp.coinsObject = Many(5, i =>
        {
            var coin = Obj("coin" + i, prefabs, false);
            coin.AddComponent<Rigidbody2D>();
            coin.AddComponent<CircleCollider2D>();
            var face = Obj("coin", coin, true, "coin_" + i);
            face.AddComponent<CircleCollider2D>().isTrigger = true;
            face.AddComponent<colliderScript>();
            Obj("coinBody", coin).AddComponent<CircleCollider2D>().enabled = false;
            return coin;
        });
        // The reward labels read +$5, +$10, +$15, +$20 and +$25: i times 5 for i from 1 to 5.
        var rewards = Many(5, i => Label("coinText" + i, prefabs, "+$" + i * 5).gameObject);
        var hits = Many(7, i =>
        {
            // i from 1 to 7 names blueGroundHit through yellowGroundHit, so hits[k] follows
            // StoneTags[k].
            var ps = Particles(StoneTags[i - 1] + "GroundHit", prefabs);
            ps.playOnAwake = true;
            ps.gameObject.AddComponent<CFX_AutoDestructShuriken>();
            return ps;
        });
        var stoneBreak = Particles("stoneBreak", prefabs);
        stoneBreak.gameObject.AddComponent<CFX_ShurikenThreadFix>();
        stoneBreak.gameObject.AddComponent<CFX_AutodestructWhenNoChildren>();
        // stoneBreak carries a sparks child, built as a second particle system under it.
        Particles("stoneBreakSparks", stoneBreak.gameObject).gameObject.AddComponent<CFX_AutoDestructShuriken>();

        // The play field.
        Obj("Particles").AddComponent<CFX_InspectorHelp>().Title = "Ground hits";
        // canvasPanel holds the containers for stones, bullets, coin clones and coin texts, as
        // well as the boundaries and the player.
        var canvas = Obj("Canvas");
        var canvasPanel = Obj("canvasPanel", canvas);
        var stonesPanel = Obj("stonesPanel", canvasPanel);
        var bullets = Obj("bullets", canvasPanel);
        var coinsClones = Obj("coinsClones", canvasPanel);
        var coinTexts = Obj("coinTexts", canvasPanel);
        // Boundary offsets are local to canvasPanel: bottom at -800, sides at -700 and 700, and
        // the coin boundary at -750, between the bottom and the player at -700.
        Obj("bottomBoundary", canvasPanel, true, "bottomBoundary", 0, -800).AddComponent<PolygonCollider2D>();
        Obj("leftBoundary", canvasPanel, true, "leftBoundary", -700, 0).AddComponent<BoxCollider2D>();
        Obj("rightBoundary", canvasPanel, true, "rightBoundary", 700, 0).AddComponent<BoxCollider2D>();
        Obj("coinBoundry", canvasPanel, true, "coinBoundry", 0, -750).AddComponent<BoxCollider2D>();

        var player = Obj("player", canvasPanel, true, "player", 0, -700);
        player.AddComponent<PolygonCollider2D>();
        var faceBone = Obj("faceBone", player);
        // Each shooter gets the children walk, shoot and spawnPoint in this order; the lists below
        // take them by GetChild(0), (1) and (2), so reordering them here would mix those lists up.
        var characters = Many(3, i =>
        {
            var character = Obj("shooter" + i, player);
            character.AddComponent<Animator>();
            Obj("walk", character).AddComponent<Animator>().enabled = false;
            Obj("shoot", character).AddComponent<Animator>().enabled = false;
            // The spawn point sits 120 above its character.
            Obj("spawnPoint", character, true, null, 0, 120);
            return character;
        });
        selection.players = characters;
        // The controllers are named idle1 to idle3 and death1 to death3, so list index k matches
        // characters[k].
        selection.player_IdleAnimation = Many(3, i => new RuntimeAnimatorController { name = "idle" + i });
        selection.player_deathAnimation = Many(3, i => new RuntimeAnimatorController { name = "death" + i });
        selection.playersWalkingAnimators = characters.Select(c => c.transform.GetChild(0).GetComponent<Animator>()).ToList();
        selection.playersShootingAnimators = characters.Select(c => c.transform.GetChild(1).GetComponent<Animator>()).ToList();
        selection.playersSpawningpoints = characters.Select(c => c.transform.GetChild(2).gameObject).ToList();

        controller.GameController = player;
        controller.bullet = bullet;
        controller.parentObject = bullets;
        // sparkParticles is created here under canvasPanel rather than among the prefabs.
        controller.sparkParticles = Particles("sparkParticles", canvasPanel);
        controller.stoneObj = stone;
        controller.splitingForce = 300f;
        // The controller gets stonesPanel, not canvasPanel, as its canvasPanelObj, the same object
        // gamePlayScript gets further down.
        controller.canvasPanelObj = stonesPanel;
        controller.movementSpeed = 5f;
        controller.fireSpeed = 6f;
        controller.SWIPE_THRESHOLD = 20f;
        controller.characterfaceBone = faceBone;
        controller.coinsClones = coinsClones;
        controller.coinTextRewardObject = coinTexts;

        // The menu and the heads-up display.
        var hud = Obj("HUD", canvas);
        gp.pointsText = Label("pointsText", hud, "0");
        gp.bulletHittingText = Label("bulletHittingText", hud, "0");
        gp.bulletHittingText.gameObject.AddComponent<Animator>().enabled = false;
        // The level bar and its two level numbers start hidden inside an inactive panel.
        gp.levelBarPanel = Obj("levelBarPanel", hud, false);
        gp.levelCompletedBar = Picture("levelCompletedBar", gp.levelBarPanel);
        gp.levelCompletedBar.fillAmount = 0f;
        gp.leftLevelNumber = Label("leftLevelNumber", gp.levelBarPanel, "1");
        gp.rightLevelNumber = Label("rightLevelNumber", gp.levelBarPanel, "2");
        // The play button calls gp.startGameBtn; the other buttons in this scene are wired the
        // same way to UI_Manager, gamePlayScript, LevelsManager or ShowAdd methods.
        gp.playBtn = Btn("playBtn", hud, gp.startGameBtn);
        gp.title = Picture("title", hud).gameObject;
        gp.pauseBtn = Btn("pauseBtn", hud, ui.pauseBtnFun);
        // Pause starts hidden by zero scale rather than by deactivation; the bottom buttons and
        // the rate-us hearts start the same way.
        gp.pauseBtn.transform.localScale = Vector3.zero;
        gp.ControlFreakController = Obj("ControlFreakController", hud, false);
        // The lambdas read gp.popUpOpenBtn and gp.popUpCloseBtn when clicked, by which time each
        // field holds the button created on its own line.
        gp.popUpOpenBtn = Btn("popUpOpenBtn", hud, () => gp.popUpShowBtnFun(gp.popUpOpenBtn), false);
        gp.popUpCloseBtn = Btn("popUpCloseBtn", hud, () => gp.popUpCloseBtnFun(gp.popUpCloseBtn), false);
        gp.upgradePopUp = Obj("upgradePopUp", hud, false);

        var dialogs = Obj("Dialogs", canvas);
        gp.backgoundsPanel = Obj("backgoundsPanel", dialogs, false);
        gp.playersPanel = Obj("playersPanel", dialogs, false);
        ui.inAppsDialog = Obj("inAppsDialog", dialogs, false);
        Btn("inAppsCloseBtn", ui.inAppsDialog, () => gp.panelCloseFun(ui.inAppsDialog));
        var backgroundsBtn = Btn("backgroundsBtn", hud, () => gp.backgroundBtnFun(gp.backgoundsPanel));
        var playersBtn = Btn("playersBtn", hud, () => gp.playersBtnFun(gp.playersPanel));
        var inAppsBtn = Btn("inAppsBtn", hud, ui.inAppsBtn);
        ui.watchVideoBtn = Btn("freeCoinsBtn", hud, ui.showRewardedVideoForFreeCoins).GetComponent<Button>();
        ui.settingsButton = Btn("settingsButton", hud, ui.settingsBtnFun);
        // UIButtons lists five buttons, and top_UIButtons shares the first two of them.
        gp.UIButtons = new List<GameObject> { backgroundsBtn, playersBtn, inAppsBtn, ui.watchVideoBtn.gameObject, ui.settingsButton };
        ui.top_UIButtons = new List<GameObject> { backgroundsBtn, playersBtn };

        // Share starts with no listener because shareTextORLink needs the ShareApp instance, which
        // exists only after the next line, so it is wired afterwards.
        var share = Btn("shareBtn", hud, null, false);
        var shareApp = share.AddComponent<ShareApp>();
        shareApp.GameName = "Stone Shooter";
        shareApp.GameLink = "https://example.com/stone-shooter";
        share.GetComponent<Button>().onClick.AddListener(shareApp.shareTextORLink);
        // The sound button starts inactive, with separate sprites for on and off.
        ui.soundObject = Btn("soundBtn", hud, ui.soundBtnFun, false);
        ui.soundOnSprite = new Sprite { name = "soundOn" };
        ui.soundOffSprite = new Sprite { name = "soundOff" };
        gp.rateUsDialog = Obj("rateUsDialog", dialogs, false);
        // All four settings buttons start inactive.
        ui.settingsBtn = new List<GameObject> { ui.soundObject, Btn("rateUsBtn", hud, () => ui.rateUsBtn(gp.rateUsDialog), false), share, Btn("settingsInAppsBtn", hud, ui.inAppsBtn, false) };
        ui.rateUsURL = "market://details?id=com.example.stoneshooter";
        // Five hearts, heart1 to heart5, under the rate-us dialog, each at zero scale.
        ui.rateUsHearts = Many(5, i => { var h = Picture("heart" + i, gp.rateUsDialog).gameObject; h.transform.localScale = Vector3.zero; return h; });
        Btn("rateUsClickBtn", gp.rateUsDialog, () => ui.rateUsClickBtn(gp.rateUsDialog));
        Btn("rateUsBackBtn", gp.rateUsDialog, () => ui.backBtnFun(gp.rateUsDialog));

        ui.pasueDialog = Obj("pasueDialog", dialogs, false);
        Btn("resumeBtn", ui.pasueDialog, ui.resumeBtn);
        // The home buttons in the pause, game-over and level-completed dialogs all call
        // gp.homeBtnFun.
        Btn("pauseHomeBtn", ui.pasueDialog, gp.homeBtnFun);

        gp.gameOverDialog = Obj("gameOverDialog", dialogs, false);
        var gameOverBox = Obj("gameOverBox", gp.gameOverDialog);
        ui.gameScoreText = Label("gameScoreText", gameOverBox, "0");
        ui.highScoreText = Label("highScoreText", gameOverBox, "0");
        gp.gameOverRestartBtn = Btn("restartBtn", gameOverBox, ui.restartTheGame);
        gp.gameOverHomeBtn = Btn("gameOverHomeBtn", gameOverBox, gp.homeBtnFun);
        GameObject x2GameOver = null;
        // x2GameOver is declared first so the lambda can pass the very button it is attached to;
        // the variable is read at click time, after the assignment. The same pattern serves
        // x2Level, the upgrade buttons and the unlock buttons.
        x2GameOver = Btn("x2Button_gameOver", gameOverBox, () => gp.showVideoForDoubleCoins(x2GameOver));
        gp.x2Button_gameOver = x2GameOver.GetComponent<Button>();

        gp.secondChanceDialog = Obj("secondChanceDialog", dialogs, false);
        gp.secondChaceVideoBtn = Btn("secondChaceVideoBtn", gp.secondChanceDialog, gp.showVideoForSecondChance);
        Btn("secondChanceSkipBtn", gp.secondChanceDialog, () => gp.secondChanceSkipBtnFun(gp.secondChanceDialog));

        gp.levelCompletedDialog = Obj("levelCompletedDialog", dialogs, false);
        Btn("nextLevelBtn", gp.levelCompletedDialog, ui.nextLevelFun);
        Btn("restartLevelBtn", gp.levelCompletedDialog, ui.restartCompletedLevel);
        Btn("levelHomeBtn", gp.levelCompletedDialog, gp.homeBtnFun);
        GameObject x2Level = null;
        x2Level = Btn("x2Button_levelCompleted", gp.levelCompletedDialog, () => gp.showVideoForDoubleCoins(x2Level));
        gp.x2Button_levelCompleted = x2Level.GetComponent<Button>();

        gp.excuseDialog = Obj("excuseDialog", dialogs, false);
        Btn("buyCoinsBtn", gp.excuseDialog, ui.buyCoinsBtn);
        Btn("excuseCloseBtn", gp.excuseDialog, () => gp.panelCloseFun(gp.excuseDialog));
        gp.internetPanelDialog = Obj("internetPanelDialog", dialogs, false);
        Btn("internetCloseBtn", gp.internetPanelDialog, () => gp.panelCloseFun(gp.internetPanelDialog));
        ui.gameQuitDialog = Obj("gameQuitDialog", dialogs, false);
        Btn("quitBtn", ui.gameQuitDialog, ui.quitApplication);
        Btn("noQuitBtn", ui.gameQuitDialog, () => ui.noBtnQuitDialog(ui.gameQuitDialog));
        ui.inAppsPleaseWaitPanel = Obj("inAppsPleaseWaitPanel", dialogs, false);

        // The three upgrades: panel, bar (fill, price, upgrade button) and the pop-up's buttons.
        GameObject UpgradePanel(string name, Action<Button> upgrade, out GameObject bar)
        {
            // Each bar's children are fill (holding fillImage and percent), price (holding
            // priceText), icon, caption and the upgrade button, in that order; the panel starts
            // inactive.
            var panel = Obj(name, dialogs, false);
            bar = Obj(name + "Bar", panel);
            var fill = Obj("fill", bar);
            Picture("fillImage", fill).fillAmount = 0f;
            Label("percent", fill, "0 %");
            Label("priceText", Picture("price", bar).gameObject, "0");
            Obj("icon", bar);
            Obj("caption", bar);
            GameObject button = null;
            // The upgrade handler receives the Button component of the button it sits on.
            button = Btn(name + "UpgradeBtn", bar, () => upgrade(button.GetComponent<Button>()));
            Btn(name + "CloseBtn", panel, ui.closeUpgragePanels);
            return panel;
        }
        // The out argument stores each bar straight into its UI_Manager field.
        ui.fireSpeedPanel = UpgradePanel("fireSpeedPanel", levels.upgradeFireSpeedBtn, out ui.fireSpeedBarGameObject);
        ui.firePowerPanel = UpgradePanel("firePowerPanel", levels.upgradeFirePowerBtn, out ui.firePowerBarGameObject);
        ui.coinsEarningPanel = UpgradePanel("coinsEarningPanel", levels.upgradeCoinsBtn, out ui.coinEarningBarGameObject);
        ui.Bottom_UIButtons = new List<GameObject>
        {
            Btn("fireSpeedBtn", hud, ui.fireSpeedUpgradeFun), Btn("firePowerBtn", hud, ui.firePowerUpgradeFun), Btn("coinsBtn", hud, ui.coinsUpgradeFun)
        };
        foreach (var b in ui.Bottom_UIButtons) b.transform.localScale = Vector3.zero;
        // Twenty prices per upgrade, stepping by 50, 60 and 70: fire speed runs from 50 to 1000,
        // fire power from 60 to 1200, coins earning from 70 to 1400.
        levels.fireSpeedPoints = Many(20, i => 50 * i);
        levels.firePowerPoints = Many(20, i => 60 * i);
        levels.coinsEarningPoints = Many(20, i => 70 * i);

        // Backgrounds and characters to choose from, with their unlock buttons.
        List<GameObject> Items(string kind, GameObject panel, out List<GameObject> unlockButtons, Action<Text> buy)
        {
            var items = Many(3, i =>
            {
                // Items 1 and 2 start active and item 3 inactive; the x offsets are (i - 1) *
                // 1125, so 0, 1125 and 2250.
                var item = Obj(kind + i, panel, i <= 2, null, (i - 1) * 1125, 0);
                Picture("preview", item);
                // Only item 1 shows no lock.
                Picture("lock", item).enabled = i > 1;
                return item;
            });
            unlockButtons = Many(3, i =>
            {
                GameObject button = null;
                // The price label is the button's child 0, since Btn creates no children and the
                // label is the first one added; buy gets that Text, which reads 100, 200 or 300.
                button = Btn(kind + "Unlock" + i, panel, () => buy(button.transform.GetChild(0).GetComponent<Text>()), false);
                button.AddComponent<Animator>().enabled = false;
                Label("price", button, (100 * i).ToString());
                return button;
            });
            Btn(kind + "CloseBtn", panel, () => gp.panelCloseFun(panel));
            return items;
        }
        // Backgrounds and characters share one builder; their unlock buttons go straight into
        // gamePlayScript fields through out.
        gp.backGrounds = Items("background", gp.backgoundsPanel, out gp.EnvironrmntUnlockBtns, ui.Environments_buyBtnFun);
        gp.players = Items("character", gp.playersPanel, out gp.playerUnlockBtns, ui.Players_buyBtnFun);
        Btn("selectionBGBtn", gp.backgoundsPanel, gp.selectionBGFun);
        Btn("changeBackgroundsBtn", gp.backgoundsPanel, () => gp.changeBackgrounds(1));
        gp.warningDialog_Environments = Obj("warningDialog_Environments", dialogs, false);
        Btn("buyEnvironmentBtn", gp.warningDialog_Environments, ui.buyBtnConfirmation_Environments);
        Btn("warningEnvironmentCloseBtn", gp.warningDialog_Environments, () => gp.panelCloseFun(gp.warningDialog_Environments));
        gp.warningDialog_Players = Obj("warningDialog_Players", dialogs, false);
        Btn("buyPlayerBtn", gp.warningDialog_Players, ui.buyBtnConfirmation_Players);
        Btn("warningPlayerCloseBtn", gp.warningDialog_Players, () => gp.panelCloseFun(gp.warningDialog_Players));
        swipe.applyingPanel = Obj("applyingPanel", dialogs, false);
        swipe.applyingPanel.AddComponent<Animator>().enabled = false;
        swipe.selectionparticles = Particles("selectionparticles", dialogs);
        swipe.planenametext = Label("planenametext", dialogs, "");
        // Three environments sit at the top level, all inactive.
        gp.gameEnvironments = Many(3, i => Obj("environment" + i, null, false));

        // Scenery that moves on its own, and the effects.
        var scenery = Obj("Scenery");
        gp.carsPanel = Obj("carsPanel", scenery);
        gp.Car_1 = Obj("Car_1", scenery);
        gp.Car_2 = Obj("Car_2", scenery);
        // Each call makes three inactive cars under carsPanel, such as topCar1 to topCar3.
        List<GameObject> Cars(string name) => Many(3, i => Obj(name + i, gp.carsPanel, false));
        gp.topCars = Cars("topCar");
        gp.bottomCars = Cars("bottomCar");
        gp.topCars_1 = Cars("topCarA");
        gp.topCars_2 = Cars("topCarB");
        gp.bottomCars_1 = Cars("bottomCarA");
        gp.bottomCars_2 = Cars("bottomCarB");
        gp.Crow_1 = Obj("Crow_1", scenery);
        gp.Crow_2 = Obj("Crow_2", scenery);
        gp.helicopter_1 = Obj("helicopter_1", scenery);
        gp.helicopter_2 = Obj("helicopter_2", scenery);
        gp.boat_1 = Obj("boat_1", scenery);
        gp.boat_2 = Obj("boat_2", scenery);
        Obj("coinIcon", scenery).AddComponent<rotateAround_Y>().movingSpeed = 1f;
        Obj("sunRays", scenery).AddComponent<rotate_Z_Script>().turnSpeed = 0.5f;
        Obj("fan", scenery).AddComponent<CFX2_AutoRotate>();
        var dragItem = Obj("dragItem", scenery, true, null, 100, 200);
        // dragItem has a 3D BoxCollider, not a 2D one.
        dragItem.AddComponent<BoxCollider>();
        dragItem.AddComponent<Drag>();

        gp.buyingParticles = Particles("buyingParticles", scenery);
        gp.gameStartParticles = Particles("gameStartParticles", scenery);
        gp.stoneBreakParticles = stoneBreak;
        // One sparks system per stone tag, in StoneTags order.
        gp.stoneParticles = StoneTags.Select(t => Particles(t + "Sparks", scenery)).ToList();
        // hits follows StoneTags order: 0 blue, 1 orange, 2 green, 3 grey, 4 pink, 5 red, 6
        // yellow.
        gp.blueHittingGroundParticles = hits[0];
        gp.orangeHittingGroundParticles = hits[1];
        gp.greenHittingGroundParticles = hits[2];
        gp.greyHittingGroundParticles = hits[3];
        gp.pinkHittingGroundParticles = hits[4];
        gp.redHittingGroundParticles = hits[5];
        gp.yellowHittingGroundParticles = hits[6];
        gp.gameOverParticles_1 = Particles("gameOverParticles_1", scenery);
        gp.gameOverParticles_2 = Particles("gameOverParticles_2", scenery);
        gp.gameOverParticles_3 = Particles("gameOverParticles_3", scenery);
        gp.gameOverParticles_4 = Particles("gameOverParticles_4", scenery);
        gp.gameOverParticles_5 = Particles("gameOverParticles_5", scenery);

        // The rest of gamePlayScript's fields.
        gp.playerPrefString = "stone-shooter-1";
        gp.bullet = bullet;
        // Two positions, mirrored about x = 0.
        gp.ballRandomPositions = new List<Vector2> { new Vector2(1000, 700), new Vector2(-1000, 700) };
        // Both fields point at the same GameController object, whose gameController starts
        // disabled.
        gp.gameControllerPrefab = controllerObject;
        gp.GameControllerScript = controllerObject;
        gp.coinTextReward_1 = rewards[0];
        gp.coinTextReward_2 = rewards[1];
        gp.coinTextReward_3 = rewards[2];
        gp.coinTextReward_4 = rewards[3];
        gp.coinTextReward_5 = rewards[4];
        gp.canvasPanel = canvasPanel;
        gp.canvasPanelObj = stonesPanel;
        gp.gravityScale = 50f;
        // Sprites and tags come from the same array, so stoneColors[k] and stoneTags[k] describe
        // the same colour.
        gp.stoneColors = StoneTags.Select(t => new Sprite { name = t }).ToList();
        gp.stoneTags = StoneTags.ToList();

        // The ad buttons.
        Btn("rewardedVideoBtn", hud, ads.ShowRewardedVideo);
        Btn("testAdBtn", hud, ads.TestAd);
        Btn("testAd2Btn", hud, ads.TestAd2);
        // rewardedButton is the same Button as UI_Manager's watchVideoBtn, which sits on the
        // freeCoinsBtn object.
        ads.rewardedButton = ui.watchVideoBtn;
    }
}
