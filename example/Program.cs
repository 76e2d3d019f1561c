// The host's part: loads build index 0 and plays the frames from lines typed on standard input.
//   N KEY...  runs N frames (1 if no N) holding those keys, pressed on the line's first frame
//   click     clicks the menu's New Game button
//   show      prints each active object's name and position, each text and each image's sprite
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null) Handle(line);
    }

    public static void Handle(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Contains("show"))
        {
            Show();
            return;
        }
        int frames = words.Length > 0 && int.TryParse(words[0], out int n) ? n : 1;
        KeyCode[] keys = words.Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>).ToArray();
        if (words.Contains("click") && Scenes.Menu != null) Scenes.Menu.LoadGame();
        for (int i = 0; i < frames; i++) Engine.Frame(i == 0, keys);
    }

    static void Show()
    {
        foreach (GameObject o in Engine.Live())
        {
            string line = o.name + " " + o.transform.position;
            TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
            Image image = o.GetComponent<Image>();
            if (text != null) line += " text: " + text.text;
            if (image != null) line += " sprite: " + image.sprite.name;
            Console.WriteLine(line);
        }
    }
}
