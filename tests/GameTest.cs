using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no saved prefs and a freshly loaded "TempScene 1", and drives it with the
/// example's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Host.Register(TempScene.Name, TempScene.Build);
        PlayerPrefs.DeleteAll();
        Load();
    }

    public void Dispose()
    {
        Host.Hold(KeyCode.UpArrow, false);
        Console.SetOut(console);
    }

    /// <summary>Loads the scene; its scripts start on the next frame.</summary>
    protected static void Load()
    {
        SceneManager.LoadScene(TempScene.Name);
        Host.Frame();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    protected static void Frames(int n) => Do("frames " + n);

    protected static GameObject Find(string path) => GameObject.Find(path);

    protected static T Get<T>(string path) => Find(path).GetComponent<T>();

    protected static float X(string path) => Find(path).GetComponent<RectTransform>().anchoredPosition.x;

    protected static float Y(string path) => Find(path).GetComponent<RectTransform>().anchoredPosition.y;

    protected static bool Active(string path) => Find(path).activeInHierarchy;

    /// <summary>What the game and its services printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    protected static void Prefs(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }

    protected static void Play() => Do("click Canvas OnMainUIClick", "frames 80");

    protected static void StopSounds()
    {
        foreach (AudioSource source in BGSound.Instance.gameObject.GetComponents<AudioSource>())
        {
            source.Stop();
        }
    }
}
