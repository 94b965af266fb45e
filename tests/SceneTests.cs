/*
 * xUnit tests that drive the game's scene the way a player would, then check what results. Each
 * test gets a scene built over a new temporary directory. It sends that scene text commands
 * through Scene.Do: an object and a method, a field set with "=", or "wait" and seconds. It then
 * reads player state, save slots, active objects and UI values. Restart builds again over the same
 * persistentDataPath, so saves and prefs written earlier in a test are what the new scene reads.
 */
using System;
using System.IO;
using System.Linq;
using MSystem.Utility;
using Survival.Interface.Game.NewItem;
using Survival.Interface.Menu;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Parallel runs are off because every test works on the same static state: Engine.all,
/// MyPlayer.instance, Application.persistentDataPath and, in one test, Console output.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts in its own empty directory and
    /// sees no save or pref left by another test.
    /// </summary>
    public SceneTests()
    {
        Scene.Build(Directory.CreateTempSubdirectory().FullName);
    }

    static MyPlayer Player => MyPlayer.instance;
    static T Get<T>(string name) where T : class => Scene.Find(name).GetComponent<T>();
    static bool Active(string name) => Scene.Find(name).activeInHierarchy;
    /// <summary>
    /// Pop-ups that have timed out stay in Engine.all as inactive clones for reuse, so only the
    /// active ones count as shown.
    /// </summary>
    static int PopUps() => Engine.all.Count(g => g.name == "ItemTemplate(Clone)" && g.activeSelf);

    static void Do(params string[] lines)
    {
        foreach (string line in lines) Scene.Do(line);
    }

    static void StartGame()
    {
        // The 1.1 s wait lets the start transition reach its end pose, which
        // StartGameEndsAtTheCameraEndPose checks.
        Do("Menu StartGame", "wait 1.1");
    }

    static void Restart()
    {
        Scene.Build(Application.persistentDataPath);
    }

    /// <summary>
    /// Only the gold is set; every other part of the save keeps the default values of a new
    /// SaveData.
    /// </summary>
    static void SaveGold(int slot, int golds)
    {
        SaveData data = new SaveData();
        data.balance.golds = golds;
        SaveLoad.Save(slot, data);
    }

    [Fact]
    public void MenuShowsContinueOnlyWithACurrentSlotAndLoadsIt()
    {
        // With no current slot, Continue is hidden and Load is disabled.
        Assert.False(Active("BtnContinue"));
        Assert.False(Get<Button>("BtnLoad").interactable);

        // Once slot 1 holds 70 gold and is marked current, the rebuilt scene has loaded it but
        // stays in the menu, with the third-person camera at (0, 2, -6).
        SaveGold(1, 70);
        SaveLoad.SetCurrentSlot(1);
        Restart();

        Assert.True(Active("BtnContinue"));
        Assert.True(Get<Button>("BtnLoad").interactable);
        Assert.Equal(70, Player.balance.golds);
        Assert.True(Player.inMenu);
        Assert.True(Active("ThirdPersonCamera") && !Active("PlayerCamera") && !Active("Game"));
        Assert.Equal(new Vector3(0, 2, -6), Scene.Find("CameraMain").transform.localPosition);
    }

    [Fact]
    public void StartGameEndsAtTheCameraEndPose()
    {
        StartGame();

        Assert.Equal(new Vector3(0, 1.5f, -3), Scene.Find("CameraMain").transform.localPosition);
        Assert.Equal(new Vector3(20, 0, 0), Scene.Find("CameraPivot").transform.localEulerAngles);
        Assert.False(Player.inMenu);
        Assert.True(Active("Game") && Active("Tutorial") && Active("PlayerCamera") && !Active("Menu"));
    }

    [Fact]
    public void NewGameInAFreeSlotWithTutorial()
    {
        // Both are set away from zero so the asserts below show that starting a new game resets
        // them.
        MyGameManager.offerTime = 5;
        Player.balance.golds = 9;

        // The argument picks the level: 2 ends as Hard here, and 1 ends as Normal in
        // AUsedSlotAsksFirstAndNoTutorialKeepsTheQuest.
        Do("NewGame Show", "NewSlot2 ClickSlot", "NewGame SetDifficultEasy 2", "NewGame YesTutorial", "wait 1.1");

        Assert.Equal(2, SaveLoad.GetCurrentSlot());
        Assert.NotEqual(string.Empty, SaveLoad.GetSaveTimeSlot(2));
        Assert.Equal(0, MyGameManager.offerTime);
        Assert.Equal(0, Player.balance.golds);
        Assert.Equal(Difficult.Hard, Player.difficult.difficult);
        // YesTutorial leaves tutorialQuest false and opens step 0, while NoTutorial keeps the
        // quest true.
        Assert.False(Player.tutorial.tutorialQuest);
        Assert.True(Active("Game") && Active("Step0") && !Active("Step1"));
    }

    [Fact]
    public void LoadStartsASavedSlotAndEmptySlotsTakeNoClick()
    {
        SaveGold(0, 70);
        // Copying a PNG in as slot 0's screenshot lets the slot show its save icon; slot 1 stays
        // empty.
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "ScreenShot0.png"), File.ReadAllBytes(AppContext.BaseDirectory + "Resources/UI/Shop/coin.png"));
        Restart();

        Do("Load Show", "LoadSlot1 ClickSlot");
        PanelLoadSlot slot = Get<PanelLoadSlot>("LoadSlot0");
        Assert.Equal(SaveLoad.GetSaveTimeSlot(0), slot.textSaveTime.text);
        Assert.True(slot.iconSave.enabled);
        // Clicking the empty slot 1 changes nothing, so the current slot stays -1.
        Assert.False(Get<Button>("LoadSlot1").interactable);
        Assert.Equal(-1, SaveLoad.GetCurrentSlot());

        Do("LoadSlot0 ClickSlot", "wait 1.1");
        Assert.Equal(0, SaveLoad.GetCurrentSlot());
        Assert.Equal(70, Player.balance.golds);
        Assert.True(Active("Game"));
    }

    [Fact]
    public void AdminAddsDropsAndRemovesItems()
    {
        // Choosing the first entry shows its caption and icon and fills in a default count of 20.
        Do("Admin Show", "ItemDropDown = 0");
        Assert.Equal("1 Wood", Get<Text>("Caption").text);
        Assert.Equal("Items/Wood", Get<Image>("CaptionImage").sprite.name);
        Assert.Equal("20", Get<InputField>("ItemCount").text);

        // Adding 30 Wood gives two stacks, of 20 and 10.
        Do("ItemCount = 30", "Admin BtnAddItem");
        Assert.Equal(new[] { 20, 10 }, Player.bag.items.Select(i => i.count));

        Do("Admin BtnDropAll");
        Assert.Empty(Player.bag.items);
        // Both stacks go into a single Drop object, placed at (10, 0, 5).
        Assert.Equal(2, Scene.Find("Drop").GetComponent<ItemsDrop>().items.Count);
        Assert.Equal(new Vector3(10, 0, 5), Scene.Find("Drop").transform.position);

        Do("Admin BtnAddItem", "Admin BtnRemoveAll");
        Assert.Empty(Player.bag.items);
    }

    [Fact]
    public void AdminSkills()
    {
        SkillsEnum raised = SkillsEnum.Speed;
        // The captured value starts at Speed, so the event firing with Heal is visible.
        WorldEvents.OnNewSkill += s => raised = s;
        Do("Admin Show", "Heal = true");
        Assert.True(Player.skills.GetSkillActive(SkillsEnum.Heal));
        Assert.Equal(SkillsEnum.Heal, raised);

        // The cooldown timer checked at index 1 is zeroed; the reset brings it back to at least
        // 20, and with InfinitySkill on it still reads exactly 20 after a second.
        Player.skills.SetSkillTime(SkillsEnum.Heal, 0);
        Do("Admin ResetSkillCD");
        Assert.True(Player.skills.time[1] >= 20);

        Do("InfinitySkill = true", "wait 1");
        Assert.Equal(20, Player.skills.time[1]);
    }

    [Fact]
    public void AdminStatsAreFractionsOfMaxAndInfinityStopsTheFall()
    {
        // An HP of 30 shown as 0.25 means the slider is HP divided by a maximum of 120 (30 /
        // 0.25).
        Player.stats.SetStatValue(StatEnum.HP, 30);
        Do("Admin Show");
        Assert.Equal(0.25f, Get<Slider>("HP").value);

        // Without InfinityStat, Food set to 0.5 (50) and Energy both fall within one second; with
        // it, Food holds at exactly 50.
        Do("Food = 0.5", "Energy = 2", "wait 1");
        Assert.True(Player.stats.GetStatValue(StatEnum.FOOD) < 50);
        Assert.True(Player.stats.GetStatValue(StatEnum.ENERGY) < 80);

        Do("InfinityStat = true", "Food = 0.5", "wait 1");
        Assert.Equal(50, Player.stats.GetStatValue(StatEnum.FOOD));
    }

    [Fact]
    public void AdminGoldBagAndHour()
    {
        StartGame();
        // "13,5" with a comma ends as an hour of 13.5, and setting the gold shows exactly one
        // pop-up.
        Do("Admin Show", "GoldInput = 50", "Admin BtnSetGold", "BagInput = 5", "Admin BtnBagSize", "HourInput = 13,5", "Admin BtnSetTime");

        Assert.Equal(50, Player.balance.golds);
        Assert.Equal(1, PopUps());
        Assert.Equal(5, Player.bag.size);
        Assert.Equal(13.5f, TOD_Sky.Instance.Cycle.Hour);
    }

    [Fact]
    public void CustomWeatherReachesTheSkyOnlyWhenOn()
    {
        // Rain, weather and clouds chosen while CustomWeather is off leave the sky Clear and Rain
        // hidden; switching it on applies them all at once.
        Do("Admin Show", "RainNow = true", "WeatherDrop = 2", "CloudDrop = 1");
        Assert.Equal(TOD_WeatherType.Clear, TOD_Sky.Instance.Weather);
        Assert.False(Active("Rain"));

        Do("CustomWeather = true", "ConsoleToggle = true", "FPSToggle = true");
        Assert.Equal(TOD_WeatherType.Storm, TOD_Sky.Instance.Weather);
        Assert.Equal(TOD_CloudType.Cloudy, TOD_Sky.Instance.Clouds);
        Assert.True(Active("Rain") && Active("Console") && Active("FPS"));
    }

    [Fact]
    public void OfferShowsPriceAndCountdownAndABalanceChangeClosesIt()
    {
        StartGame();
        Do("Offer FirstShow", "Offer BtnBuy");
        PanelOfferBuy offer = Get<PanelOfferBuy>("Offer");

        Assert.Equal("$0.99", offer.textCost.text);
        // The window is 72 hours, or 259200 s; the text and the range allow for a second or two
        // passing during the test. BtnBuy leaves the gold at 0.
        Assert.Matches("^(71:59:5.|72:0:0)$", offer.textTime.text);
        Assert.InRange(MyGameManager.offerTime - MyUtils.getTimeSec(), 259198, 259200);
        Assert.Equal(0, Player.balance.golds);

        // Any change of balance closes the offer and sets offerTime to about the present moment.
        Player.balance.golds = 10;
        Assert.False(Active("Offer"));
        Assert.InRange(MyUtils.getTimeSec() - MyGameManager.offerTime, 0, 2);
    }

    [Fact]
    public void GoldPopUpShowsCoinAndMinusDeltaForTwoSeconds()
    {
        // The console is captured so the assert can find the log line for the "buy" sound.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        StartGame();
        // Gold going from 0 to 50 shows the coin with "-50", the negative of the change.
        Player.balance.golds = 50;

        Assert.Equal(1, PopUps());
        PanelNewItemSlotTemplate popUp = Get<PanelNewItemSlotTemplate>("ItemTemplate(Clone)");
        Assert.Equal("UI/Shop/coin", popUp.icon.sprite.name);
        Assert.Equal("-50", popUp.count.text);
        Assert.Contains("plays buy", output.ToString());

        Scene.Wait(2.1f);
        Assert.Equal(0, PopUps());
    }

    [Fact]
    public void NotShowAgainSurvivesARestart()
    {
        StartGame();
        // The NotShow choice is saved to disk, so after a restart Show keeps the panel hidden.
        Do("Resurrect Show", "NotShow = true", "Resurrect Hide");
        Restart();
        StartGame();
        Do("Resurrect Show");

        Assert.False(Active("Resurrect"));
    }

    [Fact]
    public void MapShowsArrowAltarsAndTheBedOnlyWhenSet()
    {
        StartGame();
        // The bed at world (4, 0, 6) appears on the map at (2, 3, 0), and the player arrow turns
        // to 270 degrees.
        Player.bedPosition = new Vector3(4, 0, 6);
        Do("Map SetActive true");

        Assert.Equal(270, Scene.Find("MapPlayer").transform.localEulerAngles.z);
        Assert.True(Active("AltarMarker0") && !Active("AltarMarker1"));
        Assert.Equal(new Vector3(2, 3, 0), Scene.Find("Bed").transform.localPosition);
        Assert.True(Active("Bed") && !Active("Grave"));
    }

    [Fact]
    public void ItemsStackToMaxStopAtAFullBagAndComeBackFromASaveWithoutPopUps()
    {
        StartGame();
        Player.bag.size = 2;
        // Item 2 stacks to 10, and the bag has two slots, so 30 units fill two stacks of 10 and
        // the remaining 10 find no room.
        Player.AddItem(PlayerItemsColection.ItemFoSave(2, 5), false);
        Player.AddItem(PlayerItemsColection.ItemFoSave(2, 25), false);
        Assert.Equal(new[] { 10, 10 }, Player.bag.items.Select(i => i.count));

        SaveLoad.Save(1, new SaveData { bag = Player.bag });
        SaveLoad.SetCurrentSlot(1);
        // Waiting until the pop-ups from the adds have timed out makes the zero after loading show
        // that loading adds none.
        Scene.Wait(2.1f);
        Do("Managers LoadGame");
        Assert.Equal(new[] { 10, 10 }, Player.bag.items.Select(i => i.count));
        Assert.Equal(0, PopUps());
    }

    [Fact]
    public void PopUpsStopAtFiveAndAreReusedWithMinusTheGoldDelta()
    {
        StartGame();
        // Seven gold changes in a row show only five pop-ups.
        for (int i = 1; i <= 7; i++) Player.balance.golds = i * 10;
        Assert.Equal(5, PopUps());

        Scene.Wait(2.1f);
        // Going from 70 to 40 reuses one of the five clones and shows "30", the negative of -30.
        Player.balance.golds = 40;
        Assert.Equal(1, PopUps());
        Assert.Equal(5, Engine.all.Count(g => g.name == "ItemTemplate(Clone)"));
        Assert.Equal("30", Get<PanelNewItemSlotTemplate>("ItemTemplate(Clone)").count.text);
    }

    [Fact]
    public void OfferKeepsARunningWindowRenewsAnExpiredOneAndHidesWithoutAPrice()
    {
        StartGame();
        // A window ending 100 s ahead is still running, so FirstShow stays hidden and Show keeps
        // its end. Its text starts "0:1:", from 0 h 1 min 40 s.
        long end = MyUtils.getTimeSec() + 100;
        MyGameManager.offerTime = end;
        Do("Offer FirstShow");
        Assert.False(Active("Offer"));
        Do("Offer Show");
        Assert.Equal(end, MyGameManager.offerTime);
        Assert.StartsWith("0:1:", Get<PanelOfferBuy>("Offer").textTime.text);

        // Setting the gold ends the window, as in the earlier offer test. OfferShop's FirstShow
        // therefore starts a new 72-hour one, although with no price listed the panel stays
        // hidden.
        Player.balance.golds = 25;
        MyIAP.instance.prices.Clear();
        Do("OfferShop FirstShow");
        Assert.False(Active("OfferShop"));
        Assert.Equal("25", Get<Text>("Gold").text);
        Assert.InRange(MyGameManager.offerTime - MyUtils.getTimeSec(), 259198, 259200);
    }

    [Fact]
    public void AUsedSlotAsksFirstAndNoTutorialKeepsTheQuest()
    {
        // After the first new game, slot 0 is used, so picking it again asks Accept before it
        // opens the difficulty window.
        Do("NewGame Show", "NewSlot0 ClickSlot", "NewGame SetDifficultEasy 0", "NewGame NoTutorial", "Menu Show", "NewGame Show", "NewSlot0 ClickSlot");
        Assert.True(Active("Accept") && !Active("DiffWindow"));

        Do("NewGame CreateNewGame", "NewGame SetDifficultEasy 1", "NewGame NoTutorial");
        Assert.Equal(Difficult.Normal, Player.difficult.difficult);
        Assert.True(Player.tutorial.tutorialQuest);
    }

    [Fact]
    public void AnAdminCountThatIsNoNumberAddsNothing()
    {
        // A count that does not parse as a number adds nothing to the bag.
        Do("Admin Show", "ItemCount = many", "Admin BtnAddItem");
        Assert.Empty(Player.bag.items);
    }
}
