using UnityEngine;

/// <summary>
/// Makes panels from Resources under one UI root, each named after its type and run by the logic
/// that UILogicManager holds for that type.
/// </summary>
class PanelManager : Singleton<PanelManager>
{
    private GameObject root;

    public GameObject CreatePanel(EUILogicType type)
    {
        if (!root)
        {
            root = new GameObject("UIRoot");
        }
        string name = UILogicManager.GetUIName(type);
        GameObject panel = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>(name));
        panel.name = name;
        panel.transform.parent = root.transform;
        panel.transform.localScale = Vector3.one;
        panel.transform.localPosition = Vector3.zero;
        panel.AddComponent<UIMonoBehaviourBase>().logic = UILogicManager.GetUILogic(type);
        return panel;
    }
}
