// Stand-in for the match-3 kit that the cafe sits beside: the player's inventory (ProfileAssistant),
// its counters (ItemCounter), the kit's pages (UIAssistant), its volumes (AudioAssistant) and the
// level loader (Level). The match-3 board itself is not rebuilt.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ProfileAssistant : MonoBehaviour
{
    public static ProfileAssistant main;
    public Inventory local_profile = new Inventory();

    void Awake()
    {
        main = this;
        foreach (string[] pair in PlayerPrefs.GetString("Inventory").Split(';').Select(p => p.Split(':')).Where(p => p.Length == 2))
            local_profile[pair[0]] = int.Parse(pair[1]);
    }

    public void SaveUserInventory()
    {
        PlayerPrefs.SetString("Inventory", string.Join(";", local_profile.counts.Select(p => p.Key + ":" + p.Value)));
        PlayerPrefs.Save();
    }
}

/// <summary>An int per item name; "seed" is the coin balance.</summary>
public class Inventory
{
    internal readonly Dictionary<string, int> counts = new Dictionary<string, int>();
    public int this[string item]
    {
        get => counts.TryGetValue(item, out int count) ? count : 0;
        set => counts[item] = value;
    }
}

/// <summary>A label for one inventory item.</summary>
public class ItemCounter : MonoBehaviour
{
    static readonly List<ItemCounter> counters = new List<ItemCounter>();
    public string item;
    public Text label;

    void Awake() => counters.Add(this);
    void Start() => Refresh();
    void OnDestroy() => counters.Remove(this);

    void Refresh() => label.text = ProfileAssistant.main.local_profile[item].ToString();

    public static void RefreshAll() => counters.ForEach(c => c.Refresh());
}

public class UIAssistant : MonoBehaviour
{
    public static UIAssistant main;
    public GameObject[] pages;

    void Awake() => main = this;

    /// <summary>Shows the page of that name and hides the others.</summary>
    public void ShowPage(string name)
    {
        foreach (GameObject page in pages) page.SetActive(page.name == name);
    }
}

public class AudioAssistant : MonoBehaviour
{
    public static AudioAssistant main;
    public float musicVolume = 1f;
    public float sfxVolume = 1f;

    void Awake() => main = this;
}

public class Level
{
    public static void LoadLevel(int number) => Debug.Log("Match-3: loading level " + number);
}
