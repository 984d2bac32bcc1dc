using System.Collections.Generic;

/// <summary>
/// One level: the sun at lattice point X, Y shining in Angle, the rings to light (lattice keys) and
/// the blocks by cell (0 hides the cell, 1 and 2 reflect, 3 and 4 stop the beam).
/// </summary>
public class MapLevel
{
    public int Angle;
    public int X;
    public int Y;
    public List<int> Halos = new List<int>();
    public Dictionary<int, int> Blocks = new Dictionary<int, int>();
}
