/// <summary>
/// Panel logic registered with UILogicManager; the game opens no GameSetUI panel.
/// </summary>
class GameSetUI : UILogicBase
{
    static GameSetUI _instance;
    public static GameSetUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameSetUI();
            return _instance;
        }
    }
}
