/// <summary>
/// Panel logic registered with UILogicManager; the game opens no LoadingUI panel.
/// </summary>
class LoadingUI : UILogicBase
{
    static LoadingUI _instance;
    public static LoadingUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new LoadingUI();
            return _instance;
        }
    }
}
