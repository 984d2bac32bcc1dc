// Stand-in for NGUI, the Unity UI kit, which cannot be had here: widgets keep what the game sets on
// them (sprite, colour, size, text) for the host to show, and nothing is drawn. Input reaches them
// through the host (Host.cs).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width;
    public int height;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
    public bool applyGradient = true;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public Vector2 clipOffset;
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public float cellHeight = 100;
}

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIDragDropItem : MonoBehaviour
{
    protected virtual void OnDragDropStart()
    {
    }

    protected virtual void OnDragDropMove(GameObject surface)
    {
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
    }

    // One whole drag, as the host's input makes it: picked up, moved over the surface, dropped on it.
    internal void DragTo(GameObject surface)
    {
        OnDragDropStart();
        OnDragDropMove(surface);
        OnDragDropRelease(surface);
    }
}

// Tweens finish at once: there are no frames of animation to show.
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration;

    public void ResetToBeginning()
    {
        transform.localPosition = from;
    }

    public void PlayForward()
    {
        transform.localPosition = to;
    }
}

public static class NGUITools
{
    public static void DestroyChildren(Transform parent)
    {
        while (parent.childCount > 0)
            Object.Destroy(parent.GetChild(0).gameObject);
    }
}
