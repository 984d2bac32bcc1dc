/// <summary>
/// Panel types. Each name is also the panel's resource and its UILogicManager key.
/// </summary>
public enum EUILogicType
{
    LoginUI,
    RecordUI,
    MainUI,
    BattleEndUI,
    LoadingUI,
    GMUI,
    MessageBoxUI,
    PopWordUI,
    ChangeDayEffectUI,
    WaitLoadingUI,
    GameSetUI,
    EditUI,
}
