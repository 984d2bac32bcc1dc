/// <summary>
/// Panel logic registered with UILogicManager; the game opens no MessageBoxUI panel.
/// </summary>
class MessageBoxUI : UILogicBase
{
    static MessageBoxUI _instance;
    public static MessageBoxUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new MessageBoxUI();
            return _instance;
        }
    }
}
