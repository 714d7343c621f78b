// The start: a console host in place of the engine's player. It builds the scene picker, runs frames,
// and takes typed lines as the player's presses; the game's own log lines show what happened.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Host.SceneBuilt += Scenes.Build;
SceneManager.LoadScene("SceneSelect");
Run(1);
Run(30);
Console.WriteLine("Presses: left, right, buy, pay, watch, yes, no, level N, back, escape, quit");

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "quit") break;
    string answer = Press(words);
    if (answer != null) Console.WriteLine(answer);
    Run(40);
    InfoWindowsCtrl prompt = UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>();
    if (prompt != null) Console.WriteLine("Prompt: " + prompt.infoText.text.Replace("\n", " ") + " (yes/no)");
    GameObject exit = GameObject.Find("ExitGame");
    if (exit != null) Console.WriteLine("Prompt: " + exit.GetComponentsInChildren<UnityEngine.UI.Text>()[0].text);
    if (Application.loadedLevelName != "SceneSelect")
    {
        for (int i = 0; i < 300 && Application.loadedLevelName == "Loading"; i++) Run(1);
        Console.WriteLine("Loaded scene " + Application.loadedLevelName);
        break;
    }
}

static void Run(int frames)
{
    for (int i = 0; i < frames; i++) Host.Frame(1 / 30f);
}

// What the press does, as the scene's buttons would; a line to show when there is nothing to press.
static string Press(string[] words)
{
    _SceneSelect select = UnityEngine.Object.FindObjectOfType<_SceneSelect>();
    InfoWindowsCtrl prompt = UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>();
    int level;
    switch (words[0])
    {
        case "left": select.OnLeft(); return null;
        case "right": select.OnRight(); return null;
        case "buy": select.OnBuy(); return null;
        case "pay": select.OnBuyByRealMoney(); return null;
        case "back": select.OnBack(); return null;
        case "escape": Host.PressKey(KeyCode.Escape); return null;
        case "watch":
            if (!select.WatchADsReward.gameObject.activeInHierarchy) return "This scene has no watch-ad button.";
            select.WatchADsReward.OnClickWatchVideo();
            return null;
        case "yes":
        case "no":
            if (prompt == null) return "No prompt is open.";
            if (words[0] == "yes") prompt.OnYes(); else prompt.OnNo();
            return null;
        case "level":
            LevelIcon icon = words.Length > 1 && int.TryParse(words[1], out level)
                ? UnityEngine.Object.FindObjectsOfType<LevelIcon>().FirstOrDefault(i => i.level == level) : null;
            if (icon == null) return "No such level here.";
            icon.OnClick();
            return null;
        default:
            return "Unknown press: " + string.Join(" ", words);
    }
}
