// The start: builds a scene of 15 levels and drives LevelManager as the engine and the game would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// An optional first argument is saved as the current level before the scene loads, so Awake and
// Start can already see it; a non-numeric argument makes int.Parse throw.
if (args.Length > 0) PlayerPrefs.SetInt("current_level", int.Parse(args[0]));
// The stub calls Awake on every behaviour, then Start on every behaviour, so FPSPlayer.instance is
// set before any Start runs.
MonoBehaviour.LoadScene(Program.BuildScene());
LevelManager level = LevelManager.instance;
int current = PlayerPrefs.GetInt("current_level");
Vector3 at = level.Player.position;
Console.WriteLine($"level {current}, position ({at.x}, {at.y}, {at.z}), health {FPSPlayer.instance.hitPoints}, enemies to kill {level.DeadEnemyCount[current]}"
    + (level.HasPickupMission[current] ? ", then a pickup" : "") + $", weapon {PlayerPrefs.GetInt("selected_weapon")}");
string line;
// ReadLine gives null at end of input, which ends the loop.
while ((line = Console.ReadLine()) != null)
{
    // Split always returns at least one element, so words[0] exists; an empty line gives "" and
    // falls to the default case.
    string[] words = line.Split(' ');
    switch (words[0])
    {
        case "kill": level.TotalEnemyDie++; break;
        case "pickup": level.IsMissionCompleated = true; break;
        case "soldiers": level.SoldierActive(); break;
        // If the when guard fails (no argument, extra words or a non-integer), the line falls
        // through to the help text.
        case "hit" when words.Length == 2 && int.TryParse(words[1], out int damage): FPSPlayer.instance.hitPoints -= damage; break;
        // The game is paused before the reward, as the tests do, so the effect of the reward on
        // the time scale shows in the printed status.
        case "reward" when words.Length == 2: Time.timeScale = 0; level.GiveHealthReward(words[1]); break;
        case "close": level.RewardClose(); break;
        // continue skips the frames and the status line for unknown commands.
        default: Console.WriteLine("commands: kill, pickup, soldiers, hit N, reward WORD, close"); continue;
    }
    // 60 frames of 1/30 s is two seconds of game time at time scale 1; at time scale 0 Time.time
    // stays put, so pending Invoke calls never come due, though Update still runs.
    for (int frame = 0; frame < 60; frame++) MonoBehaviour.Frame(1f / 30);
    Console.WriteLine($"levels {Shown(level.Levels)} | missions {Shown(level.Missions)} | objects {Shown(level.LevelObjects[current].LevelElement)}"
        + $" | health {level.HealthSlider.value}/{level.HealthSlider.maxValue} | reward {(level.RewardStatusPanel.activeSelf ? level.RewardStatus.text : "closed")}"
        + $" | time scale {Time.timeScale}" + (GamePlayManager.IsWin ? " | WIN" : ""));
}

public partial class Program
{
    /// <summary>
    /// Joins the indexes of the active objects, so with only index 4 active the result is "4", and
    /// with none active it is "".
    /// </summary>
    public static string Shown(GameObject[] objects) => string.Join(",", Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf));

    static T[] Make<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    /// <summary>
    /// FPSPlayer is listed first so its Awake runs before LevelManager's. Level i starts at x = 10i
    /// with 100 + 10i health and needs 1 + i % 3 kills, and odd levels add a pickup; level 4, for
    /// example, gives x 40, health 140 and 2 kills.
    /// </summary>
    public static MonoBehaviour[] BuildScene() => new MonoBehaviour[] { new FPSPlayer(), new LevelManager {
        Player = new Transform(), RewardStatusPanel = new GameObject(), RewardStatus = new Text(), HealthSlider = new Slider(),
        PlayerPositions = Make(15, i => new Transform { position = new Vector3 { x = 10 * i } }),
        PlayerHealth = Make(15, i => 100 + 10 * i),
        Levels = Make(15, i => new GameObject()),
        DeadEnemyCount = Make(15, i => 1 + i % 3),
        HideGameplayUI = Make(15, i => false),
        HasPickupMission = Make(15, i => i % 2 == 1),
        Missions = Make(15, i => new GameObject()),
        LevelObjects = Make(15, i => new NestedLevelArray { LevelElement = Make(5, j => new GameObject()) }) } };
}
