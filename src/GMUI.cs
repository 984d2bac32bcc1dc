/// <summary>
/// Panel logic registered with UILogicManager; the game opens no GMUI panel.
/// </summary>
class GMUI : UILogicBase
{
    static GMUI _instance;
    public static GMUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GMUI();
            return _instance;
        }
    }
}
