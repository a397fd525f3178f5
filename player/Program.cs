// The start: registers the scene builder, loads the main menu and plays typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed once at start and again for any line that fits no command form below, including an
    /// empty line.
    /// </summary>
    const string Commands = "Commands: press NAME | tap X Y | key NAME | wait SECONDS | show";

    public static void Main()
    {
        Start();
        Console.WriteLine(Commands);
        string line;
        // Stops at end of input, so a file of commands piped in is played through and then the
        // program exits.
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Start()
    {
        // SceneBuilder must be set before the first Frame, because that Frame calls it to build
        // the level LoadLevel only queued, then sends Start to the new scene's scripts.
        Engine.SceneBuilder = Scenes.Build;
        Application.LoadLevel("MainMenu");
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        // Runs of spaces give no empty words, so "tap  10 20" still has three words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        float x;
        float y;
        KeyCode key;
        if (command == "press" && words.Length == 2)
        {
            if (!Scenes.Press(words[1]))
            {
                Console.WriteLine("No button " + words[1] + " on screen");
            }
            // A frame runs even when no button matched, so every press command moves the game on
            // by one frame.
            Engine.Frame();
        }
        else if (command == "tap" && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y))
        {
            Engine.Tap(x, y);
            // Tap marks the next frame number, so GetMouseButtonDown is true only during this one
            // Frame.
            Engine.Frame();
        }
        else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], out key))
        {
            Engine.Key(key);
            Engine.Frame();
        }
        else if (command == "wait" && words.Length == 2 && Number(words[1], out x))
        {
            // Runs round(seconds × 60) frames, so "wait 0.5" runs 30 frames and "wait 0.001" runs
            // none.
            Engine.Run(x);
        }
        else if (command == "show" && words.Length == 1)
        {
            Show();
        }
        else
        {
            Console.WriteLine(Commands);
        }
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Show()
    {
        Camera camera = Camera.main;
        Console.WriteLine("Scene " + Application.loadedLevelName + ", camera at " + camera.transform.position);
        foreach (GameObject obj in Engine.Objects.Where(obj => obj.activeInHierarchy))
        {
            Text text = obj.GetComponent<Text>();
            Image image = obj.GetComponent<Image>();
            Renderer renderer = obj.GetComponent<Renderer>();
            if (text != null && text.enabled)
            {
                Console.WriteLine("  text " + obj.name + ": " + text.text);
            }
            if (image != null && image.enabled)
            {
                Console.WriteLine("  image " + obj.name + ": " + (image.overrideSprite ?? image.sprite) + ", colour " + image.material.color);
            }
            if (renderer != null)
            {
                // The bounds corners become pixels: the 6 by 10 unit background under the default
                // camera maps to 0,0 to 480,800.
                Vector3 min = camera.WorldToScreenPoint(renderer.bounds.min);
                Vector3 max = camera.WorldToScreenPoint(renderer.bounds.max);
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  sprite {0}: {1}, colour {2}, pixels {3:F0},{4:F0} to {5:F0},{6:F0}{7}",
                    obj.name, (renderer as SpriteRenderer)?.sprite, renderer.material.color, min.x, min.y, max.x, max.y,
                    renderer.sortingLayerName == null ? "" : ", layer " + renderer.sortingLayerName + " order " + renderer.sortingOrder));
            }
        }
    }
}
