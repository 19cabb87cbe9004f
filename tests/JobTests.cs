/*
 * Drives the game through its player-facing jobs. Each test builds a scene with the base-class
 * helpers, taps objects by path and moves simulated time with Wait, WaitFor or single Frame calls.
 * It then asserts on scene objects, PlayerPrefs, the profile's seed and the captured console
 * lines. Several tests load the cafe more than once: PlayerPrefs set before a reload carry into
 * the new scene, which is how saved unlocks and progress are checked. Many timings are bracketed
 * by a pair of waits, so moving a delay in the game fails one side of the bracket.
 */
using System.Linq;
using BitBenderGames;
using FarmCashier;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of shared/JOBS.md, from its start to the result it names.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Main menu flow: the banner on load, the about page and its link, the consent dialog, the
    /// Escape exit flow, the more-apps link, Play into the cafe, and Quit from the exit dialog.
    /// </summary>
    [Fact]
    public void Job01_MainMenu()
    {
        Menu();
        Assert.Contains("Ad: banner shown", Output);
        Tap("AboutUsButton");
        Assert.True(Active("AboutUs"));
        Tap("Link");
        Assert.Contains("Open URL: https://example.com/privacy-policy", Output);
        Tap("AboutUs/Close");
        Assert.False(Active("AboutUs"));
        Tap("Consent");
        Assert.True(Active("ConsentDialog"));
        // Output is cleared so the exact-equality check below sees only the lines of the Escape
        // frame, in the order the game writes them.
        ClearOutput();
        // Escape is held for exactly one frame and released before any further frame or tap, so
        // the exit flow is triggered once.
        Engine.heldKey = KeyCode.Escape;
        Engine.Frame();
        Engine.heldKey = KeyCode.None;
        Assert.Equal("Ad: interstitial at placement 0\nAnalytics: Exit Ad Shown\nAnalytics: Banner hide, exit dialogue shown\nAd: banner hidden\n", Output);
        Assert.True(Active("ExitDialog"));
        // PlayOn closes the exit dialog and must bring the banner back as the last written line.
        Tap("PlayOn");
        Assert.False(Active("ExitDialog"));
        Assert.EndsWith("Ad: banner shown\n", Output);
        Tap("MoreApps");
        Assert.Contains("Open URL: https://play.google.com/store/apps/dev?id=0000000000000000000", Output);
        // Play must first play the click sound and then hide the banner; these are the first two
        // lines after clearing.
        ClearOutput();
        Tap("Play");
        Assert.StartsWith("Sound: button click\nAd: banner hidden\n", Output);
        Assert.True(Active("CafeCanvas"));
        // The menu is reloaded and Escape pressed again, so Quit is tapped in a fresh exit dialog
        // and must set the engine's quit flag.
        Menu();
        Engine.heldKey = KeyCode.Escape;
        Engine.Frame();
        Tap("Quit");
        Assert.True(Engine.quit);
    }

    /// <summary>
    /// Each example button must write its expected line. Output is cleared per button, so a line
    /// left by an earlier button cannot satisfy a later check.
    /// </summary>
    [Fact]
    public void Job02_SdkExampleButtons()
    {
        Menu();
        foreach (var (button, line) in new[]
        {
            ("ShowBanner", "Ad: banner shown"), ("HideBanner", "Ad: banner hidden"), ("ExitAd", "Ad: exit ad shown\nAnalytics: showExitAd"),
            ("RewardedVideo", "Ad: rewarded video watched\nRewarded Video Ad Shown...User shall be reawarded Here."),
            ("PauseAd", "Ad: interstitial at placement 3"), ("GamePlayAd", "Ad: interstitial at placement 2"),
            ("MainMenuAd", "Ad: interstitial at placement 1"), ("LevelSelectionAd", "Ad: interstitial at placement 5"),
            ("LogEvent", "Analytics: testScene"), ("Feedback", "Feedback: mail opened"), ("RateApp", "Rate: store page opened"),
            ("Purchase", "Purchase Cancelled with SKU::com.pelderix.fighter.captain.flyingrobot.games.double_health"),
        })
        {
            ClearOutput();
            Tap(button);
            Assert.Contains(line, Output);
        }

        // In the cafe, the static rewarded-video call writes no reward line. After returning to
        // the menu, one tap must write the reward line exactly once, so a round trip through the
        // scenes must not double it.
        Tap("Play");
        ClearOutput();
        ConsoliGSSUtills.showRewardedVideo();
        Assert.DoesNotContain("User shall be reawarded", Output);
        Menu();
        ClearOutput();
        Tap("RewardedVideo");
        Assert.Single(Output.Split('\n'), l => l.StartsWith("Rewarded Video Ad Shown"));
    }

    /// <summary>
    /// The cafe is loaded by hand instead of through Cafe, so the start-up timeline can be checked
    /// from frame one. With no saved level, both level labels read 1.
    /// </summary>
    [Fact]
    public void Job03_CafeStart()
    {
        PlayerPrefs.SetInt("TutorialStep", 6);
        Engine.LoadScene(1);
        Engine.Frame();
        Assert.Equal("1", Get<Text>("CafeUI/Level").text);
        Assert.Equal("1", Get<Text>("NextLevelDialog/Level").text);
        // The match-3 camera is still live at 1.4 s and replaced by the cafe camera by 1.6 s. The
        // loading screen then lasts until 2.6 s, which is the point the Cafe helper waits for.
        Wait(1.4f);
        Assert.True(Active("Match3Camera"));
        Wait(0.2f);
        Assert.False(Active("Match3Camera"));
        Assert.True(Active("CafeCamera"));
        Assert.True(Active("CafeCanvas/LoadingScreen"));
        Wait(1f);
        Assert.False(Active("CafeCanvas/LoadingScreen"));
        Assert.True(Active("CafeUI"));
        Assert.True(Active("LevelList"));
        GameManager game = GameManager.instance;
        // Saved level 0 comes up as level 1 with 5 customers and 40 as timeOfCustomer.
        Assert.Equal((1, 5, 40), (game.levelNumber, game.totalCustomers, game.timeOfCustomer));
        Assert.True(Active("Soda"));
        // One customer is inside at 2.6 s and still only one at 7.4 s; the second is in by 11.8 s,
        // which brackets the gap between arrivals.
        Assert.Single(game.customerManager.customer, c => c.isInResturent);
        Wait(4.8f);
        Assert.Single(game.customerManager.customer, c => c.isInResturent);
        Wait(4.4f);
        Assert.Equal(2, game.customerManager.customer.Count(c => c.isInResturent));
    }

    /// <summary>
    /// Waits for the first chair's order bubble. It then checks that the seated customer is
    /// parented to the chair, that the bubble's first item names the customer's first order and
    /// that the patience bar shows.
    /// </summary>
    [Fact]
    public void Job04_Seating()
    {
        GameManager game = Cafe();
        Chair chair = Get<Chair>("Table0/Chair0");
        WaitFor(() => chair.orderBoxItem.activeSelf, 20);
        Customer customer = chair.customerOnChair.GetComponent<Customer>();
        Assert.True(customer.isSeatedOnTable);
        Assert.Same(chair.transform, customer.transform.parent);
        Assert.True(chair.orderBoxItem.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(customer.orderListCustomer[0].GetComponent<Item>().nameOfItem, chair.orderBoxItem.transform.GetChild(0).GetComponent<Item>().nameOfItem);
        Assert.True(chair.patienceBar.transform.parent.gameObject.activeSelf);

        // Marking every table as taken makes sendAvailabeCustomer turn a customer back. Within 10
        // s that customer must be deactivated and no longer counted as inside.
        foreach (Table table in game.tableManager.table) table.isFree = false;
        game.customerManager.sendAvailabeCustomer(game.orderList);
        Customer turned = game.customerManager.customer.First(c => c.isCustomerGoingHome);
        Wait(10f);
        Assert.False(turned.gameObject.activeSelf);
        Assert.False(turned.isInResturent);
    }

    /// <summary>
    /// At level 0 the BBQ starts locked, so a steak sent for cooking only waits in the BBQ's queue,
    /// even after 6 s.
    /// </summary>
    [Fact]
    public void Job05_CookingOnAllSevenMachines()
    {
        Cafe();
        Cook("Steak");
        Wait(6f);
        Assert.Contains(Get<Machines>("BBQ").queuOfItemForPrepare, i => i.name == "Steak(Clone)");

        // isunlockAll is saved before the cafe is reloaded, so all seven machines start unlocked.
        // Each dish must then be cooked and on its own machine's stool within 5.5 s of being sent.
        PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
        Cafe();
        string[] dishes = { "Steak", "RedCola", "Kulfi", "YellowCup", "HotDog", "Custer", "CupCake1" };
        foreach (string dish in dishes) Cook(dish);
        Wait(5.5f);
        foreach (string dish in dishes)
            Assert.Contains(Get<Item>(dish).machine.stool.GetComponent<ItemStool>().itemOnStool,
                i => i != null && i.name == dish + "(Clone)" && i.GetComponent<Item>().isCooked);
    }

    /// <summary>
    /// Serves the popcorn order and follows the chair through coins, the count of customers and the
    /// customer's exit.
    /// </summary>
    [Fact]
    public void Job06_Serving()
    {
        GameManager game = Cafe();
        Chair chair = PopcornChair();
        WaitFor(() => Active("PopCorn/Stool/PinkCup(Clone)"), 10);
        Customer customer = chair.customerOnChair.GetComponent<Customer>();
        Tap("PinkCup(Clone)");
        // Within 0.5 s of the tap, the first order icon on the chair hides.
        Wait(0.5f);
        Assert.False(chair.orderBoxItem.transform.GetChild(0).gameObject.activeSelf);
        // customerLeave is set one short of totalCustomers before this customer leaves. The checks
        // below then expect customersCount to reach 0 within 2.1 s and read 1 a tenth of a second
        // later, with one more customer inside than before.
        game.customerLeave = game.totalCustomers - 1;
        WaitFor(() => chair.coinsChairHas != null, 7);
        Assert.Same(chair.table.transform, chair.coinsChairHas.transform.parent);
        int inside = game.customerManager.customer.Count(c => c.isInResturent);
        WaitFor(() => game.customersCount == 0, 2.1f);
        Wait(0.1f);
        Assert.Equal(1, game.customersCount);
        Assert.Equal(inside + 1, game.customerManager.customer.Count(c => c.isInResturent));
        WaitFor(() => !customer.gameObject.activeSelf, 15);

        // A cooked cola that no order asked for is tapped. Both stool slots must be free again and
        // the clone must be gone.
        ItemStool stool = Get<ItemStool>("Soda/Stool");
        Cook("RedCola");
        Wait(5.5f);
        Tap("RedCola(Clone)");
        Wait(0.5f);
        Assert.Equal(new[] { true, true }, stool.positionFree);
        Assert.Null(Obj("RedCola(Clone)"));

        // In a freshly loaded cafe, customerLeave is still 0 once an order with a partly locked
        // item shows, which may take up to 60 s.
        game = Cafe();
        WaitFor(() => game.orderList.Exists(o => o.GetComponent<Item>().isPartialyLocked), 60);
        Assert.Equal(0, game.customerLeave);
    }

    /// <summary>
    /// Patience: the bar's fill drops within 2 s of the order showing. Once isTimeOut is set, the
    /// customer leaves and no coins are put at the chair.
    /// </summary>
    [Fact]
    public void Job07_Patience()
    {
        Cafe();
        Chair chair = Get<Chair>("Table0/Chair0");
        WaitFor(() => chair.orderBoxItem.activeSelf, 20);
        Customer customer = chair.customerOnChair.GetComponent<Customer>();
        float full = chair.patienceBar.GetComponent<Image>().fillAmount;
        Wait(2f);
        Assert.True(chair.patienceBar.GetComponent<Image>().fillAmount < full);
        WaitFor(() => customer.isTimeOut, 45);
        WaitFor(() => !customer.gameObject.activeSelf, 15);
        Assert.Null(chair.coinsChairHas);
    }

    /// <summary>
    /// Tapping the chair's coins sends a flying coin. The coins reach the seed balance between 2.4
    /// and 2.6 s after the tap, so 0 becomes 20 and the label follows.
    /// </summary>
    [Fact]
    public void Job08_Coins()
    {
        Cafe();
        Chair chair = ServeFirstCustomer();
        Engine.Tap(chair.coinsChairHas);
        Assert.NotNull(Obj("CoinFly/FlyingCoin(Clone)"));
        Wait(2.4f);
        Assert.Equal(0, Seed);
        Wait(0.2f);
        Assert.Equal(20, Seed);
        Assert.Equal("20", Get<Text>("Seed").text);

        // playPArticles(30) leaves new coins at the chair. Seating the next free customer there
        // must clear them within 1.3 s and credit them 2.5 s later: 20 + 30 = 50.
        chair.playPArticles(30);
        Customer[] pool = GameManager.instance.customerManager.customer;
        WaitFor(() => pool.Any(c => !c.isInResturent), 30);
        Customer next = pool.First(c => !c.isInResturent);
        next.gameObject.SetActive(true);
        chair.sitCustomer(next.gameObject);
        Wait(1.3f);
        Assert.Null(chair.coinsChairHas);
        Wait(2.5f);
        Assert.Equal(50, Seed);
    }

    /// <summary>
    /// Tapping a machine opens its order bar. Tapping another machine closes the first bar, and
    /// tapping the same machine again closes its own.
    /// </summary>
    [Fact]
    public void Job09_OrderBar()
    {
        Cafe();
        Tap("PopCorn");
        Wait(0.5f);
        Assert.True(Active("PopCorn/OrderBar/Menu"));
        Assert.False(Active("PopCorn/OrderBar/Menu/Holder0"));
        Tap("Soda");
        Wait(0.5f);
        Assert.True(Active("Soda/OrderBar"));
        Assert.False(Active("PopCorn/OrderBar"));
        Tap("Soda");
        Wait(0.5f);
        Assert.False(Active("Soda/OrderBar"));

        // Holder0 in the popcorn menu stays hidden at saved level 0 but shows at saved level 2.
        Cafe(2);
        Tap("PopCorn");
        Wait(0.5f);
        Assert.True(Active("PopCorn/OrderBar/Menu/Holder0"));
    }

    /// <summary>
    /// Sending a steak to the locked BBQ opens the unlock dialog, and NotNow only closes it.
    /// </summary>
    [Fact]
    public void Job10_Unlocking()
    {
        Cafe();
        Assert.True(Active("Soda"));
        Assert.True(Active("BBQLock/Price"));
        Cook("Steak");
        Assert.True(Active("UnlockDialog"));
        Tap("UnlockDialog/NotNow");
        Assert.False(Active("UnlockDialog"));
        // With 30 seed, OK leads to the store and the BBQ stays locked. With 80 seed, OK unlocks
        // it and leaves 30, so the price is 80 − 30 = 50.
        ProfileAssistant.main.local_profile["seed"] = 30;
        Tap("BBQLock");
        Tap("UnlockDialog/OK");
        Assert.True(Active("Store"));
        Assert.False(Active("BBQ"));
        ProfileAssistant.main.local_profile["seed"] = 80;
        Tap("BBQLock");
        Tap("UnlockDialog/OK");
        Assert.True(Active("BBQ"));
        Assert.False(Active("BBQLock"));
        Assert.Equal(30, Seed);
        // The steak sent before the unlock is cooked and on the BBQ stool within 5.5 s.
        Wait(5.5f);
        Assert.Contains(Get<ItemStool>("BBQ/Stool").itemOnStool, i => i != null && i.name == "Steak(Clone)");

        // A lock gated by level shows a hint instead. The hint is still up at 2.9 s and gone by
        // 3.1 s.
        Tap("IceCreamLock");
        Assert.Equal("Unlocks at Lvl 3", Get<Text>("UnlockHint").text);
        Wait(2.9f);
        Assert.True(Active("UnlockHint"));
        Wait(0.2f);
        Assert.False(Active("UnlockHint"));

        // The BBQ stays unlocked after a reload. The shop disables camera dragging, and dragging
        // comes back only when ShopDialog is closed.
        Cafe();
        Assert.True(Active("BBQ"));
        Tap("Shop");
        Assert.True(Active("Store"));
        Assert.False(MobileTouchCamera.Instance.enabled);
        // With no coins, Refresh followed by OK in the power-up dialog opens ShopDialog.
        Tap("Refresh");
        Wait(0.4f);
        Tap("PowerUpDialog/OK");
        Wait(0.7f);
        Assert.True(Active("ShopDialog"));
        Tap("ShopDialog/Cross");
        Wait(0.4f);
        Assert.False(Active("ShopDialog"));
        Assert.True(MobileTouchCamera.Instance.enabled);
    }

    /// <summary>
    /// Sending kulfi brings up the next-level dialog between 4.9 and 5.1 s.
    /// </summary>
    [Fact]
    public void Job11_NextLevelHint()
    {
        Cafe();
        Cook("Kulfi");
        Wait(4.9f);
        Assert.False(Active("NextLevelDialog"));
        Wait(0.2f);
        Assert.True(Active("NextLevelDialog"));
        // TouchOff runs first, so an enabled camera afterwards shows that Close switches touch
        // back on.
        Tap("TouchOff");
        Tap("NextLevelDialog/Close");
        Assert.False(Active("NextLevelDialog"));
        Assert.True(Active("CafeUI"));
        Assert.True(MobileTouchCamera.Instance.enabled);
    }

    /// <summary>
    /// Walks the tutorial from step 0. Each dialog slows time to 0.0001 until OK, and OK saves the
    /// next step and sets time back to 1; the play button stays hidden at the start.
    /// </summary>
    [Fact]
    public void Job12_Tutorial()
    {
        Cafe(tutorialStep: 0);
        WaitFor(() => Active("TutorialDialog/OK"), 10);
        Assert.StartsWith("Welcome to the Cafe.", Get<Text>("TutorialDialog/Text").text);
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.False(Active("Match3Play"));
        Tap("TutorialDialog/OK");
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialStep"));
        Assert.Equal(1f, Time.timeScale);

        WaitFor(() => Active("TutorialDialog/OK"), 20);
        Assert.StartsWith("Once the Customers have placed the order", Get<Text>("TutorialDialog/Text").text);
        Tap("TutorialDialog/OK");
        Assert.Equal(2, PlayerPrefs.GetInt("TutorialStep"));
        // unlockItem on the BBQ lock is called between dialogs. The text checks show which dialog
        // each call brings up, ending on the prompt to play match 3.
        Get<UnlokingItem>("BBQLock").unlockItem();
        WaitFor(() => Get<Text>("TutorialDialog/Text").text.StartsWith("Once the Order is completed you can serve"), 10);
        Get<UnlokingItem>("BBQLock").unlockItem();
        WaitFor(() => Active("TutorialDialog/OK"), 10);
        Assert.Equal("Collect coins once the customer is gone.", Get<Text>("TutorialDialog/Text").text);
        Assert.Equal(3, PlayerPrefs.GetInt("TutorialStep"));
        Tap("TutorialDialog/OK");
        Get<UnlokingItem>("BBQLock").unlockItem();
        Wait(0.5f);
        Get<UnlokingItem>("BBQLock").unlockItem();
        WaitFor(() => Active("TutorialDialog/OK"), 10);
        Assert.Equal("Click on play button in the bottom right corner to Play match 3 game", Get<Text>("TutorialDialog/Text").text);
    }

    [Fact]
    public void Job13_Match3AndPause()
    {
        // Kulfi is sent just before match-3 starts. The next-level dialog must then stay hidden 6
        // s later, while match-3 runs.
        Cafe();
        Cook("Kulfi");
        Tap("Match3Play");
        Assert.Contains("Match-3: loading level 1", Output);
        Assert.False(Active("CafeUI"));
        Assert.True(Active("PauseButton"));
        Wait(6f);
        Assert.False(Active("NextLevelDialog"));

        ClearOutput();
        // Pause shows an interstitial before logging, opens the pause dialog, disables camera
        // dragging and slows time to 0.0001. Resume sets time back to 1.
        Tap("PauseButton");
        Assert.Contains("Ad: interstitial at placement 3\nAnalytics: Pause Game", Output);
        Assert.True(Active("PauseDialog"));
        Assert.False(MobileTouchCamera.Instance.enabled);
        Assert.Equal(0.0001f, Time.timeScale);
        Tap("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PauseDialog"));
        // ClosePopup shows the level list and enables dragging right away. The cafe UI comes back
        // within 0.7 s.
        Tap("ClosePopup");
        Assert.True(Active("LevelList"));
        Assert.True(MobileTouchCamera.Instance.enabled);
        Wait(0.7f);
        Assert.True(Active("CafeUI"));
        Tap("FieldCamera");
        Assert.True(Active("Match3Camera"));
        Assert.False(Active("CafeCamera"));
        // TargetReached hides the pause button; TouchOff and TouchOn switch camera dragging
        // directly.
        Tap("ShowBoard");
        Assert.True(Active("Match3Board"));
        Tap("TargetReached");
        Assert.False(Active("PauseButton"));
        Tap("TouchOff");
        Assert.False(MobileTouchCamera.Instance.enabled);
        Tap("TouchOn");
        Assert.True(MobileTouchCamera.Instance.enabled);
        ClearOutput();
        // In this state, AdButton only plays the button sound and writes nothing else.
        Tap("AdButton");
        Assert.Equal("Sound: buttons\n", Output);
        Tap("Match3Play");
        Tap("ShowCafe");
        Assert.True(Active("CafeUI"));
        // StopCafe is tapped between cola orders. The soda machine is still animating at 4.5 s,
        // and by 4.7 s every customer is inactive and the cafe canvas is disabled.
        Cook("RedCola");
        Wait(1f);
        Cook("RedCola");
        Tap("StopCafe");
        Cook("YellowCola");
        Wait(4.5f);
        Assert.True(Get<Machines>("Soda").animators[0].enabled);
        Wait(0.2f);
        Assert.DoesNotContain(GameManager.instance.customerManager.customer, c => c.gameObject.activeSelf);
        Assert.False(Get<Canvas>("Cafe").enabled);

        // Match3 names a scene that is not in the build, so the engine loads an empty scene and
        // says so.
        Tap("Match3");
        Assert.Contains("Scene 'Match3' is not in the build: loaded empty", Output);
        // From a paused match-3 in a fresh cafe, Home shows an interstitial and returns to the
        // menu. Play from there has the cafe running with a customer inside within 3 s.
        Cafe();
        Tap("Match3Play");
        Tap("PauseButton");
        Tap("PauseDialog/Home");
        Assert.Contains("Ad: interstitial at placement 1\nAnalytics: Back to Home Clicked", Output);
        Assert.True(Active("MainMenu"));
        Tap("Play");
        Wait(3f);
        Assert.True(Active("CafeUI"));
        Assert.Contains(GameManager.instance.customerManager.customer, c => c.isInResturent);
        Tap("Match3Play");
        Tap("PauseButton");
        Tap("PauseDialog/Quit");
        Assert.True(Engine.quit);
    }

    /// <summary>
    /// The rate dialog plays its pop-up sound, opens within 0.4 s and holds time at 0 until NotNow.
    /// </summary>
    [Fact]
    public void Job14_RateDialogue()
    {
        GameManager game = Cafe();
        game.callRateDialogue();
        Assert.Contains("Sound: popUp", Output);
        Wait(0.4f);
        Assert.True(Active("RateDialog"));
        Assert.Equal(0f, Time.timeScale);
        Tap("NotNow");
        Assert.Equal(1f, Time.timeScale);
        Wait(0.4f);
        Assert.False(Active("RateDialog"));
        // The saved callRateDialogue value is reset to 0 before each round so the dialog opens
        // again. After Like or DontLike, a further call must not show it.
        foreach (string button in new[] { "Like", "DontLike" })
        {
            PlayerPrefs.SetInt("callRateDialogue", 0);
            game.callRateDialogue();
            Wait(0.4f);
            Tap(button);
            Wait(0.4f);
            Assert.False(Active("RateDialog"));
            game.callRateDialogue();
            Wait(0.4f);
            Assert.False(Active("RateDialog"));
        }
    }

    /// <summary>
    /// Level 1 target screen: level 1, 5 customers, target 4 and time 300, with time stopped. Play
    /// lets one more customer in, and Home returns to the menu.
    /// </summary>
    [Fact]
    public void Job15_TargetScreen()
    {
        GameManager game = Cafe();
        game.uiManager.showTargetScreen();
        Wait(0.4f);
        Assert.Equal(new[] { "1", "5", "4", "300" }, new[] { "Level", "Customers", "Target", "Time" }.Select(l => Get<Text>("TargetScreen/" + l).text));
        Assert.Equal(0f, Time.timeScale);
        int inside = game.customerManager.customer.Count(c => c.isInResturent);
        Tap("TargetScreen/Play");
        Wait(0.4f);
        Assert.False(Active("TargetScreen"));
        Assert.Equal(inside + 1, game.customerManager.customer.Count(c => c.isInResturent));
        game.uiManager.showTargetScreen();
        Wait(0.4f);
        Tap("TargetScreen/Home");
        Assert.True(Active("MainMenu"));
    }

    /// <summary>
    /// Level 2 is saved as unlocked and level 1 as having 2 stars. Level 1 is then blue with two
    /// stars, level 2 red and animated, and level 3 has no label and a disabled button.
    /// </summary>
    [Fact]
    public void Job16_LevelMap()
    {
        Cafe();
        PlayerPrefs.SetInt("LevelNumber2", 1);
        PlayerPrefs.SetInt("StarsOfLevel1", 2);
        Tap("LevelMapButton");
        Levels one = Get<Levels>("Level1"), two = Get<Levels>("Level2");
        Assert.Equal(Color.blue, one.text.GetComponent<Text>().color);
        Assert.Equal(new[] { "star", "star", null }, one.starsImage.Select(s => s.sprite?.name));
        Assert.Equal(Color.red, two.text.GetComponent<Text>().color);
        Assert.True(two.GetComponent<Animation>().isPlaying);
        Assert.False(Active("Level3/Text"));
        Assert.False(Get<Button>("Level3").enabled);

        // Choosing level 2 saves it together with 6 customers and shows map loading. The old scene
        // is gone by 6.1 s, and the new cafe runs level 2 by 8.7 s.
        Tap("Level2");
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.levelNumber));
        Assert.Equal(6, PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers));
        Assert.True(Active("MapLoading"));
        Wait(2.1f);
        Assert.StartsWith("Loading", Get<Text>("MapLoading/Text").text);
        GameManager before = GameManager.instance;
        Wait(4f);
        // before == null goes through the engine's equality operator, which treats a destroyed
        // object as null even though the reference still exists; Assert.Null would only see the
        // reference.
        Assert.True(before == null);
        Wait(2.6f);
        Assert.Equal(2, GameManager.instance.levelNumber);
    }

    /// <summary>
    /// levelCompleted(2) unlocks level 2 and saves 2 stars for level 1. Stars turn on one at a
    /// time: one by 0.85 s, two by 2.35 s, and the third stays off.
    /// </summary>
    [Fact]
    public void Job17_LevelEnd()
    {
        Cafe();
        GameComplete complete = Get<GameComplete>("LevelEnd");
        PlayerPrefs.SetInt(GameConstants.totalCoins, 40);
        complete.levelCompleted(2);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNumber2"));
        Assert.Equal(2, PlayerPrefs.GetInt("StarsOfLevel1"));
        Assert.Equal("Level 1 Completed", Get<Text>("LevelComplete/Level").text);
        Wait(0.85f);
        Assert.Equal(new[] { true, false, false }, complete.starImages.Select(s => s.enabled));
        Wait(1.5f);
        Assert.Equal(new[] { true, true, false }, complete.starImages.Select(s => s.enabled));
        Assert.Equal("40", Get<Text>("LevelComplete/Coins").text);
        // Watch adds 20 to the saved total: 40 becomes 60, and the label follows.
        Tap("Watch");
        Assert.Equal(60, PlayerPrefs.GetInt(GameConstants.totalCoins));
        Assert.Equal("60", Get<Text>("LevelComplete/Coins").text);

        // levelFailed leaves the saved 2 stars as they are.
        complete.levelFailed();
        Assert.Equal(2, PlayerPrefs.GetInt("StarsOfLevel1"));
        Assert.True(Active("LevelFail"));
        GameManager before = GameManager.instance;
        // Replay reloads the cafe within the tap: the old manager is destroyed and a new one
        // already exists.
        Tap("LevelFail/Replay");
        Assert.True(before == null);
        Assert.NotNull(GameManager.instance);
        Get<GameComplete>("LevelEnd").levelFailed();
        Tap("LevelFail/Home");
        Assert.True(Active("MainMenu"));
        Cafe();
        // Next after completion returns to the menu and saves 1 in shouldLevelScreenActive.
        Get<GameComplete>("LevelEnd").levelCompleted(1);
        Tap("Next");
        Assert.True(Active("MainMenu"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.shouldLevelScreenActive));
    }

    /// <summary>
    /// Unpaid purchases report that they were not paid and leave the coins and the remove-ads flag
    /// at 0.
    /// </summary>
    [Fact]
    public void Job18_CafeShop()
    {
        Cafe();
        Tap("Refresh");
        Wait(0.4f);
        Tap("PowerUpDialog/OK");
        Wait(0.7f);
        Assert.Equal("0", Get<Text>("ShopDialog/Coins").text);
        foreach (string button in new[] { "SmallPack", "MediumPack", "LargePack", "RemoveAds", "UnlockAll" }) Tap(button);
        Assert.Contains("Store: com.melrovik.chef.cooking.game.my.restaurant.coins300 not paid", Output);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.totalCoins));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.isRemoveAds));

        // AnswerPaidInTests(true) makes purchases succeed; the three packs together bring the
        // total to 2800.
        PELDERIXInAppPurchases.AnswerPaidInTests(true);
        Tap("SmallPack");
        Tap("MediumPack");
        Tap("LargePack");
        Assert.Equal(2800, PlayerPrefs.GetInt(GameConstants.totalCoins));
        // RemoveAds saves its flag and grays out and disables its own button, and UnlockAll shows
        // the bakery.
        Tap("RemoveAds");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.isRemoveAds));
        Assert.Equal(Color.gray, Get<Image>("RemoveAds").color);
        Assert.False(Get<Button>("RemoveAds").enabled);
        Tap("UnlockAll");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.isunlockAll));
        Assert.True(Active("Bakery"));
        // FreeCoins adds 20: 2800 becomes 2820, and the shop label follows.
        Tap("FreeCoins");
        Assert.Equal(2820, PlayerPrefs.GetInt(GameConstants.totalCoins));
        Assert.Equal("2820", Get<Text>("ShopDialog/Coins").text);
        Tap("Cross");

        // After a reload with 0 coins, UnlockAll is still gray from its saved flag, while
        // SmallPack is white.
        PlayerPrefs.SetInt(GameConstants.totalCoins, 0);
        Cafe();
        Tap("Refresh");
        Wait(0.4f);
        Tap("PowerUpDialog/OK");
        Wait(0.7f);
        Assert.Equal(Color.gray, Get<Image>("UnlockAll").color);
        Assert.Equal(Color.white, Get<Image>("SmallPack").color);
    }

    /// <summary>
    /// Match-3 store: an unpaid pack adds nothing even after 3 s. A paid pack adds 150, credited
    /// between 2.4 and 2.6 s, and WatchVideo adds 5 more within 2.6 s.
    /// </summary>
    [Fact]
    public void Job19_Match3Store()
    {
        Cafe();
        UIAssistant.main.ShowPage("Store");
        Engine.Frame();
        Tap("Pack50coins");
        Wait(3f);
        Assert.Equal(0, Seed);
        PELDERIXInAppPurchases.AnswerPaidInTests(true);
        Tap("Pack50coins");
        Wait(2.4f);
        Assert.Equal(0, Seed);
        Wait(0.2f);
        Assert.Equal(150, Seed);
        Tap("WatchVideo");
        Wait(2.6f);
        Assert.Equal(155, Seed);
    }

    /// <summary>
    /// Waits for the power-up's customer to be waiting. Refresh then opens a dialog with time
    /// stopped, and with the profile seed still 0, OK leads to the store with camera dragging off.
    /// </summary>
    [Fact]
    public void Job20_PowerUps()
    {
        GameManager game = Cafe();
        PowerUp powerUp = Get<PowerUp>("PowerUp");
        WaitFor(() => powerUp.customer.isCustomerWaiting, 40);
        PlayerPrefs.SetInt(GameConstants.totalCoins, 100);
        Tap("Refresh");
        Wait(0.4f);
        Assert.Equal(0f, Time.timeScale);
        Tap("PowerUpDialog/OK");
        Assert.True(Active("Store"));
        Assert.False(game.mobileTouchCamra.enabled);
        Wait(0.4f);

        // With seed 100, buying candy through its dialog costs 30: 100 becomes 70, and the candy
        // effect plays.
        ProfileAssistant.main.local_profile["seed"] = 100;
        Tap("Candy");
        Wait(0.4f);
        Tap("PowerUpDialog/OK");
        Assert.Equal(70, Seed);
        Assert.True(Get<Animation>("CandyEffect").isPlaying);
        Wait(0.4f);
        Assert.False(Active("PowerUpDialog"));

        // Once the dialogs have been seen, the buys go straight through: Refresh costs 20 (70 to
        // 50) and Candy 30 (50 to 20).
        Tap("Refresh");
        Assert.Equal(50, Seed);
        Tap("Candy");
        Assert.Equal(20, Seed);
        Assert.False(Active("PowerUpDialog"));

        // With a saved total of 0, Refresh's dialog reports too few coins, and NotOK closes it
        // within 0.7 s.
        PlayerPrefs.SetInt(GameConstants.totalCoins, 0);
        Tap("Refresh");
        Wait(0.4f);
        Assert.StartsWith("You don't have enough coins", Get<Text>("PowerUpDialog/Price").text);
        Tap("NotOK");
        Wait(0.7f);
        Assert.False(Active("PowerUpDialog"));
        // isCandyDialogueShown is reset so the candy dialog appears again; OK there opens
        // ShopDialog.
        PlayerPrefs.SetInt(GameConstants.isCandyDialogueShown, 0);
        Tap("Candy");
        Wait(0.4f);
        Tap("PowerUpDialog/OK");
        Wait(0.7f);
        Assert.True(Active("ShopDialog"));
        Tap("Cross");
        Wait(0.4f);
        Assert.False(Active("ShopDialog"));
    }

    /// <summary>
    /// addCoins raises both the level's earnCoins, which the label shows, and the saved total: 100
    /// + 30 + 15 = 145, and the label reads 45.
    /// </summary>
    [Fact]
    public void Job21_CoinCounter()
    {
        Cafe();
        PlayerPrefs.SetInt(GameConstants.totalCoins, 100);
        Coins._instance.addCoins(30);
        Coins._instance.addCoins(15);
        Assert.Equal(145, PlayerPrefs.GetInt(GameConstants.totalCoins));
        Assert.Equal("45", Get<Text>("Coins/Text").text);
        // SubtractCoins(20) gives 25 earned and 125 saved. SubtractCoins(40), more than was
        // earned, leaves earnCoins at 25 and still takes the total to 85.
        Coins._instance.SubtractCoins(20);
        Assert.Equal((25, 125), (Coins._instance.earnCoins, PlayerPrefs.GetInt(GameConstants.totalCoins)));
        Assert.Equal("25", Get<Text>("Coins/Text").text);
        Coins._instance.SubtractCoins(40);
        Assert.Equal((25, 85), (Coins._instance.earnCoins, PlayerPrefs.GetInt(GameConstants.totalCoins)));
    }

    /// <summary>
    /// The count and total labels together must read 3/5.
    /// </summary>
    [Fact]
    public void Job22_CustomerCounter()
    {
        Cafe();
        CustomerCount._instance.assignCustomerCount(3);
        CustomerCount._instance.assignTotalCustomer(5);
        Assert.Equal("3/5", Get<Text>("CustomerCount/Count").text + Get<Text>("CustomerCount/Total").text);
    }

    /// <summary>
    /// setTime(2) runs down to 0 within 2.1 s. After setTime(5), 1.1 s ticks it to 4, and stopTime
    /// holds 4 on both the field and the label for the next 2 s.
    /// </summary>
    [Fact]
    public void Job23_LevelTimer()
    {
        Cafe();
        Timer timer = Get<Timer>("Timer");
        timer.setTime(2);
        Wait(2.1f);
        Assert.Equal(0, timer.timer);
        timer.setTime(5);
        Wait(1.1f);
        timer.stopTime();
        Wait(2f);
        Assert.Equal(4, timer.timer);
        Assert.Equal("4", timer.timeText.text);
    }

    /// <summary>
    /// An idle customer is marked inside and sent to the bench. Within 1.1 s it is seated on the
    /// first bench and its timer has started, which takes that bench but not all of them.
    /// </summary>
    [Fact]
    public void Job24_Bench()
    {
        GameManager game = Cafe();
        Customer customer = game.customerManager.customer.First(c => !c.isInResturent);
        customer.isInResturent = true;
        customer.gameObject.SetActive(true);
        game.playerReachedOnBench(customer.gameObject);
        Wait(1.1f);
        Assert.True(customer.isSeatedOnBench && customer.isTimeStarted);
        Assert.Same(Obj("Bench0").transform, customer.transform.parent);
        Assert.False(Get<Bench>("Bench0").isFree);
        Assert.True(game.benchManager.isAnyBenchFree());
        Get<Bench>("Bench1").isFree = false;
        Assert.False(game.benchManager.isAnyBenchFree());
        // Once the second bench is taken as well, sendCustomerIfSeatedOnBench frees the first
        // bench and the customer reaches a table within 20 s.
        game.customerManager.sendCustomerIfSeatedOnBench();
        Assert.True(Get<Bench>("Bench0").isFree);
        WaitFor(() => customer.isSeatedOnTable, 20);
    }

    /// <summary>
    /// Reflection picks up every public method whose name ends in Sound and invokes it with the
    /// single argument 1f, so each must take exactly one float. Each call must write one Sound
    /// line, and a soundStatus of 0 must silence them all.
    /// </summary>
    [Fact]
    public void Job25_Sounds()
    {
        Cafe();
        var effects = typeof(SoundManager).GetMethods().Where(m => m.Name.EndsWith("Sound")).ToList();
        ClearOutput();
        foreach (var effect in effects) effect.Invoke(SoundManager._instance, new object[] { 1f });
        Assert.Equal(effects.Count, Output.Split('\n').Count(l => l.StartsWith("Sound: ")));
        PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
        ClearOutput();
        foreach (var effect in effects) effect.Invoke(SoundManager._instance, new object[] { 1f });
        Assert.Equal("", Output);
    }

    /// <summary>
    /// Two identical loads in the same frame produce a single failure line. The next two loads
    /// differ from each other, and each fails, making three failure lines in all.
    /// </summary>
    [Fact]
    public void Job26_AdBidding()
    {
        var bidding = new RTBManager(2);
        bidding.LoadAdNetworkFromAPI(1, 7, RequestedAdType.RewardedVideoAd, true, true);
        bidding.LoadAdNetworkFromAPI(1, 7, RequestedAdType.RewardedVideoAd, true, true);
        Engine.Frame();
        Assert.Equal("ConsoliAds: RewardedVideoAd of scene 1 failed\n", Output);
        bidding.LoadAdNetworkFromAPI(1, 7, RequestedAdType.RewardedVideoAd, false, true);
        bidding.LoadAdNetworkFromAPI(0, 7, RequestedAdType.InterstitialAd, false, true);
        Engine.Frame();
        Assert.Contains("ConsoliAds: InterstitialAd of scene 0 failed", Output);
        Assert.Equal(3, Output.Split('\n').Count(l => l.EndsWith("failed")));
    }

    /// <summary>
    /// Starting the permissions flow must write no output.
    /// </summary>
    [Fact]
    public void Job27_Permissions()
    {
        AndroidPermissionsUsage.Instance.InitiatePermissionsUsage();
        Assert.Equal("", Output);
    }
}
