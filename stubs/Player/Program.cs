// The console player, which does the host's part that Unity's player would: it makes the start
// object that the first scene holds, runs frames, and reads commands from standard input until
// its end: show, click PATH, drag PATH PATH.
using System;
using UnityEngine;

static class Program
{
    const float FrameTime = 1f / 30;

    static void Main()
    {
        new GameObject("GameStart").AddComponent<GameStart>();
        Host.Frame(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 1 && words[0] == "show")
                Console.Write(Host.Show());
            else if (words.Length == 2 && words[0] == "click")
                Console.WriteLine(Host.Click(words[1]) ? "clicked " + words[1] : "cannot click " + words[1]);
            else if (words.Length == 3 && words[0] == "drag")
                Console.WriteLine(Host.Drag(words[1], words[2]) ? "dropped " + words[1] : "cannot drag " + words[1]);
            else if (words.Length > 0)
                Console.WriteLine("commands: show, click PATH, drag PATH PATH");
            Host.Frame(FrameTime);
        }
    }
}
