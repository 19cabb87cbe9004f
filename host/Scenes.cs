/*
 * Builds the menu and cafe scenes in code and registers them with the engine under indices 0 and
 * 1. Each builder makes an object tree with the Make, Add and Label helpers. It assigns public
 * fields directly, sets private serialized ones through Wire, and attaches click handlers with
 * Button. Cafe first creates the managers and links them to GameManager. It then lays out the
 * floor, tables, customer pool, machines and their locks, and last the canvas with its dialogs,
 * level map and coin flight. Cafe's local functions read locals assigned earlier, so their calls
 * must stay after those assignments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BitBenderGames;
using FarmCashier;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as the engine would load them: every field that src/ reads is set
/// as its comments ask. Sprites and audio clips are blank, named placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Prefix of the match-3 store product ids: each coin pack button passes this plus the pack
    /// name, for example match3Pack + "50coins".
    /// </summary>
    public const string match3Pack = "com.ids.bakery.shop.building.story.match3.";

    /// <summary>
    /// Gives each scene index its builder; Program loads index 0, so MainMenu is the first scene
    /// built.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(0, "MainMenu", MainMenu);
        Engine.AddScene(1, "Cafe", Cafe);
    }

    public static void MainMenu()
    {
        // The MainMenu component sits on the root canvas, and the loading, about, consent and exit
        // objects are created inactive under it.
        GameObject canvas = Make("MainMenu");
        Add<Canvas>(canvas);
        MainMenu menu = Add<MainMenu>(canvas);
        GameObject loading = Make("LoadingScreen", canvas, active: false);
        Label("Text", loading, "Loading...");
        GameObject about = Make("AboutUs", canvas, active: false);
        // LoadingScreen and AboutUsDialog are private serialized fields of the menu, so they are
        // set by reflection; the consent and exit dialogs are public fields and are assigned
        // directly.
        Wire(menu, "LoadingScreen", loading);
        Wire(menu, "AboutUsDialog", about);
        menu.consentDialog = Make("ConsentDialog", canvas, active: false);
        Label("Text", menu.consentDialog, "We use your data to show you ads.");
        menu.exitDialogue = Make("ExitDialog", canvas, active: false);
        menu.ButtonSound = Sound("ButtonSound", canvas, "button click");
        Button("Play", canvas, menu.PlayClicked);
        Button("AboutUsButton", canvas, menu.AboutUsClicked);
        Button("Close", about, menu.closeAboutUs);
        // A lambda binds the handler's string argument, since a UnityAction takes no parameters.
        Button("Link", about, () => menu.clickOnLinkButtons("https://example.com/privacy-policy"));
        Button("Consent", canvas, menu.showConsentDialog);
        Button("MoreApps", canvas, menu.clickOnMoreApp);
        Button("LeaderBoard", canvas, menu.clickOnLeaderBoardButton);
        Button("Achievements", canvas, menu.clickOnAchievementButton);
        // PlayOn and Quit are children of the exit dialog, which starts inactive, so they are
        // hidden until it is shown.
        Button("PlayOn", menu.exitDialogue, menu.clickOnPlayOn);
        Button("Quit", menu.exitDialogue, menu.clickOnQuitButton);

        // SdkExample stays active and holds one button per exampleScript method, each wired
        // straight to that method.
        GameObject sdk = Make("SdkExample", canvas);
        exampleScript example = Add<exampleScript>(sdk);
        Button("ShowBanner", sdk, example.showBanner);
        Button("HideBanner", sdk, example.hideBanner);
        Button("ExitAd", sdk, example.showExitAd);
        Button("RewardedVideo", sdk, example.showRewardedVideo);
        Button("PauseAd", sdk, example.showPauseAd);
        Button("GamePlayAd", sdk, example.showGamePlayAd);
        Button("MainMenuAd", sdk, example.showMainMenu);
        Button("LevelSelectionAd", sdk, example.showLevelSelectionAd);
        Button("LogEvent", sdk, example.logEvent);
        Button("Feedback", sdk, example.sendFeedbackEmail);
        Button("RateApp", sdk, example.rateApp);
        Button("Purchase", sdk, example.purchaseIAppItem);
    }

    public static void Cafe()
    {
        // The kit's AudioAssistant wakes before SoundManager, which reads its volumes in Awake.
        GameObject kit = Make("Match3Kit");
        Add<AudioAssistant>(kit);
        Add<ProfileAssistant>(kit);
        // SoundManager lives on its own root object, with one AudioSource added for its sounds.
        SoundManager sound = Add<SoundManager>(Make("SoundManager"));
        sound.soundAudioSource = Add<AudioSource>(sound.gameObject);
        // Reflection gives every public AudioClip field a placeholder clip named after the field,
        // and every AudioClip[] field a one-element array. As a result, no clip field SoundManager
        // holds is left null.
        foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(sound, new AudioClip(field.Name));
        foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip[])))
            field.SetValue(sound, new[] { new AudioClip(field.Name) });

        // Only the match-3 camera starts active; the cafe camera's object is made inactive, and
        // its Camera is kept for the coin flight at the end.
        GameObject match3Camera = Make("Match3Camera");
        Add<Camera>(match3Camera);
        GameObject cafeCamera = Make("CafeCamera", active: false);
        Camera camera = Add<Camera>(cafeCamera);
        MobileTouchCamera touch = Add<MobileTouchCamera>(Make("TouchCamera"));

        // All eight managers are children of the GameManager object. GameManager gets a reference
        // to each one, and the lines below give seven of them a reference back.
        GameManager game = Add<GameManager>(Make("GameManager"));
        TableManager tables = Add<TableManager>(Make("TableManager", game.gameObject));
        CustomerManager customers = Add<CustomerManager>(Make("CustomerManager", game.gameObject));
        BenchManager benches = Add<BenchManager>(Make("BenchManager", game.gameObject));
        ItemManager items = Add<ItemManager>(Make("ItemManager", game.gameObject));
        UiManager ui = Add<UiManager>(Make("UiManager", game.gameObject));
        MachineManager machines = Add<MachineManager>(Make("MachineManager", game.gameObject));
        UnlockingItemManager unlocking = Add<UnlockingItemManager>(Make("UnlockingItemManager", game.gameObject));
        LevelManager levels = Add<LevelManager>(Make("LevelManager", game.gameObject));
        game.tableManager = tables;
        game.customerManager = customers;
        game.benchManager = benches;
        game.itemManager = items;
        game.uiManager = ui;
        game.mobileTouchCamra = touch;
        game.machineManager = machines;
        game.unlockItemManager = unlocking;
        game.levelManager = levels;
        // Chained assignment: all four gameManager fields receive the same GameManager.
        tables.gameManager = customers.gameManager = items.gameManager = ui.gameManager = game;
        machines.gameManager = unlocking.gameManager = levels.gameManager = game;

        // The cafe floor: a ring of six nodes (node i serves table i), the entrance, the exit and the benches.
        GameObject world = Make("Cafe");
        Canvas worldCanvas = Add<Canvas>(world);
        // Trash is placed at (12, -4) on the world canvas, next to the bench nodes at y -6.
        game.trash = Add<Trash>(Make("Trash", world, 12, -4));
        Add<PannelClick>(Make("Panel", world)).gameManager = game;
        // Node i sits on a circle of radius 5 at i times 60 degrees: Node0 at (5, 0), Node1 at
        // about (2.5, 4.33), Node3 at (-5, 0).
        GameObject[] nodes = Enumerable.Range(0, 6)
            .Select(i => Make("Node" + i, world, 5 * (float)Math.Cos(i * Math.PI / 3), 5 * (float)Math.Sin(i * Math.PI / 3))).ToArray();
        for (int i = 0; i < nodes.Length; i++)
            Add<PathNodes>(nodes[i]).adjacentNodes = new[] { null, nodes[(i + 1) % 6], null, nodes[(i + 5) % 6] };
        // The entrance points run up from (5, -20) to (5, -6) below the ring, the exit lies
        // further down at (5, -26), and the arch stands at (5, -8) between the last two entrance
        // points.
        GameObject[] entrance = { Make("Entrance0", world, 5, -20), Make("Entrance1", world, 5, -12), Make("Entrance2", world, 5, -6) };
        GameObject[] exit = { Make("Exit", world, 5, -26) };
        GameObject arch = Make("Arch", world, 5, -8);
        // Three bench nodes at x 8, 10 and 12 on y -6, two units above the benches; customers get
        // their indexes 0 to 2 below.
        GameObject[] benchNodes = { Make("BenchNode0", world, 8, -6), Make("BenchNode1", world, 10, -6), Make("BenchNode2", world, 12, -6) };
        benches.bench = Enumerable.Range(0, 2).Select(i =>
        {
            // Bench i stands at x 10 + 2i, so at 10 and 12. Each is free, has a Seat child as the
            // customer's destination, and uses one-second reach and leave times.
            Bench bench = Add<Bench>(Make("Bench" + i, world, 10 + 2 * i, -8));
            bench.benchManager = benches;
            bench.customerDestinition = Make("Seat", bench.gameObject);
            bench.isFree = true;
            bench.timeToReach = bench.timeToLeave = 1;
            bench.benchDirectionNumber = GameConstants.walkRight;
            return bench;
        }).ToArray();

        // The coin object is handed to Engine.Prefab, and every chair's coins field refers to this
        // same object.
        GameObject coins = Engine.Prefab(Make("Coins"));
        Add<Image>(coins);
        Add<GetCoinsClick>(coins).gameManager = game;
        // Five tables of two chairs: a chair for each pooled customer, so nobody turns back at the entrance.
        tables.table = Enumerable.Range(0, 5).Select(t =>
        {
            // Tables stand on a circle of radius 8 at the same angles as the nodes, so table t
            // lies outward from node t; with five tables, Node5 has none.
            Table table = Add<Table>(Make("Table" + t, world, 8 * (float)Math.Cos(t * Math.PI / 3), 8 * (float)Math.Sin(t * Math.PI / 3)));
            table.tableManager = tables;
            table.isFree = true;
            table.chair = Enumerable.Range(0, 2).Select(c =>
            {
                // 2c - 1 puts chair 0 at x -1 and chair 1 at x 1 on its table.
                Chair chair = Add<Chair>(Make("Chair" + c, table.gameObject, 2 * c - 1, 0));
                chair.table = table;
                chair.customerDestinition = Make("Seat", chair.gameObject);
                chair.tableChairPosition = Make("ChairPosition", chair.gameObject, 0, -1);
                // The order box, its Items holder and both slots start inactive; each slot's Item
                // starts with nameOfItem "Garbage".
                chair.orderBox = Make("OrderBox", chair.gameObject, 0, 2, active: false);
                chair.orderBoxItem = Make("Items", chair.orderBox, active: false);
                for (int s = 0; s < 2; s++)
                {
                    GameObject slot = Make("Slot" + s, chair.orderBoxItem, s, 0, active: false);
                    Add<Image>(slot);
                    Add<Item>(slot).nameOfItem = "Garbage";
                }
                // The inner Make runs first: Bar becomes the child of an inactive Patience object
                // three units above the chair, and gets an Image on the next line.
                chair.patienceBar = Make("Bar", Make("Patience", chair.gameObject, 0, 3, active: false));
                Add<Image>(chair.patienceBar);
                chair.coins = coins;
                chair.coinsPosition = Make("CoinsPosition", chair.gameObject, 0, 1);
                chair.isFree = true;
                chair.wait = 1;
                chair.readNumber = GameConstants.readingFront;
                chair.sitNumber = GameConstants.sitFront;
                chair.walkNumberForChair = GameConstants.walkFront;
                chair.upNumberForWalkNonCar = GameConstants.walkDown;
                chair.chairDirection = GameConstants.sitFront;
                // Both chairs of table t take node t as sourceNode and t as sourceIndex.
                chair.sourceNode = nodes[t].transform;
                chair.sourceIndex = t;
                return chair;
            }).ToArray();
            return table;
        }).ToArray();

        // The largest wave (level 3's 7) plus two who may still be walking out when the next wave starts, so no
        // order of a wave is dropped.
        customers.customer = new Customer[9];
        customers.customerList = Enumerable.Range(0, 9).Select(i =>
        {
            // Every customer starts inactive at local (5, -20), the same coordinates given to
            // Entrance0.
            GameObject go = Make("Customer" + i, customers.gameObject, 5, -20, active: false);
            Add<Canvas>(go);
            Customer customer = Add<Customer>(go);
            customer.playerAnimation = Add<Animator>(go);
            customer.customerManager = customers;
            // All customers share the same node, entrance, exit, bench and arch arrays.
            // tableNodeIndexes is 0 to 5, one per node, and each has a reward of 20.
            customer.sourceNode = nodes[0];
            customer.enterPosition = entrance;
            customer.exitPosition = exit;
            customer.tableNodeObjects = nodes;
            customer.benchNodeObjects = benchNodes;
            customer.archPosition = arch;
            customer.tableNodeIndexes = Enumerable.Range(0, nodes.Length).ToArray();
            customer.benchNodeIndexes = new[] { 0, 1, 2 };
            customer.reward = 20;
            return customer;
        }).ToList();

        // The seven machines, each with its menu dishes; PopCorn cooks from the start, the others are locked.
        machines.machine = new Machines[]
        {
            Machine<BBQMachine>("BBQ", ItemType.BBQ, true, new[] { typeof(Steak), typeof(Chicken), typeof(Bacon), typeof(Shwarma) }),
            Machine<SodaCola>("Soda", ItemType.SODA, true, new[] { typeof(RedCola), typeof(YellowCola), typeof(PinkCola) }),
            Machine<IceCream>("IceCream", ItemType.ICE_CREAM, true, new[] { typeof(Kulfi), typeof(Cup1), typeof(Cup2) }),
            Machine<PopCorn>("PopCorn", ItemType.POP_CORN, false, new[] { typeof(PinkCup), typeof(YellowCup) }),
            Machine<HotDogMachine>("HotDogMachine", ItemType.HOT_DOG, true, new[] { typeof(HotDog), typeof(Fries), typeof(Piza) }),
            Machine<Donut>("Donut", ItemType.Donut, true, new[] { typeof(Custer) }),
            Machine<Bakery>("Bakery", ItemType.BAKERY, true, new[] { typeof(CupCake1), typeof(CupCake2), typeof(CupCake3) }),
        };
        // Builds one machine with its dishes under the world canvas and returns it for the array
        // above; it runs while that array is still being built.
        Machines Machine<T>(string name, ItemType type, bool locked, Type[] dishes) where T : Machines, new()
        {
            int number = machines.machine?.Length ?? 0;
            // x is -12 plus 4 per position of type among ItemType's values, so the first value
            // lands at x -12 and the fourth at x 0. Every machine sits at y 12, and a locked
            // machine starts inactive.
            GameObject go = Make(name, world, -12 + 4 * Array.IndexOf(Enum.GetValues<ItemType>(), type), 12, active: !locked);
            T machine = Add<T>(go);
            Button(go, machine.clickOnMachine);
            machine.machineManager = machines;
            machine.machineType = type;
            // machineNumber is the enum's integer value, not the machine's place in the array.
            machine.machineNumber = (int)type;
            machine.isLocked = locked;
            machine.scaleOfItem = 1;
            machine.orderBar = Make("OrderBar", go, 0, 2, active: false);
            GameObject menu = Make("Menu", machine.orderBar, active: false);
            machine.items = dishes.Select((dishType, i) =>
            {
                // The dish is created with its own type as a component, and GetComponent<Item>
                // then finds it, so every dish type must be an Item component.
                var dish = new GameObject(dishType.Name, typeof(RectTransform), typeof(Image), dishType, typeof(Animation));
                // Each dish goes under its own inactive Holder i, one unit apart, inside the
                // inactive Menu of the inactive OrderBar; passing false keeps its local position
                // at zero.
                dish.transform.SetParent(Make("Holder" + i, menu, i, 0, active: false).transform, false);
                Item item = (Item)dish.GetComponent<Item>();
                item.machine = machine;
                item.gameManager = game;
                item.itemType = type;
                item.isLocked = locked;
                // Index 0 is the raw sprite and 1 the cooked one, and the dish shows the raw one
                // first.
                item.imagesToChange = Sprites(dishType.Name + " raw", dishType.Name + " cooked");
                dish.GetComponent<Image>().sprite = item.imagesToChange[0];
                return item;
            }).ToArray();
            machine.smallOrderBox = Make("SmallOrderBox", go, 0, 1, active: false);
            // The small order box slots, itemInMachine, itemsInMachineStatus and the stool's
            // places and flags each hold two entries.
            machine.smallOrderBoxItems = new[] { Make("Slot0", machine.smallOrderBox, active: false), Make("Slot1", machine.smallOrderBox, active: false) };
            foreach (GameObject slot in machine.smallOrderBoxItems) Add<Image>(slot);
            machine.itemInMachine = new GameObject[2];
            machine.itemsInMachineStatus = new[] { true, true };
            // The stool sits three units below its machine, with places at x -1 and 1.
            ItemStool stool = Add<ItemStool>(Make("Stool", go, 0, -3));
            stool.machine = machine;
            stool.positions = new[] { Make("Place0", stool.gameObject, -1, 0), Make("Place1", stool.gameObject, 1, 0) };
            stool.itemOnStool = new GameObject[2];
            stool.positionFree = new[] { true, true };
            stool.isStoolFree = true;
            machine.stool = stool.gameObject;
            machine.animators = new[] { Add<Animator>(Make("Animation", go)) };
            // Only the BBQ machine gets an Off child, picked out by the pattern match on its type.
            if (machine is BBQMachine grill) grill.bbqOff = Make("Off", go);
            return machine;
        }
        // OrderBy is stable and puts unlocked machines first. The list therefore starts with
        // PopCorn's PinkCup and YellowCup, then runs through the locked machines' dishes in array
        // order, from BBQ's Steak to Bakery's CupCake3.
        items.items = machines.machine.OrderBy(m => m.isLocked).SelectMany(m => m.items).Select(i => i.gameObject).ToArray();

        // The locks, in objectsToUnlock order: Soda unlocks by itself at level 1, the others for coins.
        // Level 1 also offers BBQ for coins and shows IceCream's dishes, partly locked, as the next level's.
        UnlokingItem Lock(Machines machine, int price, int level, bool automatic)
        {
            // The lock takes its machine's x and the same y 12, so it stands on the machine's
            // spot.
            GameObject go = Make(machine.name + "Lock", world, machine.transform.position.x, 12);
            UnlokingItem lockItem = Add<UnlokingItem>(go);
            Add<Image>(go);
            Add<Button>(go);
            // The price label is created with the price as text, e.g. "50" for BBQ, and then
            // hidden.
            Label("Price", go, price.ToString()).gameObject.SetActive(false);
            lockItem.particles = Make("Particles", go, active: false);
            lockItem.unlockingItemManager = unlocking;
            // Both the object to unlock and the object whose script runs are the machine itself,
            // and unlockMachineRefer links the machine back to its lock.
            lockItem.objectToUnlock = lockItem.scriptToExcute = machine.gameObject;
            lockItem.itemOfPrice = price;
            lockItem.levelNumberForUnlockMachine = level;
            lockItem.isUnlockAutometically = automatic;
            lockItem.itemImages = Sprites(machine.name);
            machine.unlockMachineRefer = go;
            return lockItem;
        }
        // m follows the order of the array above: 0 BBQ, 1 Soda, 2 IceCream, 3 PopCorn, 4 HotDog,
        // 5 Donut, 6 Bakery. PopCorn gets no lock, and prices rise by 50 per level from 50 at
        // level 2 to 250 at level 6.
        Machines[] m = machines.machine;
        unlocking.objectsToUnlock = new[]
        {
            Lock(m[1], 0, 1, true), Lock(m[0], 50, 2, false), Lock(m[2], 100, 3, false),
            Lock(m[4], 150, 4, false), Lock(m[5], 200, 5, false), Lock(m[6], 250, 6, false),
        }.Select(l => l.gameObject).ToArray();

        // The screen: the loading screen, the cafe's UI, the match-3 side and the dialogs.
        GameObject canvas = Make("CafeCanvas");
        Add<Canvas>(canvas);
        GraphicRaycaster raycaster = Add<GraphicRaycaster>(canvas);
        // Of the canvas's main parts, the loading screen and the match-3 UI start active, while
        // the cafe UI, the dialogs and the board start inactive.
        GameObject loading = Make("LoadingScreen", canvas);
        Label("Text", loading, "Loading...");
        GameObject cafeUI = Make("CafeUI", canvas, active: false);
        Text currentLevel = Label("Level", cafeUI);
        GameObject coinCounter = Make("Coins", cafeUI);
        Label("Text", coinCounter, "0");
        // Coins sits on the counter whose Text child shows 0, with an Animation and an inactive
        // particle object.
        Coins coinLabel = Add<Coins>(coinCounter);
        coinLabel.coinsAnimation = Add<Animation>(coinCounter);
        coinLabel.coinsParticles = Add<ParticleSystem>(Make("Particles", coinCounter, active: false));
        ui.coins = coinLabel;
        Text seedLabel = Label("Seed", cafeUI);
        // ItemCounter goes on the Seed label itself, with the item name seed and that label's
        // Text.
        ItemCounter seed = Add<ItemCounter>(seedLabel.gameObject);
        seed.item = "seed";
        seed.label = seedLabel;
        GameObject customerCount = Make("CustomerCount", cafeUI);
        CustomerCount count = Add<CustomerCount>(customerCount);
        count.customerCount = Label("Count", customerCount);
        count.totalCustomer = Label("Total", customerCount);
        Timer timer = Add<Timer>(Make("Timer", cafeUI));
        timer.uiMAnager = ui;
        timer.timeText = Label("Text", timer.gameObject);
        ui.timer = timer;
        Add<CustomerUI>(Make("CustomerUI", cafeUI));

        GameObject match3UI = Make("Match3UI", canvas);
        GameObject pauseButton = Make("PauseButton", match3UI, active: false);
        GameObject pauseDialog = Make("PauseDialog", canvas, active: false);
        GameObject nextLevelDialog = Make("NextLevelDialog", canvas, active: false);
        Text nextLevel = Label("Level", nextLevelDialog);
        GameObject board = Make("Match3Board", canvas, active: false);
        GameObject loaderObject = Make("Match3Loader");
        // Match3_Loader keeps its scene objects in private fields, so each is wired by name. A
        // name that matches no field makes GetField return null, and the SetValue call then
        // throws.
        Match3_Loader loader = Add<Match3_Loader>(loaderObject);
        Wire(loader, "LoadingScreen", loading);
        Wire(loader, "Match3_Cam", match3Camera);
        Wire(loader, "Cafe", world);
        Wire(loader, "Cafe_UI", cafeUI);
        Wire(loader, "Match3_bg", board);
        Wire(loader, "PauseDialog", pauseDialog);
        Wire(loader, "Cafe_cam", cafeCamera);
        Wire(loader, "PauseButton", pauseButton);
        Wire(loader, "NextLevelDialog", nextLevelDialog);
        // Cafe_canvas takes the GraphicRaycaster, not the canvas object, and
        // Cafe_WorldSpace_canvas takes the Canvas on the world root.
        Wire(loader, "Cafe_canvas", raycaster);
        Wire(loader, "Cafe_WorldSpace_canvas", worldCanvas);
        Wire(loader, "CurrentLevelNumber", currentLevel);
        Wire(loader, "NextLevelNumber", nextLevel);
        Button(pauseButton, loader.PauseClicked);
        Button("Resume", pauseDialog, loader.ResumeClicked);
        Button("Home", pauseDialog, loader.HomeClicked);
        Button("Quit", pauseDialog, loader.QuitGame);
        Button("Close", nextLevelDialog, loader.HideNextLevelDilaog);
        // Each of these match-3 buttons calls one parameterless loader method; the last one calls
        // GameManager's PlayMatch3 instead.
        Button("ShowCafe", match3UI, loader.ShowCafeUI);
        Button("ClosePopup", match3UI, loader.CloseLevelSelectedPopup);
        Button("FieldCamera", match3UI, loader.TurnOnFieldCamera);
        Button("ShowBoard", match3UI, loader.ShowMatch3_bg);
        Button("TargetReached", match3UI, loader.TargetIsReached);
        Button("TouchOff", match3UI, loader.DisableTouch);
        Button("TouchOn", match3UI, loader.EnableTouch);
        Button("StopCafe", match3UI, loader.StopCafe);
        Button("Match3", match3UI, game.PlayMatch3);

        Tutorial tutorial = Add<Tutorial>(Make("Tutorial", canvas));
        tutorial.Tutorial_BG = Make("TutorialDialog", tutorial.gameObject, active: false);
        tutorial.textOfCharecter = Label("Text", tutorial.Tutorial_BG);
        // Button returns the object, so Ok_Button is the OK object itself, hidden after its
        // listener is attached inside the inactive TutorialDialog.
        tutorial.Ok_Button = Button("OK", tutorial.Tutorial_BG, loader.Tutorial_Ok_Clicked);
        tutorial.Ok_Button.SetActive(false);

        // The rate dialog and the dialogs below are inactive children of inactive panels, so both
        // levels must be activated before the dialog is active in the hierarchy.
        GameObject rateDialog = Make("RateDialog", Make("RatePanel", canvas, active: false), active: false);
        Button("Like", rateDialog, game.clickOnLikeButton);
        Button("DontLike", rateDialog, game.clickOnDontLikeButton);
        Button("NotNow", rateDialog, game.clickOnNotNow);
        game.rateDialogue = rateDialog;

        ui.targetScreen = Make("TargetScreen", Make("TargetPanel", canvas, active: false), active: false);
        ui.levelTextNumber = Label("Level", ui.targetScreen);
        ui.totalCustomerText = Label("Customers", ui.targetScreen);
        ui.targetCustomerText = Label("Target", ui.targetScreen);
        ui.totalTimeText = Label("Time", ui.targetScreen);
        Button("Play", ui.targetScreen, ui.clickOnPlayButton);
        Button("Home", ui.targetScreen, ui.clickOnHomeButton);

        unlocking.unlockItemDialogue = Make("UnlockDialog", canvas, active: false);
        unlocking.priceText = Label("Price", unlocking.unlockItemDialogue);
        unlocking.totalPriceText = Label("Total", unlocking.unlockItemDialogue);
        // Two inactive Image children hold the pictures of the item being unlocked.
        unlocking.itemsImages = new[] { Add<Image>(Make("Item0", unlocking.unlockItemDialogue, active: false)), Add<Image>(Make("Item1", unlocking.unlockItemDialogue, active: false)) };
        Button("OK", unlocking.unlockItemDialogue, unlocking.clickOnOkButton);
        Button("NotNow", unlocking.unlockItemDialogue, unlocking.clickOnNotNowButton);
        unlocking.UnlockingText = Label("UnlockHint", canvas);
        unlocking.UnlockingText.gameObject.SetActive(false);

        GameObject shopDialog = Make("ShopDialog", Make("ShopPanel", canvas, active: false), active: false);
        Shop shop = Add<Shop>(shopDialog);
        shop.gameManager = game;
        shop.coinsText = Label("Coins", shopDialog);
        // The shop keeps the UnlockAll and RemoveAds button objects returned by Button, along with
        // their listeners.
        shop.unlockEverythingButton = Button("UnlockAll", shopDialog, shop.clickonUnlockAllButton);
        shop.removeAdsButton = Button("RemoveAds", shopDialog, shop.clickOnRemoveAdsButton);
        Button("SmallPack", shopDialog, shop.clickonBuySmallPackButton);
        Button("MediumPack", shopDialog, shop.clickonBuyMediumPackButton);
        Button("LargePack", shopDialog, shop.clickonBuyLargePackButton);
        Button("FreeCoins", shopDialog, shop.clickOnGetFreeCoins);
        unlocking.shopDialogue = shopDialog;

        GameObject powerUpObject = Make("PowerUp", cafeUI);
        PowerUp powerUp = Add<PowerUp>(powerUpObject);
        Add<Animation>(powerUpObject);
        Make("Robot", powerUpObject);
        Add<Animation>(Make("CandyEffect", powerUpObject));
        powerUp.candyImages = Sprites("candy red", "candy green");
        // The power-up refers to the first pooled customer; refreshing costs 20 and the candy 30.
        powerUp.customer = customers.customerList[0];
        powerUp.costOfRefreshTime = 20;
        powerUp.costOfCandy = 30;
        powerUp.shop = shopDialog;
        powerUp.dialogue = Make("PowerUpDialog", Make("PowerUpPanel", canvas, active: false), active: false);
        powerUp.priceText = Label("Price", powerUp.dialogue);
        powerUp.totalText = Label("Total", powerUp.dialogue);
        Button("OK", powerUp.dialogue, powerUp.clickOnOK);
        Button("NotOK", powerUp.dialogue, powerUp.clickOnNotOk);
        // The Cross button gets two listeners, PowerUp's first and then UnlockingItemManager's,
        // and a UnityEvent calls them in that order.
        Button("Cross", shopDialog, powerUp.clickOnCrossButtonOfShop).GetComponent<Button>().onClick.AddListener(unlocking.clickOnCrossButtonOfShop);

        GameObject levelMap = Make("LevelMap", canvas, active: false);
        levels.loadingScreen = Make("MapLoading", levelMap, active: false);
        levels.loadingText = Label("Text", levels.loadingScreen);
        levels.pizza = Make("Pizza", levels.loadingScreen);
        Add<Animation>(levels.pizza);
        // PizzaTarget marks a point three units above the map's loading screen centre.
        levels.pizzaPosition = Make("PizzaTarget", levels.loadingScreen, 0, 3).transform;
        Levels[] map = new[]
        {
            MapLevel(1, 300, 5, 4, 40, new[] { 0, 1 }, new[] { 2 }),
            MapLevel(2, 300, 6, 5, 35, new[] { 1, 2 }, new[] { 3 }),
            MapLevel(3, 300, 7, 6, 30, new[] { 1, 2, 3 }, new[] { 4 }),
        };
        // The saved LevelNumber is an index into level: 0 for a new player, then the number a level button saves.
        levels.level = new[] { map[0], map[0], map[1], map[2] };
        // Each level button stands at x 3 times its number, with its Button disabled and three
        // star images under Stars. Each unlock array is stored along with its length as a count. A
        // saved LevelNumber of 2, for example, picks map[1], which is Level2.
        Levels MapLevel(int number, int time, int total, int target, int patience, int[] unlocks, int[] partlyLocked)
        {
            GameObject go = Make("Level" + number, levelMap, 3 * number, 0);
            Levels level = Add<Levels>(go);
            Add<Image>(go);
            Add<Animation>(go);
            Add<Button>(go).enabled = false;
            level.levelManager = levels;
            level.text = Label("Text", go).gameObject;
            level.starParent = Make("Stars", go);
            level.starsImage = Enumerable.Range(0, 3).Select(i => Add<Image>(Make("Star" + i, level.starParent))).ToArray();
            (level.star, level.completeLevelStone, level.unlockLevelStone) = (new Sprite("star"), new Sprite("complete stone"), new Sprite("unlocked stone"));
            level.levelNumber = number;
            level.levelTime = time;
            level.totalCustomers = total;
            level.targetCustomers = target;
            level.timeOfcustomer = patience;
            level.numberOfItemsToUnlockByThisLevel = unlocks.Length;
            level.indexesOfUnlockingItem = unlocks;
            level.numberOfMachineItemsToUnlockByThisLevel = partlyLocked.Length;
            level.indexesOfUnlockingMachineItem = partlyLocked;
            return level;
        }

        // The end screen has a complete and a fail dialog, each an inactive child of an inactive
        // panel.
        GameComplete complete = Add<GameComplete>(Make("LevelEnd", canvas));
        complete.gameManager = game;
        complete.levelCompleteDialogue = Make("LevelComplete", Make("CompletePanel", canvas, active: false), active: false);
        complete.levelFailDialogue = Make("LevelFail", Make("FailPanel", canvas, active: false), active: false);
        GameObject stars = Make("Stars", complete.levelCompleteDialogue);
        complete.starImages = Enumerable.Range(0, 3).Select(i =>
        {
            Image star = Add<Image>(Make("Star" + i, stars));
            // Each star starts disabled and has its own Animation.
            star.enabled = false;
            Add<Animation>(star.gameObject);
            return star;
        }).ToArray();
        GameObject[] ends = { complete.levelCompleteDialogue, complete.levelFailDialogue };
        // In each text array, index 0 is on the complete dialog and index 1 on the fail dialog,
        // following the order of ends.
        complete.levelText = ends.Select(d => Label("Level", d)).ToArray();
        complete.totalCoinsText = ends.Select(d => Label("Coins", d)).ToArray();
        complete.customersText = ends.Select(d => Label("Customers", d)).ToArray();
        complete.scoreText = ends.Select(d => Label("Score", d)).ToArray();
        foreach (GameObject end in ends)
        {
            // Replay and Home appear on both dialogs; Next and Watch only on the complete one.
            Button("Replay", end, complete.clickOnReplay);
            Button("Home", end, complete.clickOnHome);
        }
        Button("Next", complete.levelCompleteDialogue, complete.clickOnNext);
        Button("Watch", complete.levelCompleteDialogue, complete.clickOnWatch);

        GameObject pages = Make("Pages", canvas);
        UIAssistant assistant = Add<UIAssistant>(pages);
        GameObject storePage = Make("Store", pages, active: false);
        // pages[0] is the level list and pages[1] the store; both start inactive.
        assistant.pages = new[] { Make("LevelList", pages, active: false), storePage };
        Label("Text", assistant.pages[0], "Match-3 levels");
        StoreMatchThree store = Add<StoreMatchThree>(storePage);
        foreach (string pack in new[] { "20coins", "50coins", "100coins", "500coins" })
            Button("Pack" + pack, storePage, () => store.clickOnCoins(match3Pack + pack));
        Button("WatchVideo", storePage, store.WatchVideoClicked);

        Button("Match3Play", cafeUI, loader.PlayMatch3);
        Button("AdButton", cafeUI, game.clickOnAdButton);
        // LevelMapButton gets two listeners, called in order: the first activates the level map,
        // then playAnimationsOfLevel runs.
        Button("LevelMapButton", cafeUI, () => levelMap.SetActive(true)).GetComponent<Button>().onClick.AddListener(levels.playAnimationsOfLevel);
        Button("Refresh", cafeUI, powerUp.refreshTime);
        Button("Candy", cafeUI, powerUp.stopTime);
        Button("Shop", cafeUI, unlocking.showShop);
        // Find searches only cafeUI's direct children, so this must come after Match3Play and
        // LevelMapButton are created; a missing name yields null.
        tutorial.Buttons = new[] { Find(cafeUI, "Match3Play"), Find(cafeUI, "LevelMapButton") };

        GameObject flyingCoin = Engine.Prefab(Make("FlyingCoin"));
        BezierEffectAnimation flight = Add<BezierEffectAnimation>(flyingCoin);
        // The flying-coin object gets an Icon image and an Amount label, wired into
        // BezierEffectAnimation's private fields by name.
        Wire(flight, "bezierSprite", Add<Image>(Make("Icon", flyingCoin)));
        Wire(flight, "bezierText", Label("Amount", flyingCoin));
        BezierAnimationHandler coinFly = Add<BezierAnimationHandler>(Make("CoinFly", canvas));
        Wire(coinFly, "BezierObjectPrefab", flyingCoin);
        // MainCameraPos is the cafe camera, which starts inactive. CoinsIcon and Coins_endpoint_
        // both come from the seed label.
        Wire(coinFly, "MainCameraPos", camera);
        Wire(coinFly, "CanvasRect", canvas.transform);
        Wire(coinFly, "CoinsIcon", seedLabel.gameObject);
        // The two curve points sit at (-5, 5) and (5, 10) on the canvas.
        Wire(coinFly, "Coins_point1", Make("CurvePoint1", canvas, -5, 5).transform);
        Wire(coinFly, "Coins_point2", Make("CurvePoint2", canvas, 5, 10).transform);
        Wire(coinFly, "Coins_endpoint_", seedLabel.transform);

        Add<UI>(Make("UI", canvas));
    }

    /// <summary>
    /// Every object gets a RectTransform, and a null parent leaves it at the root. Passing false
    /// makes x and y local to the parent, so Make("Trash", world, 12, -4) sits 12 right of and 4
    /// below world's origin.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    /// <summary>
    /// Creates a child object carrying only a Text, set to the given text, which is empty by
    /// default.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(Make(name, parent));
        label.text = text;
        return label;
    }

    static GameObject Button(string name, GameObject parent, UnityAction onClick) => Button(Make(name, parent), onClick);

    /// <summary>
    /// Adds an Image only when the object has none, then a new Button whose click calls onClick; it
    /// returns the object, not the Button.
    /// </summary>
    static GameObject Button(GameObject go, UnityAction onClick)
    {
        if (go.GetComponent<Image>() == null) Add<Image>(go);
        Add<Button>(go).onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// Returns the Button of the first direct child with that name, or null if no child matches or
    /// the match has no Button.
    /// </summary>
    static Button Find(GameObject parent, string name)
    {
        for (int i = 0; i < parent.transform.childCount; i++)
            if (parent.transform.GetChild(i).name == name) return parent.transform.GetChild(i).GetComponent<Button>();
        return null;
    }

    static AudioSource Sound(string name, GameObject parent, string clip)
    {
        // The source is a new child object whose clip is a placeholder named by clip.
        AudioSource source = Add<AudioSource>(Make(name, parent));
        source.clip = new AudioClip(clip);
        return source;
    }

    /// <summary>
    /// Makes one placeholder sprite per name, in the given order.
    /// </summary>
    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();

    // Sets a private [SerializeField] field, as the engine does when it loads a scene.
    static void Wire(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
