using UnityEngine;

/// <summary>
/// The logic of one panel. Awake runs when the panel's UIMonoBehaviourBase starts, and keeps the
/// panel's objects for the logic to use.
/// </summary>
public class UILogicBase
{
    protected UIMonoBehaviourBase mono;
    public GameObject gameObject;
    public Transform transform;

    public virtual void Awake(UIMonoBehaviourBase uibase)
    {
        mono = uibase;
        gameObject = uibase.gameObject;
        transform = uibase.transform;
    }

    public void CloseUI()
    {
        GameObject.Destroy(gameObject);
    }
}
