/// <summary>
/// A level's saved progress: status 1 is unlocked, 2 is passed.
/// </summary>
public class DataBase
{
    public int id;
    public int status;

    public DataBase(int id)
    {
        this.id = id;
    }
}
