/*
 * Runs the coin shop from the console. After the scene is built, 0.2 s of frames run so that every
 * behaviour gets its Start. Each typed command then queues a click or key press, or prints every
 * GUIText's name and text, and another 0.2 s of frames lets the engine act on what was queued.
 */
using System;
using UnityEngine;

/// <summary>
/// The host: builds the coin shop scene, runs frames and reads typed commands until quit or the
/// end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        CoinShopScene.Build();
        Engine.RunUntil(() => false, 0.2f);
        Console.WriteLine("commands: click ITEM | press KEY | texts | quit");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Trim().Split(' ');
            KeyCode key;
            // A click needs exactly two words. Two spaces in a row give an empty word from Split('
            // '), which changes the count, so such a line prints the command list instead.
            if (words[0] == "click" && words.Length == 2)
            {
                if (!CoinShopScene.Click(words[1]))
                    Console.WriteLine("no item " + words[1] + " on screen");
            }
            else if (words[0] == "press" && words.Length == 2 && Enum.TryParse(words[1], out key))
                Input.PressKey(key);
            else if (words[0] == "texts")
            {
                foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>())
                    Console.WriteLine(text.name + ": " + text.text);
            }
            else
                Console.WriteLine("commands: click ITEM | press KEY | texts | quit");
            // The condition never holds, so every command is followed by the full 0.2 s of frames.
            Engine.RunUntil(() => false, 0.2f);
        }
    }
}
