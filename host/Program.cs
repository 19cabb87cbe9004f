/*
 * Drives the engine from standard input. It registers the scenes, loads scene 0 and runs one
 * frame, then reads one command per line until input ends or Engine.quit is set. Taps, keys, waits
 * and quits go to Engine, and show prints the active object tree.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: registers the two scenes, loads scene 0 and runs typed commands, one a line:
/// tap NAME, key escape, wait SECONDS, show [NAME], quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Splitting at the first space only keeps the rest of the line as one argument, spaces
            // included; a word that matches no case is ignored.
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : null;
            switch (words[0])
            {
                case "tap":
                    if (!Engine.Tap(argument)) Console.Error.WriteLine("no active object " + argument);
                    break;
                case "key":
                    // The key is held for exactly one frame and then released; any argument but
                    // escape holds no key.
                    Engine.heldKey = argument == "escape" ? KeyCode.Escape : KeyCode.None;
                    Engine.Frame();
                    Engine.heldKey = KeyCode.None;
                    break;
                case "wait":
                    Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    foreach (GameObject root in argument == null ? Engine.Objects.Where(o => o.transform.parent == null) : new[] { Engine.Find(argument) })
                        Show(root, 0);
                    break;
                case "quit":
                    Application.Quit();
                    break;
            }
        }
        if (!Engine.quit) Application.Quit();
    }

    static void Show(GameObject go, int depth)
    {
        if (go == null || !go.activeInHierarchy) return;
        Text label = go.GetComponent<Text>();
        // Indents two spaces per level, then prints the name and any Text, so a Text child of a
        // root showing 0 prints as "  Text: 0".
        Console.WriteLine(new string(' ', depth * 2) + go.name + (label != null ? ": " + label.text : ""));
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
