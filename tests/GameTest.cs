using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs and a freshly loaded scene of the start program, and reads the
/// lines that the game and the stand-ins write.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly TextWriter console = Console.Out;
    readonly StringWriter lines = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        PELDERIXInAppPurchases.AnswerPaidInTests(false);
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        Console.SetOut(lines);
    }

    public void Dispose() => Console.SetOut(console);

    protected string Output => lines.ToString();
    protected void ClearOutput() => lines.GetStringBuilder().Clear();

    protected static void Menu()
    {
        Engine.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>The cafe at the saved level, 2.6 s in: the level has started and the first customer comes.</summary>
    protected static GameManager Cafe(int level = 0, int tutorialStep = 6)
    {
        PlayerPrefs.SetInt(GameConstants.levelNumber, level);
        PlayerPrefs.SetInt("TutorialStep", tutorialStep);
        Engine.LoadScene(1);
        Engine.Run(2.6f);
        return GameManager.instance;
    }

    protected static void Tap(string path) => Assert.True(Engine.Tap(path), "no active " + path);
    protected static bool Active(string path) => Engine.Find(path) != null;
    protected static GameObject Obj(string path) => Engine.Find(path, true);
    protected static T Get<T>(string path) => Obj(path).GetComponent<T>();
    protected static void Wait(float seconds) => Engine.Run(seconds);
    protected static int Seed => ProfileAssistant.main.local_profile["seed"];

    protected static void WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += Engine.frameTime) Engine.Frame();
        Assert.True(condition(), "not reached within " + seconds + " s");
    }

    /// <summary>Sends a menu dish to the machines as a customer's order does.</summary>
    protected static void Cook(string dish) => GameManager.instance.sendItemsToMAchineForCooking(new List<GameObject> { Obj(dish) });

    /// <summary>The chair whose customer ordered popcorn, once the order shows.</summary>
    protected static Chair PopcornChair()
    {
        Chair chair = null;
        WaitFor(() => (chair = GameManager.instance.tableManager.chairsListForOrderItems
            .FirstOrDefault(c => c.orderBoxItem.transform.GetChild(0).GetComponent<Item>().nameOfItem == "0")) != null, 40);
        return chair;
    }

    /// <summary>The first popcorn order is served; returns its chair once the coins are out.</summary>
    protected static Chair ServeFirstCustomer()
    {
        Chair chair = PopcornChair();
        WaitFor(() => Active("PopCorn/Stool/PinkCup(Clone)"), 10);
        Tap("PinkCup(Clone)");
        WaitFor(() => chair.coinsChairHas != null, 15);
        return chair;
    }
}
