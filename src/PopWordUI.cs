/// <summary>
/// Panel logic registered with UILogicManager; the game opens no PopWordUI panel.
/// </summary>
class PopWordUI : UILogicBase
{
    static PopWordUI _instance;
    public static PopWordUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new PopWordUI();
            return _instance;
        }
    }
}
