using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's save: the sound setting and each reached level's DataBase. It is read on creation;
/// a new player has sound on and level 1 unlocked.
/// </summary>
class GameData : Singleton<GameData>
{
    public bool sound = true;
    public Dictionary<int, DataBase> Datas = new Dictionary<int, DataBase>();

    private string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.txt"); }
    }

    /// <summary>
    /// The save holds the sound setting on its first line, then "id status" a line.
    /// </summary>
    public GameData()
    {
        if (!File.Exists(FilePath))
        {
            DataBase first = new DataBase(1);
            first.status = 1;
            Datas.Add(first.id, first);
            return;
        }
        string[] lines = File.ReadAllLines(FilePath);
        sound = Convert.ToBoolean(lines[0]);
        for (int i = 1; i < lines.Length; i++)
        {
            string[] parts = lines[i].Split(' ');
            DataBase data = new DataBase(Convert.ToInt32(parts[0]));
            data.status = Convert.ToInt32(parts[1]);
            Datas[data.id] = data;
        }
    }

    public void Save()
    {
        List<string> lines = new List<string>();
        lines.Add(sound.ToString());
        foreach (DataBase data in Datas.Values)
        {
            lines.Add(data.id + " " + data.status);
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(FilePath, lines);
    }
}
