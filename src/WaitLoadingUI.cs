/// <summary>
/// Panel logic registered with UILogicManager; the game opens no WaitLoadingUI panel.
/// </summary>
class WaitLoadingUI : UILogicBase
{
    static WaitLoadingUI _instance;
    public static WaitLoadingUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new WaitLoadingUI();
            return _instance;
        }
    }
}
