/*
 * Checks game rules by building a cafe scene with Cafe() (optionally at a level), then calling
 * managers and components directly, advancing time with Wait or WaitFor, simulating taps, and
 * asserting on fields, PlayerPrefs, Seed or the captured Output log. PlayerPrefs that a test wants
 * the scene to see are set before Cafe() is called.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void PrepareOrder_LevelOneFixedDish_PartlyLockedDishes_FallbackToUnlocked()
    {
        GameManager game = Cafe();
        // At level one both kinds of order hold exactly one fixed dish: a false order gives
        // PinkCup and a true order gives Kulfi.
        Assert.Equal(new[] { "PinkCup" }, game.itemManager.prepareOrder(false).Select(d => d.name));
        Assert.Equal(new[] { "Kulfi" }, game.itemManager.prepareOrder(true).Select(d => d.name));
        Assert.Equal("0", Obj("PinkCup").GetComponent<Item>().nameOfItem);

        game = Cafe(2);
        // At level two, 20 calls collect the distinct sizes of true orders, and the test expects
        // exactly sizes 1 and 2 among them.
        var sizes = Enumerable.Range(0, 20).Select(_ =>
        {
            var order = game.itemManager.prepareOrder(true);
            Assert.All(order, d => Assert.Equal(ItemType.HOT_DOG, d.GetComponent<Item>().itemType));
            // A false order must contain only dishes whose isLocked is false.
            Assert.All(game.itemManager.prepareOrder(false), d => Assert.False(d.GetComponent<Item>().isLocked));
            return order.Count;
        }).Distinct().OrderBy(n => n);
        Assert.Equal(new[] { 1, 2 }, sizes);

        // The unlock-all flag is set before Cafe() builds the new scene, so the true order now
        // returns PinkCup instead of Kulfi.
        PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
        game = Cafe();
        Assert.Equal(new[] { "PinkCup" }, game.itemManager.prepareOrder(true).Select(d => d.name));
    }

    [Fact]
    public void ShortestPath_Forward_Backward_TieGoesBackward()
    {
        Customer customer = Cafe().customerManager.customerList[0];
        customer.sourceIndex = 1;
        // From index 1 the forward route to 3 takes two steps (2, 3).
        Assert.Equal(new[] { 2, 3 }, customer.shortestPathAlgorithm(3));
        // Both routes to 4 take three steps: forward 2, 3, 4 and backward 0, 5, 4. The expected
        // backward list shows that a tie goes backward.
        Assert.Equal(new[] { 0, 5, 4 }, customer.shortestPathAlgorithm(4));
        customer.sourceIndex = 0;
        // From 0, target 5 is one step backward.
        Assert.Equal(new[] { 5 }, customer.shortestPathAlgorithm(5));
    }

    [Fact]
    public void Reward_IsHalvedPastHalfThePatience()
    {
        Cafe();
        Customer customer = PopcornChair().customerOnChair.GetComponent<Customer>();
        // WaitFor is given a limit of 25 to reach customerState 2, so the customer is served only
        // after that state is reached.
        WaitFor(() => customer.customerState == 2, 25);
        Chair served = ServeFirstCustomer();
        Assert.Equal(10, served.coinsChairHas.GetComponent<GetCoinsClick>().rewardOfCustomer);
    }

    [Fact]
    public void ChairOccupy_TableIsFreeWhileAnyChairIs()
    {
        Cafe();
        Table table = Get<Table>("Table2");
        table.chair[0].isFree = table.chair[1].isFree = false;
        // The table stays busy while both chairs are taken.
        table.chairOccupy();
        Assert.False(table.isFree);
        table.chair[1].isFree = true;
        table.chairOccupy();
        // One free chair is enough to make the table free.
        Assert.True(table.isFree);
        table.chair = new Chair[0];
        table.chairOccupy();
        // With no chairs at all, the table is reported as not free.
        Assert.False(table.isFree);
    }

    [Fact]
    public void ItemStool_FillsFreeSlots_RefusesWhenFull_FreesASlot()
    {
        Cafe();
        ItemStool stool = Get<ItemStool>("Soda/Stool");
        GameObject[] dishes = Enumerable.Range(0, 3).Select(_ => Get<Item>("RedCola").makeClone()).ToArray();
        // The first dish takes slot 0, and the stool stays free while slot 1 is open.
        stool.sendItemOnStool(dishes[0], 1);
        Assert.Equal(new[] { false, true }, stool.positionFree);
        Assert.True(stool.isStoolFree);
        stool.sendItemOnStool(dishes[1], 1);
        Assert.Equal(new[] { false, false }, stool.positionFree);
        Assert.False(stool.isStoolFree);
        Assert.Equal(1, dishes[1].GetComponent<Item>().stoolPositionNumber);
        // With both slots taken, the third dish is not parented to the stool.
        stool.sendItemOnStool(dishes[2], 1);
        Assert.NotSame(stool.transform, dishes[2].transform.parent);
        stool.doStoolFree(0);
        Assert.Equal(new[] { true, false }, stool.positionFree);
        Assert.True(stool.isStoolFree);
        // Unity's overloaded == reports a destroyed object as null, so this shows that
        // doStoolFree(0) destroyed the dish in slot 0.
        Assert.True(dishes[0] == null);
    }

    [Fact]
    public void FullStool_KeepsTheCookedDishOnTheMachineUntilASlotFrees()
    {
        Cafe();
        Machines soda = Get<Machines>("Soda");
        Cook("RedCola");
        Cook("RedCola");
        // After 5.5 units of waiting, both colas have cooked and both stool slots are filled.
        Wait(5.5f);
        Assert.False(soda.stool.GetComponent<ItemStool>().isStoolFree);
        Cook("YellowCola");
        Wait(5.5f);
        // The third cooked dish must be the only entry left in itemInMachine.
        GameObject waiting = soda.itemInMachine.Single(i => i != null);
        Assert.True(waiting.GetComponent<Item>().isCooked);
        // Tapping a served cola frees a slot, and 0.5 later the waiting dish has moved onto the
        // stool and the machine's slots are all null.
        Tap("RedCola(Clone)");
        Wait(0.5f);
        Assert.All(soda.itemInMachine, i => Assert.Null(i));
        Assert.Same(soda.stool.transform, waiting.transform.parent);
    }

    [Fact]
    public void UnlockDialog_OkStatus_AffordableEqualShort()
    {
        UnlockingItemManager unlocking = Cafe(2).unlockItemManager;
        unlocking.selectedItemName = Obj("BBQLock");
        foreach (var (seed, status) in new[] { (50, 1), (49, 2) })
        {
            // The price is 50, so a seed of exactly 50 gives okStatus 1 and a seed of 49 gives
            // okStatus 2.
            ProfileAssistant.main.local_profile["seed"] = seed;
            unlocking.popInDialogueOfUnlockItem(50);
            Assert.Equal(status, unlocking.okStatus);
        }
        // The price text still holds the shortfall message from the last pass, where the seed was
        // 49.
        Assert.Contains("You don't have enough coins", unlocking.priceText.text);
    }

    [Fact]
    public void Match3_StaysOnLevelTenPast69_AdEverySecondTime()
    {
        Cafe();
        // Stored level 69 loads match-3 level 10 with no ad, while stored 68 loads level 69 with
        // an ad.
        PlayerPrefs.SetInt(GameConstants.levelNumber, 69);
        Match3_Loader.instance.PlayMatch3();
        Assert.Contains("Match-3: loading level 10", Output);
        Assert.DoesNotContain("placement 5", Output);
        PlayerPrefs.SetInt(GameConstants.levelNumber, 68);
        Match3_Loader.instance.PlayMatch3();
        Assert.Contains("Match-3: loading level 69", Output);
        // The analytics line must come directly before the ad line.
        Assert.Contains("Analytics: Level Selction ad call\nAd: interstitial at placement 5", Output);
        ClearOutput();
        Match3_Loader.instance.PlayMatch3();
        Assert.DoesNotContain("placement 5", Output);
    }

    [Fact]
    public void LevelEnd_RatingEverySixthTime_NoUnlockPastLevel30()
    {
        GameManager game = Cafe();
        GameComplete complete = Get<GameComplete>("LevelEnd");
        // Starting from 4, the first call leaves the dialog closed, the second opens it and sets
        // the counter to 1.
        PlayerPrefs.SetInt(GameConstants.dialogueCounter, 4);
        complete.callRatingDialogue();
        Wait(0.4f);
        Assert.False(Active("RateDialog"));
        complete.callRatingDialogue();
        Wait(0.4f);
        Assert.True(Active("RateDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.dialogueCounter));
        Tap("NotNow");

        game.levelNumber = 30;
        // Completing level 30 with 3 stars stores the stars, but LevelNumber31 stays 0.
        complete.levelCompleted(3);
        Assert.Equal((0, 3), (PlayerPrefs.GetInt("LevelNumber31"), PlayerPrefs.GetInt("StarsOfLevel30")));
    }

    [Fact]
    public void Match3Store_SkuTable_UnknownSkuGrantsNothing()
    {
        Cafe();
        UIAssistant.main.ShowPage("Store");
        // One frame lets the shown Store page become active before its component is looked up.
        Engine.Frame();
        StoreMatchThree store = Get<StoreMatchThree>("Store");
        // The unknown 1000coins pack must grant 0 coins, and each grant is checked after a 2.6
        // wait.
        foreach (var (pack, coins) in new[] { ("20coins", 50), ("100coins", 350), ("500coins", 800), ("1000coins", 0) })
        {
            int before = Seed;
            store.PurchaseSuccessful(Scenes.match3Pack + pack);
            Wait(2.6f);
            Assert.Equal(before + coins, Seed);
        }
    }
}
