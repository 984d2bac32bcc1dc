// The host's part of the Unity player, which the engine stand-in leaves out: the frame step that
// runs each behaviour's Start (once, before its first Update) and Update, the input that reaches
// active objects with a collider, and the screen as text. As under Unity, an exception in a script
// is logged and play goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
    static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

    public static List<GameObject> Roots
    {
        get { return GameObject.scene.Where(go => go.transform.parent == null).ToList(); }
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        // Behaviours made by a Start start in the same frame.
        List<MonoBehaviour> fresh;
        while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
        {
            foreach (MonoBehaviour behaviour in fresh)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
        {
            if (behaviour && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "Update");
        }
    }

    static List<MonoBehaviour> Behaviours()
    {
        return GameObject.scene.Where(go => go.activeInHierarchy)
            .SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
    }

    // Unity calls these by name, private or not.
    static void Send(MonoBehaviour behaviour, string name)
    {
        Tuple<Type, string> key = Tuple.Create(behaviour.GetType(), name);
        if (!methods.TryGetValue(key, out MethodInfo method))
        {
            for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[key] = method;
        }
        if (method != null)
            Handle(() => method.Invoke(behaviour, null));
    }

    static void Handle(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
        }
    }

    // A path starts below a scene root, for example "LoginUI/btnplay".
    public static GameObject Find(string path)
    {
        foreach (GameObject root in Roots)
        {
            Transform found = root.transform.Find(path);
            if (found != null)
                return found.gameObject;
        }
        return null;
    }

    // Input reaches only active objects that have a collider.
    static GameObject Reach(string path)
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy || go.GetComponent<BoxCollider>() == null)
            return null;
        return go;
    }

    // Press, release, click, as NGUI sends them. False when the input cannot reach the object.
    public static bool Click(string path)
    {
        GameObject go = Reach(path);
        if (go == null)
            return false;
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener != null && listener.onPress != null)
        {
            Handle(() => listener.onPress(go, true));
            Handle(() => listener.onPress(go, false));
        }
        if (listener != null && listener.onClick != null)
            Handle(() => listener.onClick(go));
        return true;
    }

    // Drags the item and drops it on the surface; a surface out of reach is a drop on nothing.
    public static bool Drag(string item, string surface)
    {
        GameObject go = Reach(item);
        UIDragDropItem drag = go == null ? null : go.GetComponent<UIDragDropItem>();
        if (drag == null)
            return false;
        Handle(() => drag.DragTo(Reach(surface)));
        return true;
    }

    // Each active node, one a line: its path, sprite, alpha below 1, label text, and for a turned
    // widget (a beam segment) its length and angle.
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in Roots.Where(go => go.activeSelf))
        {
            foreach (Transform child in root.transform.children)
                Show(text, child, child.name);
        }
        return text.ToString();
    }

    static void Show(StringBuilder text, Transform node, string path)
    {
        if (!node.gameObject.activeSelf)
            return;
        text.Append(path);
        UIWidget widget = node.GetComponent<UIWidget>();
        UISprite sprite = widget as UISprite;
        UILabel label = widget as UILabel;
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
            text.Append(" sprite ").Append(sprite.spriteName);
        if (label != null && !string.IsNullOrEmpty(label.text))
            text.Append(" \"").Append(label.text).Append('"');
        if (widget != null && widget.color.a < 1)
            text.Append(" alpha ").Append(widget.color.a);
        if (widget != null && node.localRotation.eulerAngles.z != 0)
            text.Append(" length ").Append(widget.width).Append(" angle ").Append(node.localRotation.eulerAngles.z);
        text.AppendLine();
        foreach (Transform child in node.children)
            Show(text, child, path + "/" + child.name);
    }
}
