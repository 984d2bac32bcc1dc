using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The MonoBehaviour on each panel. It hands the panel to its logic on Start, after the opener has
/// set the logic's fields, and binds the panel's buttons. It runs its logic's own Update each frame
/// while the panel is active, if the logic has one, private or not.
/// </summary>
public class UIMonoBehaviourBase : MonoBehaviour
{
    public UILogicBase logic;
    MethodInfo logicUpdate;

    void Start()
    {
        logicUpdate = logic.GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        logic.Awake(this);
    }

    void Update()
    {
        if (logicUpdate != null)
            logicUpdate.Invoke(logic, null);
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
