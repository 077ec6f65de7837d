// The engine's part for the game: builds the scene, then reads typed lines "KEYS FRAMES" (KEYS is up,
// down, left, right or turbo, several joined by '+', or none), holds those keys for that many frames
// and prints one status line.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Maps each KEYS word to the key it holds. The lookup is case-sensitive, so "Up" fails and the
    /// whole line is rejected.
    /// </summary>
    static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["left"] = KeyCode.LeftArrow,
        ["right"] = KeyCode.RightArrow, ["turbo"] = KeyCode.Space,
    };

    static void Main()
    {
        // A fixed seed makes the random draws repeat from run to run, so the same typed lines give
        // the same status lines.
        UnityEngine.Random.InitState(9);
        GameController_CS game = Scene.Build();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            List<KeyCode> held = new List<KeyCode>();
            // A line passes only with exactly two words, a whole frame count of zero or more, and
            // known key names. "none 0" runs no frame and only prints the status. Keys that
            // ReadKeys added before failing on a later name are dropped, because the loop moves on
            // before holding any of them.
            if (words.Length != 2 || !int.TryParse(words[1], out int frames) || frames < 0 || !ReadKeys(words[0], held))
            {
                Console.WriteLine("can't read \"" + line + "\": type KEYS FRAMES, as in up+left 50 or none 10");
                continue;
            }
            // Keys are pressed before the batch and released after it, so every frame in the batch
            // sees them through Input.GetKey in GameController_CS.Update.
            held.ForEach(k => Engine.Hold(k, true));
            for (int i = 0; i < frames; i++)
                Engine.Frame();
            held.ForEach(k => Engine.Hold(k, false));
            Console.WriteLine(Status(game));
        }
    }

    static bool ReadKeys(string word, List<KeyCode> held)
    {
        // "none" leaves held empty. A trailing or doubled '+' yields an empty name, which fails
        // the lookup; a repeated name such as up+up adds the key twice, which Engine.Hold stores
        // in a set, so it is held once.
        if (word == "none")
            return true;
        foreach (string name in word.Split('+'))
        {
            if (!Keys.TryGetValue(name, out KeyCode key))
                return false;
            held.Add(key);
        }
        return true;
    }

    static string Status(GameController_CS game)
    {
        // The death percentage is scaled to percent and rounded with no decimals, so 0.456 prints
        // as 46%. Newlines in the mission names are turned into spaces to keep the status on one
        // line.
        Vector3 p = game.player.transform.position;
        Missions_CS missions = game.missions;
        return string.Format("frame {0} pos ({1:0.00}, {2:0.00}, {3:0.00}) speed {4:0.00} meters {5} coins {6} kills {7} buildings {8} death {9:0}% {10} | {11}{12} | {13}{14}",
            Engine.frame, p.x, p.y, p.z, game.player.GetComponent<Rigidbody>().velocity.magnitude, game.meters, game.coins,
            game.enemiesKilled, game.buildingsBroken, game.deathPercentage * 100, game.player.gameObject.activeSelf ? "playing" : "game over",
            missions.GetMission_1_Name().Replace('\n', ' '), missions.IsMission_1_Passed() ? " (passed)" : "",
            missions.GetMission_2_Name().Replace('\n', ' '), missions.IsMission_2_Passed() ? " (passed)" : "");
    }
}
