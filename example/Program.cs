// The start: builds the scene, then takes commands from standard input, one a line ("click NAME",
// "menu NAME ITEM", "frame [N]"), printing what a player would see change. At the end it saves
// PlayerPrefs, as Unity does at quit.
using System;
using System.Collections.Generic;
using UnityEngine;

GameScene scene = GameScene.Build();
Dictionary<string, string> shown = new Dictionary<string, string>();
string line = "";
while (line != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string problem = words.Length == 0 ? null
        : words[0] == "click" && words.Length == 2 ? scene.Click(words[1])
        : words[0] == "menu" && words.Length == 3 ? scene.Menu(words[1], words[2])
        : words[0] == "frame" ? Frames(words.Length > 1 ? int.Parse(words[1]) : 1)
        : "commands: click NAME, menu NAME ITEM, frame [N]";
    if (problem != null)
    {
        Console.WriteLine(problem);
    }
    foreach (KeyValuePair<string, string> thing in scene.Report())
    {
        if (!shown.TryGetValue(thing.Key, out string before) || before != thing.Value)
        {
            Console.WriteLine(thing.Key + ": " + thing.Value);
            shown[thing.Key] = thing.Value;
        }
    }
    line = Console.ReadLine();
}
PlayerPrefs.Save();

string Frames(int count)
{
    scene.Frames(count);
    return null;
}
