// The menus' jobs, part A: main screen, map, shop, bag, daily gift and settings, each panel built
// as the scene holds it (its component, the named children and wired fields its code looks up)
// in the start's scene, booted by UIManager, clicked as the player would.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenusATests : IDisposable
{
    // Unity logs an exception in a callback and goes on; none may have happened on a job's path.
    public void Dispose() => Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));

    /// <summary>The start's scene with the named panel's plain stand-in replaced by build, then booted.</summary>
    static GameObject Boot(string panel, Action<GameObject> build)
    {
        // The root that GameRound.Boot returns holds every panel by name, so the built panel is
        // found as a direct child of it; the build action has already run by this point.
        return GameRound.Boot((panel, build)).transform.Find(panel).gameObject;
    }

    static GameObject Make(GameObject parent, string path) => TestHost.Child(parent, path);

    /// <summary>
    /// Transform.Find takes a slash path relative to the parent, so "BG/GameHead2" reaches a
    /// grandchild; a wrong path makes Find return null, and the .gameObject access then throws.
    /// </summary>
    static GameObject C(GameObject parent, string path) => parent.transform.Find(path).gameObject;

    /// <summary>
    /// Each path gets a Button, which is what HostUI.Click needs in order to raise the panel's
    /// click handler.
    /// </summary>
    static void Buttons(GameObject parent, params string[] paths)
    {
        foreach (string path in paths)
            TestHost.Child<Button>(parent, path);
    }

    /// <summary>The reward popup's children that UIManager.ActiveDrawPanel looks up.</summary>
    static void Popup(GameObject panel)
    {
        // The draw panel is a sibling under the same UI root, so this only works once the panel
        // has been parented into the booted scene, which Boot does before it calls the build
        // action.
        GameObject draw = panel.transform.parent.Find("_DrawPanel").gameObject;
        Make(draw, "_A_Award");
        Make(draw, "_B_Ling");
        TestHost.Child<Image>(draw, "_Icon");
    }

    static UI_Type Peek() => UIManager.Instance.GetPeek();

    // Main screen

    static void MainScreen(GameObject go)
    {
        // These are the four buttons the test clicks, plus the gift button's Text, which the
        // countdown writes into; the component is added last so that every child it looks up
        // already exists.
        Buttons(go, "_J_button_Play", "_J_button_Bag", "_J_button_Email", "_J_button_Privacy");
        TestHost.Child<Text>(go, "_J_button_Gift/Text");
        go.AddComponent<UI_PlayPanelButton>();
    }

    [Fact]
    public void MainScreenOpensMapBagDailyGiftAndPrivacyLink()
    {
        GameObject main = Boot("_PlayPanel", MainScreen);
        // Each open is popped before the next click, so Peek always reports the panel that the
        // last button pushed and never one left over from the click before.
        HostUI.Click(C(main, "_J_button_Play"));
        Assert.Equal(UI_Type._GamePanel, Peek());
        UIManager.Instance.PopObject();
        HostUI.Click(C(main, "_J_button_Bag"));
        Assert.Equal(UI_Type._BagPanel, Peek());
        UIManager.Instance.PopObject();
        HostUI.Click(C(main, "_J_button_Email"));
        // The daily gift is not popped before the privacy click, which shows that the privacy
        // button works while another panel sits on top of the stack.
        Assert.Equal(UI_Type._EverydayLoginPanel, Peek());
        HostUI.Click(C(main, "_J_button_Privacy"));
        // Single also checks that exactly one URL was opened during the whole job.
        Assert.Equal("http://studio.example/privacy-policy.html", Host.OpenedUrls.Single());
    }

    /// <summary>
    /// Parses a colon-separated label from left to right, multiplying the running total by 60
    /// before adding each field, so "23:59:50" gives (23*60+59)*60+50 = 86390.
    /// </summary>
    static int Seconds(Text label) => label.text.Split(':').Select(int.Parse).Aggregate((a, b) => a * 60 + b);

    [Fact]
    public void LimitedOfferCountsDownEachSecond()
    {
        GameObject main = Boot("_PlayPanel", MainScreen);
        Text label = C(main, "_J_button_Gift/Text").GetComponent<Text>();
        // The panel's entry recounts the time left without showing it: the next second shows no change.
        Thread.Sleep(1000);
        TestHost.Frames(1);
        for (int i = 0; i < 3; i++)
        {
            // Reading before and after each real one-second sleep checks that one frame moves the
            // label down by exactly one second; it also checks that the parsing agrees with the
            // format of the label.
            int before = Seconds(label);
            Thread.Sleep(1000);
            TestHost.Frames(1);
            Assert.Equal(before - 1, Seconds(label));
        }
        // After roughly four seconds of sleeping, the remaining time must lie in this narrow
        // window; the slack of a few seconds allows for time spent booting.
        Assert.InRange(Seconds(label), 86390, 86397);
        Assert.True(C(main, "_J_button_Gift").activeSelf);
    }

    [Fact]
    public void LimitedOfferOverHidesTheGiftButton()
    {
        GameObject main = Boot("_PlayPanel", go =>
        {
            // The last sale time is pushed 90000 seconds into the past before the panel's
            // component is added, so that the panel sees the offer as over from its very first
            // check.
            GameContext.Instance.hotsalelasttime = Energy.Instance.GetCurrentTime() - 90000;
            MainScreen(go);
        });
        Assert.False(C(main, "_J_button_Gift").activeSelf);
    }

    // Map

    static GameObject OpenMap()
    {
        GameObject map = Boot("_GamePanel", GameRound.Map);
        // Pushing the map makes its entry code run, and the one frame after it lets the per-frame
        // updates draw the first island before any assertion.
        UIManager.Instance.PushObject(UI_Type._GamePanel);
        TestHost.Frames(1);
        return map;
    }

    [Fact]
    public void MapTurnsIslandsHidesPlayOnTheThirdAndLocksTheSecond()
    {
        GameObject map = OpenMap();
        GameObject play = C(map, "_O_button_PlayGame"), last = C(map, "_J_button_last"), next = C(map, "_J_button_next");
        // On the first island there is nothing to go back to, so the back button starts hidden,
        // and the lock overlay starts shown.
        Assert.False(last.activeSelf);
        Assert.True(C(map, "GameLock").activeSelf);

        // One click on next shows the second island's head and hides the first, and the test
        // expects the first cable under the second head to become visible.
        HostUI.Click(next);
        Assert.True(C(map, "BG/GameHead2").activeSelf);
        Assert.False(C(map, "BG/GameHead1").activeSelf);
        Assert.True(C(map, "BG/GameHead2/Cables/Cable_1").activeSelf);
        // The second island is locked, so Play pushes the unlock panel instead of starting a game;
        // it is popped so that the next Peek checks are not affected.
        HostUI.Click(play);
        Assert.Equal(UI_Type._UnlockPanel, Peek());
        UIManager.Instance.PopObject();

        HostUI.Click(next);
        Assert.True(C(map, "BG/GameHead3").activeSelf);
        // On the third island, both Play and next are hidden, which makes the third island the
        // last one that can be reached.
        Assert.False(play.activeSelf);
        Assert.False(next.activeSelf);

        // Two clicks on back return from the third island to the first; the index is checked as 0
        // to show that the buttons and the stored island index stay in step.
        HostUI.Click(last);
        HostUI.Click(last);
        Assert.True(C(map, "BG/GameHead1").activeSelf);
        Assert.True(play.activeSelf);
        Assert.False(last.activeSelf);
        Assert.Equal(0, UI_GamePanelButton.Instance.islandIndex);
    }

    [Fact]
    public void MapButtonsOpenTheirPanels()
    {
        GameObject map = OpenMap();
        // Each pair is clicked, checked and popped in turn, so every button starts from the map
        // being on top; the lock overlay is clicked like a button as well.
        foreach (var (button, panel) in new[] { ("_O_button_Set", UI_Type._SettingPanel), ("_O_button_store", UI_Type._ShoppingPanel),
            ("_O_button_trophy", UI_Type._DieNotePanel), ("_O_button_diary", UI_Type._SuccessJJPanel), ("GameLock", UI_Type._UnlockPanel) })
        {
            HostUI.Click(C(map, button));
            Assert.Equal(panel, Peek());
            UIManager.Instance.PopObject();
        }
        // After the loop, the test expects taskopen to be 1, so one of the buttons above must set
        // it.
        Assert.Equal(1, GameContext.Instance.taskopen);
        // Exit is not popped, and it is expected to leave the main screen on top of the stack.
        HostUI.Click(C(map, "_O_button_Exit"));
        Assert.Equal(UI_Type._PlayPanel, Peek());
    }

    [Fact]
    public void MapCoinLabelRunsUpToTheNewTotal()
    {
        GameObject map = OpenMap();
        Text label = C(map, "_T_Gold_Money").GetComponent<Text>();
        // The label starts at the starting balance of 120; the total is then set to 420 behind the
        // label's back.
        Assert.Equal("120", label.text);
        GameContext.Instance.coin = 420;
        TestHost.Frames(2);
        // Two frames in, the label must show a number strictly between the old and the new total,
        // which proves that it counts up instead of jumping.
        Assert.InRange(int.Parse(label.text), 121, 419);
        // Sixty more frames are enough for the label to finish counting and rest exactly on the
        // new total.
        TestHost.Frames(60);
        Assert.Equal("420", label.text);
    }

    [Fact]
    public void MapVideoButtonPaysFiveCoinsAfterTheVideo()
    {
        GameObject map = OpenMap();
        // The ad config server's answer (none here) comes over the network before the video loads.
        TestHost.Until(() => AdMgr.Instance.IsRewardVideoAdLoaded);
        HostUI.Click(C(map, "_VideoBtn"));
        TestHost.Frames(5);
        // 120 + 5 = 125 after the first video; the video panel is expected on top afterwards.
        Assert.Equal(125, GameContext.Instance.coin);
        Assert.Equal(UI_Type._VideoPanel, Peek());

        // Coins earned since (the level-up game's two) are kept by the next video.
        Scores.Instance.GetLevelUpCoin();
        Scores.Instance.GetLevelUpCoin();
        Scores.Instance.StoreLevelUpCoin();
        // Popping the video panel returns to the map, and a fresh ad has to load before the second
        // click.
        UIManager.Instance.PopObject();
        TestHost.Until(() => AdMgr.Instance.IsRewardVideoAdLoaded);
        HostUI.Click(C(map, "_VideoBtn"));
        TestHost.Frames(5);
        Assert.Equal(132, GameContext.Instance.coin);
    }
    // Shop

    static void Shop(GameObject go)
    {
        GameObject tab = Make(go, "_Tab");
        foreach (string name in new[] { "_J_Button_Tab1", "_J_Button_Tab2" })
        {
            TestHost.Child<Button>(tab, name);
            // Each tab gets an inner child with the same path as its selected mark; the tests read
            // that child's active state to tell which tab is chosen.
            Make(tab, name + "/_J_Button_Tab");
        }
        Buttons(go, "_J_Button_Exit");
        // One cell per pack, named after its price; the scene holds the captions inside the cells.
        var packs = ConfigManager.Instance.GetShopList();
        for (int i = 0; i < packs.Count; i++)
        {
            // A cell is named after its pack's dollar price, so "_Grid/4.99" finds it; two packs
            // with the same price would give cells that share a path.
            GameObject cell = Make(go, "_Grid/" + packs[i].dollars);
            TestHost.Child<Button>(cell, "_Shopping").gameObject.AddComponent<Image>();
            TestHost.Child<Image>(cell, "_BG_Icon");
            TestHost.Child<Text>(cell, "_BG_Icon/_BG_Red/_T_Text_Num");
            Make(cell, "_BG_Gold");
            // The captions that the scene keeps under the panel are numbered from 1, and each one
            // is moved into the matching cell. The _Shopping_T_ labels are numbered from 0, so
            // cell i gets _Shopping_T_i: the 4.99 cell is index 1.
            go.transform.Find("_Shopping_Text" + (i + 1)).SetParent(cell.transform);
            go.transform.Find("_T_Text_Icon" + (i + 1)).SetParent(Make(cell, "_Shopping").transform);
            TestHost.Child<Text>(cell, "_Shopping_T_" + i);
            TestHost.Child<Text>(cell, "Price/Price_text");
        }
        // The reward popup's children must exist, because a booster purchase pushes the draw
        // panel.
        Popup(go);
        go.AddComponent<UIShoppingPanelButton>();
    }

    static GameObject OpenShop()
    {
        GameObject shop = Boot("_ShoppingPanel", Shop);
        UIManager.Instance.PushObject(UI_Type._ShoppingPanel);
        return shop;
    }

    [Fact]
    public void ShopTabsSwitchAndABoosterIsBoughtWithCoins()
    {
        GameObject shop = OpenShop();
        // The 4.99 pack is index 1 in the shop list, so its own count label is _Shopping_T_1,
        // which the first tab shows as "x 260".
        GameObject cell = C(shop, "_Grid/4.99");
        Assert.True(C(cell, "_Shopping_T_1").activeSelf);
        Assert.Equal("x 260", C(cell, "_Shopping_T_1").GetComponent<Text>().text);

        // Tab 2 marks itself and clears tab 1's mark; the same cell then hides its pack count and
        // shows a price of 100.
        HostUI.Click(C(shop, "_Tab/_J_Button_Tab2"));
        Assert.True(C(shop, "_Tab/_J_Button_Tab2/_J_Button_Tab").activeSelf);
        Assert.False(C(shop, "_Tab/_J_Button_Tab1/_J_Button_Tab").activeSelf);
        Assert.False(C(cell, "_Shopping_T_1").activeSelf);
        Assert.Equal("100", C(cell, "Price/Price_text").GetComponent<Text>().text);

        // Buying the booster in this cell takes 100 of the 120 coins, leaving 20. It raises the
        // count of item list entry 1 to 1 and the cell's red badge to "1", and it pushes the
        // reward popup.
        HostUI.Click(C(cell, "_Shopping"));
        Assert.Equal(1, ConfigManager.Instance.GetItemList()[1].count);
        Assert.Equal(20, GameContext.Instance.coin);
        Assert.Equal("1", C(cell, "_BG_Icon/_BG_Red/_T_Text_Num").GetComponent<Text>().text);
        Assert.Equal(UI_Type._DrawPanel, Peek());
        // The popup closes itself within 0.6 seconds of run time, and the shop is then back on
        // top.
        TestHost.Run(0.6f);
        Assert.Equal(UI_Type._ShoppingPanel, Peek());

        // With 20 coins, the second booster click buys nothing. The test expects the shop to
        // switch back to tab 1 instead, where the pack count is shown again.
        HostUI.Click(C(cell, "_Shopping"));
        Assert.Equal(1, ConfigManager.Instance.GetItemList()[1].count);
        Assert.Equal(20, GameContext.Instance.coin);
        Assert.True(C(shop, "_Tab/_J_Button_Tab1/_J_Button_Tab").activeSelf);
        Assert.True(C(cell, "_Shopping_T_1").activeSelf);
    }

    [Fact]
    public void ShopCoinPackGoesToTheStoreWhichIsUnpaid()
    {
        GameObject shop = OpenShop();
        // On tab 1, the 4.99 cell is a coin pack, so the click goes to the store; the store
        // declines it, the decline is logged, and the balance stays at 120.
        HostUI.Click(C(shop, "_Grid/4.99/_Shopping"));
        TestHost.Run(0.6f);
        Assert.True(TestHost.Logged("purchase of dumb_260_coins declined"));
        Assert.Equal(120, GameContext.Instance.coin);
    }

    [Fact]
    public void ShopAddsTheCoinsOfAPackTheStorePaidFor()
    {
        OpenShop();
        var product = new Product(new ProductDefinition("dumb_600_coins", ProductType.Consumable));
        // A purchase the store reports as paid is handed straight to the purchaser; the 600 coins
        // of the pack are added to the 120, giving 720.
        Purchaser.Instance.ProcessPurchase(new PurchaseEventArgs(product));
        Assert.Equal(720, GameContext.Instance.coin);
    }
    // Bag

    static GameObject OpenBag(int coins)
    {
        GameObject bag = Boot("_BagPanel", go =>
        {
            // The balance is set inside the build action, so the bag panel sees it when it is
            // booted.
            GameContext.Instance.coin = coins;
            Buttons(go, "_J_Button_Exit", "_B_Button_Go");
            TestHost.Child<Text>(go, "_B_Text_GetTime");
            go.AddComponent<UIBagPanel>();
        });
        UIManager.Instance.PushObject(UI_Type._BagPanel);
        return bag;
    }

    [Fact]
    public void BagLimitedOfferPractisesTheFirstThreeIsland2GamesFor250Coins()
    {
        GameObject bag = OpenBag(300);
        HostUI.Click(C(bag, "_B_Button_Go"));
        // The offer costs 250, so 300 leaves 50. It hides the limit offer on the main screen and
        // returns to it.
        Assert.Equal(50, GameContext.Instance.coin);
        Assert.True(UI_PlayPanelButton.isHiddenLimit);
        Assert.Equal(UI_Type._PlayPanel, Peek());
        string dir = Application.persistentDataPath;
        // The program is restarted on the same data folder to show that the bought practice was
        // saved. Row 1 of the games table is the second island: its first three games are bought
        // and the fourth is not.
        TestHost.Restart(dir);
        for (int i = 0; i < 4; i++)
            Assert.Equal(i < 3, ConfigManager.Instance.GetGameInfo(GameRandomManager.games[1, i]).buyPractice);
    }

    [Fact]
    public void BagLimitedOfferOpensTheShopWhenCoinsAreShort()
    {
        GameObject bag = OpenBag(249);
        HostUI.Click(C(bag, "_B_Button_Go"));
        // With 249 coins, one short of the price, the click opens the shop. The balance is left
        // alone, and no practice is bought.
        Assert.Equal(UI_Type._ShoppingPanel, Peek());
        Assert.Equal(249, GameContext.Instance.coin);
        Assert.False(ConfigManager.Instance.GetGameInfo(GameRandomManager.games[1, 0]).buyPractice);
    }

    // Daily gift

    static void DailyGift(GameObject go)
    {
        Buttons(go, "_J_Button_RECE", "_J_Button_Exit");
        // Seven day cells are made, Day0 to Day6, each with its gold sprite loaded from Resources.
        // The draw popup later shows this sprite, and the tests check it by name.
        for (int i = 0; i < 7; i++)
        {
            GameObject day = Make(go, "_J_Button_Day/Day" + i);
            day.AddComponent<Image>();
            TestHost.Child<Text>(day, "_T_Text_Day");
            Make(day, "_Gold");
            Make(day, "_Check");
            TestHost.Child<Image>(day, "_J_Gold").sprite = Resources.Load<Sprite>("_UI_Picture/_EveryDay/gold_" + i);
        }
        Popup(go);
        go.AddComponent<UIEverydayLoginPanel>();
    }

    static GameObject OpenDailyGift(int loginDays)
    {
        GameObject gift = Boot("_EverydayLoginPanel", go =>
        {
            // The login day count is set before the panel is built; it decides which day is today
            // and which days show as already claimed.
            GameContext.Instance.continuelogindays = loginDays;
            DailyGift(go);
        });
        UIManager.Instance.PushObject(UI_Type._EverydayLoginPanel);
        return gift;
    }

    /// <summary>The program started again on the same data folder, and the daily gift opened.</summary>
    static GameObject ReopenDailyGift()
    {
        // Restart keeps the data folder, so the saved login day and the claimed state are read
        // back on this start.
        GameObject gift = GameRound.Restart(("_EverydayLoginPanel", DailyGift)).transform.Find("_EverydayLoginPanel").gameObject;
        UIManager.Instance.PushObject(UI_Type._EverydayLoginPanel);
        return gift;
    }

    [Fact]
    public void DailyGiftOfTodayIsClaimedOnceWithItsPopup()
    {
        GameObject gift = OpenDailyGift(0);
        GameObject today = C(gift, "_J_Button_Day/Day0");
        // Day0 is today's gift and is unclaimed. Day1's gold mark is shown because it is still to
        // come.
        Assert.False(C(today, "_Check").activeSelf);
        Assert.True(C(gift, "_J_Button_Day/Day1/_Gold").activeSelf);

        HostUI.Click(today);
        // Today's gift adds 50 coins (120 + 50 = 170), checks the day, raises the login count to 1
        // and opens the popup with the gold_0 sprite.
        Assert.Equal(170, GameContext.Instance.coin);
        Assert.True(C(today, "_Check").activeSelf);
        Assert.Equal(1, GameContext.Instance.continuelogindays);
        Assert.Equal(UI_Type._DrawPanel, Peek());
        Assert.Equal("gold_0", C(gift.transform.parent.gameObject, "_DrawPanel/_Icon").GetComponent<Image>().sprite.name);
        TestHost.Run(0.6f);
        Assert.Equal(UI_Type._EverydayLoginPanel, Peek());

        // A second click on the same day pays nothing and leaves the count at 1; the receive
        // button then returns to the main screen.
        HostUI.Click(today);
        Assert.Equal(170, GameContext.Instance.coin);
        Assert.Equal(1, GameContext.Instance.continuelogindays);
        HostUI.Click(C(gift, "_J_Button_RECE"));
        Assert.Equal(UI_Type._PlayPanel, Peek());
    }

    [Fact]
    public void DailyGiftOfTheSecondDayIsABooster()
    {
        GameObject gift = OpenDailyGift(1);
        // With one login day, Day0 already shows its check, and Day1 is today.
        Assert.True(C(gift, "_J_Button_Day/Day0/_Check").activeSelf);
        HostUI.Click(C(gift, "_J_Button_Day/Day1"));
        // The second day's gift is a booster: it raises item list entry 1 and leaves the coins at
        // 120, and the popup shows shop_1.
        Assert.Equal(1, ConfigManager.Instance.GetItemList()[1].count);
        Assert.Equal(120, GameContext.Instance.coin);
        Assert.Equal(2, GameContext.Instance.continuelogindays);
        Assert.Equal("shop_1", C(gift.transform.parent.gameObject, "_DrawPanel/_Icon").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void DailyGiftIsGivenOnceADayAcrossStarts()
    {
        GameObject gift = OpenDailyGift(0);
        HostUI.Click(C(gift, "_J_Button_Day/Day0"));
        Assert.Equal(170, GameContext.Instance.coin);

        // On a restart the same day, Day0 is kept as claimed, and Day1 is not yet due: clicking it
        // gives no booster and the count stays at 1.
        gift = ReopenDailyGift();
        Assert.True(C(gift, "_J_Button_Day/Day0/_Check").activeSelf);
        HostUI.Click(C(gift, "_J_Button_Day/Day1"));
        Assert.Equal(0, ConfigManager.Instance.GetItemList()[1].count);
        Assert.Equal(1, GameContext.Instance.continuelogindays);

        // The next day: the day saved at the last start is yesterday.
        GameContext.Instance.lastlogintime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        gift = ReopenDailyGift();
        HostUI.Click(C(gift, "_J_Button_Day/Day1"));
        Assert.Equal(1, ConfigManager.Instance.GetItemList()[1].count);
        Assert.Equal(2, GameContext.Instance.continuelogindays);
        Assert.Equal(170, GameContext.Instance.coin);
    }

    // Settings

    static GameObject OpenSettings()
    {
        GameObject settings = Boot("_SettingPanel", go =>
        {
            Buttons(go, "_J_Button_Exit", "_Start_Button_FIX", "_J_Button_Not", "_J_Button_Sound");
            // The language buttons sit under a GridLayoutGroup, and the component's table field is
            // pointed at that content before the panel is booted.
            GameObject content = TestHost.Child<GridLayoutGroup>(go, "Languages/Content").gameObject;
            Buttons(content, "english", "chinese", "chinesetr");
            go.AddComponent<UISettingPanel>().fuckTable = content.transform;
            // Config entry 2 is hidden before the panel builds its list, so its button is expected
            // to be inactive while the others stay shown.
            LanguageConfig.Instance.languageDatas[2].SetShowLanguage(false);  // a language the config hides is not offered
        });
        UIManager.Instance.PushObject(UI_Type._SettingPanel);
        return settings;
    }

    // The knob's press and release, as the event system hands them to its trigger.
    static void Toggle(GameObject knob)
    {
        EventTriggerListener trigger = knob.GetComponent<EventTriggerListener>();
        // Both calls pass null event data, so the knob's press and release handlers must not read
        // it.
        trigger.OnPointerDown(null);
        trigger.OnPointerUp(null);
    }

    [Fact]
    public void SettingsSoundAndNotificationTogglesFlipAndMoveTheirKnobs()
    {
        GameObject settings = OpenSettings();
        GameObject sound = C(settings, "_J_Button_Sound"), note = C(settings, "_J_Button_Not");
        // Each toggle flips its flag. An off switch moves its knob to x = 170, and turning the
        // sound back on returns the knob to zero.
        Toggle(sound);
        Assert.False(GameContext.Instance.soundon);
        Assert.Equal(new Vector2(170, 0), sound.GetComponent<RectTransform>().anchoredPosition);
        Toggle(note);
        Assert.False(GameContext.Instance.notificationon);
        Assert.Equal(new Vector2(170, 0), note.GetComponent<RectTransform>().anchoredPosition);
        Toggle(sound);
        Assert.True(GameContext.Instance.soundon);
        Assert.Equal(Vector2.zero, sound.GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void SettingsLanguageSwitchesEveryCaptionAndIsKeptForTheNextStart()
    {
        GameObject settings = OpenSettings();
        // The hidden language button stays inactive, which is how the list leaves that language
        // out.
        Assert.True(C(settings, "Languages/Content/chinese").activeSelf);
        Assert.False(C(settings, "Languages/Content/chinesetr").activeSelf);
        GameObject ui = settings.transform.parent.gameObject;
        // A caption on a different panel, the main screen, is checked before and after the click,
        // which shows that a language switch reaches every panel, not only settings.
        Assert.Equal("Play", C(ui, "_PlayPanel/_T_Text_Play1").GetComponent<Text>().text);
        HostUI.Click(C(settings, "Languages/Content/chinese"));
        Assert.Equal("开始", C(ui, "_PlayPanel/_T_Text_Play1").GetComponent<Text>().text);
        Assert.Equal("声音", C(settings, "_T_Text_Sou").GetComponent<Text>().text);

        // The program is restarted on the same data folder and the scene is built again. After a
        // second of run time, the main screen's caption is still in Chinese, so the choice was
        // saved.
        TestHost.Restart(Application.persistentDataPath);
        ui = SceneBuilder.Build();
        TestHost.Run(1);
        Assert.Equal("开始", C(ui, "_PlayPanel/_T_Text_Play1").GetComponent<Text>().text);
    }
}
