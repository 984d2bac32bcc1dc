using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels by id, read from the Levels file.
/// </summary>
class MapData : Singleton<MapData>
{
    public Dictionary<int, MapLevel> Data = new Dictionary<int, MapLevel>();

    /// <summary>
    /// One level a line: id, sun x, sun y, sun angle, the rings, and the blocks as cell=block, for
    /// example "1 1 0 4 19 23=1". Lists are comma separated; lines starting with # are skipped.
    /// </summary>
    public void Load()
    {
        TextAsset file = Resources.Load<TextAsset>("Levels");
        foreach (string line in file.text.Split('\n'))
        {
            string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 6 || parts[0].StartsWith("#"))
            {
                continue;
            }
            MapLevel level = new MapLevel();
            level.X = Convert.ToInt32(parts[1]);
            level.Y = Convert.ToInt32(parts[2]);
            level.Angle = Convert.ToInt32(parts[3]);
            foreach (string halo in parts[4].Split(','))
            {
                level.Halos.Add(Convert.ToInt32(halo));
            }
            foreach (string block in parts[5].Split(','))
            {
                string[] cell = block.Split('=');
                level.Blocks.Add(Convert.ToInt32(cell[0]), Convert.ToInt32(cell[1]));
            }
            Data[Convert.ToInt32(parts[0])] = level;
        }
    }
}
