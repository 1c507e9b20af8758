/*
 * Base for the tests. The constructor captures Console output in log and resets the saves and
 * static UI flags. Load seeds the player's gems, money and wave before loading a scene. Run feeds
 * commands to Program and returns the printed screen. Live looks up components among PlayerLoop
 * objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a scene through the example's set-up on fresh saves, with the log captured.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        // Tests assert on log text such as "[sound] ClickClose", so everything written to Console
        // is collected here.
        Console.SetOut(log);
        // Saves are wiped and then reloaded, and the static flags below are reset, because all of
        // them survive from one test to the next.
        PlayerPrefs.DeleteAll();
        PlayerPrefsController.Load();
        UIStoreHeroes.IsUnlockingTutorial = false;
        MainController.worldScreen = WorldScreen.Home;
        Touch_Battle.IsWindowBigOpen = Touch_Battle.IsWindowSmallOpen = false;
        AppStore.AnswerPaid(false);
    }

    protected static void Load(string scene, int gems = 0, float money = 0f, int wave = 0)
    {
        // These are set before LoadScene so the scene's set-up reads them.
        PlayerPrefsController.playerGems = gems;
        PlayerPrefsController.playerMoney = money;
        PlayerPrefsController.playerWave = wave;
        Program.LoadScene(scene);
    }

    protected static string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
        return Program.Screen();
    }

    // The newest live component of that type.
    protected static T Live<T>() where T : Component
    {
        // Takes the last match in PlayerLoop.Objects, or null when none is live.
        return PlayerLoop.Objects.Select(o => o.GetComponent<T>()).LastOrDefault(c => c != null);
    }
}
