/// <summary>
/// One straight beam segment on the lattice: it starts at X, Y and runs Lenth steps in Angle 1
/// (x+1, y-1), 2 (x-1, y-1), 3 (x-1, y+1) or 4 (x+1, y+1), ending at X1, Y1.
/// </summary>
public class LightLine
{
    /// <summary>
    /// The next segment's Id.
    /// </summary>
    public static int lid = 0;

    public int Id;
    public int X;
    public int Y;
    public int Angle;
    public int Lenth;

    public LightLine()
    {
        Id = lid++;
    }

    public LightLine(int x, int y, int angle) : this()
    {
        X = x;
        Y = y;
        Angle = angle;
    }

    public int X1
    {
        get { return X + (Angle == 1 || Angle == 4 ? Lenth : -Lenth); }
    }

    public int Y1
    {
        get { return Y + (Angle == 3 || Angle == 4 ? Lenth : -Lenth); }
    }
}
