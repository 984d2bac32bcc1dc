/// <summary>
/// A passing effect panel: Open shows it and closes it again after the given time.
/// </summary>
class ChangeDayEffectUI : UILogicBase
{
    static ChangeDayEffectUI _instance;
    public static ChangeDayEffectUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new ChangeDayEffectUI();
            return _instance;
        }
    }

    public void Open(float seconds)
    {
        PanelManager.Instance.CreatePanel(EUILogicType.ChangeDayEffectUI);
        Singleton<TimerManager>.Instance.Schedule(seconds, Close, false);
    }

    void Close(Timer timer)
    {
        CloseUI();
    }
}
