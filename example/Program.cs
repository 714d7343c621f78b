// The start: a console host in place of the engine's player. It builds the scene picker, runs frames,
// and takes typed lines as the player's presses; the game's own log lines show what happened.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using milaTor.Widget;

Host.SceneBuilt += Scenes.Build;
SceneManager.LoadScene("SceneSelect");
Run(1);
Run(30);
Console.WriteLine("Presses: left, right, buy, pay, watch, yes, no, level N, back, escape, quit");

string line;
bool quit = false;
// The loop ends at the end of input, on "quit", after Yes on the quit prompt, or once a scene
// other than the picker has loaded.
while ((line = Console.ReadLine()) != null)
{
    // Presses are lower-cased and split on spaces, so "Level  3" becomes the two words "level" and
    // "3".
    string[] words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "quit") break;
    // The top widget is kept from before the press, so the console reports the top widget only
    // when the press changed it.
    Widget top = WidgetManager.Instance.topofStack;
    string answer = Press(words);
    if (answer != null) Console.WriteLine(answer);
    // Press sets quit after Yes on the quit prompt, and the loop stops before any more frames run.
    if (quit) break;
    // Forty frames at 1/30 s give about 1.3 s for the press's tweens and loads to play out.
    Run(40);
    if (WidgetManager.Instance != null && WidgetManager.Instance.topofStack != top && WidgetManager.Instance.topofStack != null)
        Console.WriteLine("Widget on top: " + WidgetManager.Instance.topofStack.name);
    InfoWindowsCtrl prompt = UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>();
    // Line breaks in the prompt's text become spaces, so each prompt prints on one console line.
    if (prompt != null) Console.WriteLine("Prompt: " + prompt.infoText.text.Replace("\n", " ") + " (yes/no)");
    GameObject exit = GameObject.Find("ExitGame");
    // The first Text under the quit prompt is printed as its question.
    if (exit != null) Console.WriteLine("Prompt: " + exit.GetComponentsInChildren<UnityEngine.UI.Text>()[0].text);
    if (Application.loadedLevelName != "SceneSelect")
    {
        // While "Loading" is current, up to 300 more frames (10 s of game time) run so that the
        // scene it loads can arrive before the name is printed.
        for (int i = 0; i < 300 && Application.loadedLevelName == "Loading"; i++) Run(1);
        Console.WriteLine("Loaded scene " + Application.loadedLevelName);
        break;
    }
}

static void Run(int frames)
{
    // Each frame advances by a fixed step of 1/30 s.
    for (int i = 0; i < frames; i++) Host.Frame(1 / 30f);
}

// What the press does, as the scene's buttons would; a line to show when there is nothing to press.
string Press(string[] words)
{
    // The picker and the prompt are looked up on every press because the frames between presses
    // can create or destroy them.
    _SceneSelect select = UnityEngine.Object.FindObjectOfType<_SceneSelect>();
    InfoWindowsCtrl prompt = UnityEngine.Object.FindObjectOfType<InfoWindowsCtrl>();
    int level;
    switch (words[0])
    {
        case "left": select.OnLeft(); return null;
        case "right": select.OnRight(); return null;
        case "buy":
        case "pay":
            // An active unlock panel is taken to mean the front scene is still locked; otherwise
            // the press does nothing and only a line is printed.
            if (!select.buyUnlock.activeInHierarchy) return "This scene is already unlocked.";
            if (words[0] == "buy") select.OnBuy(); else select.OnBuyByRealMoney();
            return null;
        case "back": select.OnBack(); return null;
        case "escape": Host.PressKey(KeyCode.Escape); return null;
        case "watch":
            if (!select.WatchADsReward.gameObject.activeInHierarchy) return "This scene has no watch-ad button.";
            select.WatchADsReward.OnClickWatchVideo();
            return null;
        case "yes":
        case "no":
            GameObject exit = GameObject.Find("ExitGame");
            // An open InfoWindows prompt answers yes and no before the quit prompt does; the quit
            // prompt is used only when no InfoWindows prompt is open.
            if (prompt == null && exit != null)
            {
                // The quit prompt's own buttons answer it; after Yes the game has quit.
                exit.GetComponentsInChildren<UnityEngine.UI.Button>().First(b => b.name == (words[0] == "yes" ? "Yes" : "No")).onClick.Invoke();
                // Only Yes sets quit; No lets the loop go on.
                quit = words[0] == "yes";
                return null;
            }
            if (prompt == null) return "No prompt is open.";
            if (words[0] == "yes") prompt.OnYes(); else prompt.OnNo();
            return null;
        // At 1/30 s per frame, 30 frames run one second of game time before the first press is
        // read.
        case "level":
            // For "level 3", the icon whose level is 3 is clicked; a missing or non-numeric level
            // number leaves icon null and prints a line instead.
            LevelIcon icon = words.Length > 1 && int.TryParse(words[1], out level)
                ? UnityEngine.Object.FindObjectsOfType<LevelIcon>().FirstOrDefault(i => i.level == level) : null;
            if (icon == null) return "No such level here.";
            icon.OnClick();
            return null;
        default:
            // Words that match no press are echoed back unchanged.
            return "Unknown press: " + string.Join(" ", words);
    }
}
