using UnityEngine;

/// <summary>
/// The MonoBehaviour on each panel. It hands the panel to its logic on Start, after the opener has
/// set the logic's fields, and binds the panel's buttons.
/// </summary>
public class UIMonoBehaviourBase : MonoBehaviour
{
    public UILogicBase logic;

    void Start()
    {
        logic.Awake(this);
    }

    /// <summary>
    /// Replaces any click handler the object had before.
    /// </summary>
    public void AddClick(GameObject go, UIEventListener.VoidDelegate handler)
    {
        UIEventListener.Get(go).onClick = handler;
    }

    public void AddPress(GameObject go, UIEventListener.BoolDelegate handler)
    {
        UIEventListener.Get(go).onPress = handler;
    }
}
