// The start: does the part of Unity's player and no more. It registers the scene builders, loads
// scene 0, then reads one command a line from standard input and steps the frames.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float FRAME = 1.0f / 60.0f;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Runs one command (key NAME, press X Y, drag X Y, release, wait S, show), at least one frame;
    /// returns what show prints.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "press":
                case "drag":
                    Input.SetMouse(new Vector3(Number(words[1]), Number(words[2]), 0), true);
                    break;
                case "release":
                    Input.SetMouse(Input.mousePosition, false);
                    break;
                case "wait":
                    frames = Math.Max(1, (int)Math.Round(Number(words[1]) / FRAME));
                    break;
                case "show":
                    break;
                default:
                    return "Unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            return "Bad command: " + command + "\n";
        }
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            Engine.Step(FRAME);
        }
        return words[0] == "show" ? Show() : string.Empty;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// One line for each thing drawn: its name, position, text and a line's points.
    /// </summary>
    static string Show()
    {
        StringBuilder res = new StringBuilder();
        foreach (Component drawn in Engine.Drawn())
        {
            res.Append(drawn.name + " " + (Vector2)drawn.transform.position);
            string text = drawn is TextMesh ? ((TextMesh)drawn).text : drawn is Text ? ((Text)drawn).text : null;
            if (text != null)
            {
                res.Append(" \"" + text.Replace("\n", "\\n") + "\"");
            }
            LineRenderer line = drawn as LineRenderer;
            for (int i = 0; line != null && i < line.positionCount; i++)
            {
                res.Append(" " + (Vector2)line.GetPosition(i));
            }
            res.Append('\n');
        }
        return res.ToString();
    }
}
