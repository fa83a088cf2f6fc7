/*
 * Test helpers that reset shared state, load a scene by build index and drive it with Program.Run
 * command strings. Load comes first in each test; Get, Hp and Drawn then find characters, their
 * label HP and drawn components by name. Tests run one at a time, since these statics are shared
 * across them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and plays them with its commands.
/// </summary>
static class Play
{
    public static void Load(int scene)
    {
        Scenes.Register();
        Application.quitRequested = false;
        MoneyStatic.MONEY = 0;
        Time.timeScale = 1;
        Random.InitState(1);
        SceneManager.LoadScene(scene);
        Program.Run("wait 0");
    }

    public static string Run(params string[] commands)
    {
        string shown = string.Empty;
        foreach (string command in commands)
        {
            // Joins each command's output in order; with no commands the result is an empty
            // string.
            shown += Program.Run(command);
        }
        return shown;
    }

    public static Character Get(string name)
    {
        return Character.CHARACTER_LIST.Find(character => character.name == name);
    }

    /// <summary>
    /// The HP that the character's label shows.
    /// </summary>
    public static int Hp(string name)
    {
        return int.Parse(Get(name).mTextPoints.GetComponent<TextMesh>().text);
    }

    public static List<Component> Drawn(string name)
    {
        return Engine.Drawn().FindAll(drawn => drawn.name == name);
    }
}
