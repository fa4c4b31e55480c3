// The host: Unity's part for the game. It builds the scene, runs the frames, turns each line typed
// on standard input into the player's action and prints what the screen then shows.
//   tap X Y      touch the board cell at column X, row Y (0 0 is bottom left)
//   press NAME   press a button (or a toggle) on the top screen; "press" may be left out
//   escape       the phone's back key
//   wait N       let N seconds pass
//   quit         end the program
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameScene s_Scene;

    public static void Main()
    {
        s_Scene = GameScene.Build();
        Engine.Run(2.5f);   // the first frames, and the banner shown after two seconds
        Show();

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            string command = words[0].ToLowerInvariant();
            if (command == "quit")
            {
                Application.Quit();
                break;
            }
            if (command == "tap" && words.Length == 3 && int.TryParse(words[1], out int x) && int.TryParse(words[2], out int y))
            {
                if (!s_Scene.Tap(x, y))
                    Console.WriteLine("No board cell " + x + "," + y + " on screen.");
            }
            else if (command == "escape")
                Input.SetKey(KeyCode.Escape);
            else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
                Engine.Run(seconds);
            else
            {
                string name = command == "press" ? string.Join(" ", words.Skip(1)) : line.Trim();
                if (!s_Scene.Press(name))
                    Console.WriteLine("No button \"" + name + "\" on screen.");
            }
            s_Scene.Settle();
            Show();
        }
        if (!Engine.QuitRequested)
            Application.Quit();
        Console.WriteLine("Quit.");
    }

    static void Show()
    {
        GameScene s = s_Scene;
        if (Engine.QuitRequested)
            return;
        if (s.OnGamePage)
        {
            Console.WriteLine("[game page] stage " + s.Game.stageText.text);
            foreach (Text caption in s.TutorialTexts)
            {
                if (caption.gameObject.activeInHierarchy)
                    Console.WriteLine("  hint: " + caption.text);
            }
            ShowBoard();
            if (s.ClearObject.activeInHierarchy)
                Console.WriteLine("  CLEAR panel: stage " + s.ClearStage.text + (s.ClearEffect.activeInHierarchy ? " (with its effect)" : "") + "  [Next]");
            else
                Console.WriteLine("  buttons: Retry Lobby Options Reward");
        }
        else
        {
            Console.WriteLine("[lobby page] stage " + s.LobbyStage.text + (s.LobbyClear.enabled ? " (cleared)" : "")
                + ", preview " + s.LobbyPreview.sprite.name + "  buttons: Play Stages Options Unlock");
        }
        if (s.Menu.CurrentPanelIsStage())
            ShowStageList();
        if (s.OptionPopup.activeInHierarchy)
            Console.WriteLine("  OPTIONS popup: BGM " + (s.Bgm.isOn ? "on" : "off") + ", SFX " + (s.Sfx.isOn ? "on" : "off") + "  [BGM SFX Home Close]");
        if (s.ExitPopup.activeInHierarchy)
            Console.WriteLine("  EXIT popup: Quit the game?  [Yes No]");
        Console.WriteLine("  sound: " + (SoundManager.PlayedSounds.Count > 0 ? string.Join(", ", SoundManager.PlayedSounds) : "-")
            + "; music " + (SoundManager.MusicMuted ? "off" : SoundManager.Music ?? "-") + (SoundManager.SoundMuted ? "; sound effects off" : "")
            + (BannerView.ShowCount > 0 ? "; banner ad at the bottom" : ""));
        SoundManager.PlayedSounds.Clear();
    }

    static void ShowStageList()
    {
        List<string> cleared = new List<string>(), open = new List<string>(), locked = new List<string>();
        foreach (StageObject stage in s_Scene.Game.StageObjectList)
        {
            string n = stage.stageText.text;
            if (stage.stageLock.gameObject.activeInHierarchy && stage.stageLock.enabled)
                locked.Add(n);
            else if (stage.stageClear.gameObject.activeInHierarchy && stage.stageClear.enabled)
                cleared.Add(n);
            else
                open.Add(n);
        }
        Console.WriteLine("  STAGE LIST (press an open or cleared number)");
        Console.WriteLine("    cleared: " + Ranges(cleared));
        Console.WriteLine("    open:    " + Ranges(open));
        Console.WriteLine("    locked:  " + Ranges(locked));
    }

    static string Ranges(List<string> numbers)
    {
        List<string> parts = new List<string>();
        List<int> n = numbers.Select(int.Parse).ToList();
        for (int i = 0; i < n.Count; i++)
        {
            int j = i;
            while (j + 1 < n.Count && n[j + 1] == n[j] + 1)
                j++;
            parts.Add(j > i ? n[i] + "-" + n[j] : n[i].ToString());
            i = j;
        }
        return parts.Count > 0 ? string.Join(" ", parts) : "-";
    }

    // Each cell: an animal with its facing (D dog, C cat, K duck, H horse; ^ < v >), "@" for an
    // animal at home, a house (lower case + "#"), an obstacle "##", a Common tile "::",
    // a kind's footprint (lower case + "."), or "." for empty.
    static void ShowBoard()
    {
        GameScene s = s_Scene;
        int size = s.Game.gridWidth;
        Console.WriteLine("  board " + size + "x" + size + " (D dog, C cat, K duck, H horse; house x#, footprint x., obstacle ##, tile ::)");
        for (int y = size - 1; y >= 0; y--)
        {
            string row = "   " + y + " ";
            for (int x = 0; x < size; x++)
                row += " " + Token(s.Cell(x, y)).PadLeft(2);
            Console.WriteLine(row);
        }
        string axis = "     ";
        for (int x = 0; x < size; x++)
            axis += " " + x.ToString().PadLeft(2);
        Console.WriteLine(axis);
    }

    static string Token(Grid grid)
    {
        if (grid == null)
            return "?";
        Entity unit = BattleLib.Instance.GetEntity(grid.GetChildUnit());
        if (unit != null && unit.Common == false && unit.gameObject.activeInHierarchy)
        {
            if (unit.Goal)
                return Kind(unit.Type, false) + "#";
            if (unit is Unit)
                return Kind(unit.Type, true) + (grid.GoalType == unit.Type ? "@" : "^<v>"[(int)unit.dir].ToString());
            return "##";
        }
        if (grid.GridType > 0 && s_Scene.Kinds.ContainsKey(grid.GridType))
            return Kind(grid.GridType, false) + (grid.Common ? ":" : ".");
        return grid.Common ? "::" : ".";
    }

    static string Kind(int type, bool animal)
    {
        char letter = s_Scene.Kinds.TryGetValue(type, out char c) ? c : '?';
        return (animal ? letter : char.ToLowerInvariant(letter)).ToString();
    }
}
