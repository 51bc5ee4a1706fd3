using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: loads the scene, runs its frames, hands the player's taps and button
/// presses to the scripts and prints what the screen shows.
/// </summary>
public static class Host
{
    public const float FrameTime = 0.05f;

    public static void Start(string saveFolder, Action build)
    {
        Application.persistentDataPath = saveFolder;
        SceneManager.sceneBuilder = build;
        SceneManager.LoadScene(0);
        Engine.RunFrame(FrameTime);
    }

    /// <summary>
    /// One touch at the middle of ClickArea, for one frame.
    /// </summary>
    public static void Tap()
    {
        Vector3 middle = GameObject.Find("ClickArea").GetComponent<RectTransform>().position;
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(middle.x, middle.y) } };
        Engine.RunFrame(FrameTime);
    }

    /// <summary>
    /// Presses the button of that name if it is active and interactable, then runs a frame.
    /// </summary>
    public static void Click(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button != null && button.interactable)
        {
            button.onClick();
        }
        Engine.RunFrame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        for (float waited = 0; waited < seconds - FrameTime / 2; waited += FrameTime)
        {
            Engine.RunFrame(FrameTime);
        }
    }

    /// <summary>
    /// Every active Text as "name: text", then the track playing.
    /// </summary>
    public static string Screen()
    {
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        return string.Join("\n", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + ": " + t.text))
            + "\nmusic: " + (music.isPlaying ? music.clip.name : "none");
    }

    static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : ".", GameScene.Build);
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            if (words[0] == "tap")
            {
                Tap();
            }
            else if (words[0] == "click" && words.Length == 2)
            {
                Click(words[1]);
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Wait(seconds);
            }
            else
            {
                Console.WriteLine("commands: tap, click NAME, wait SECONDS");
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Screen());
        }
    }
}
