/*
 * Lets a UI item be dragged between cells whose GameObject names are integer ids, moving the
 * cell's value in PlayManager along with it. On drag start the value is read from the parent
 * cell's rect and that cell is set to 0. On release the value is written to the target cell if the
 * surface is tagged cell, otherwise back to the source cell.
 */
using UnityEngine;

public class ItemDragDropItem : UIDragDropItem
{
    public GameObject prefab;

    private Vector3 startpos;
    private int pid, value;
    protected override void OnDragDropStart()
    {
        // The parent's name must parse as an integer, or Convert throws.
        pid = System.Convert.ToInt32(transform.parent.name);
        var temp = Singleton<PlayManager>.Instance.GetRect(pid);
        if(temp == null)
        {
            // -1 marks a drag that never started, so the release handler returns early.
            value = -1;
             return;
        }

        base.OnDragDropStart();
        var go = gameObject.GetComponent<UIPanel>();
        go.depth += 100;
        startpos = transform.localPosition;
        transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
        value = temp.Type;
        Singleton<PlayManager>.Instance.UpdateRect(pid, 0);
    }

    protected override void OnDragDropMove(GameObject surface)
    {
        if (surface != null)
        {
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if(value == -1)
        {
            return;
        }
        base.OnDragDropRelease(surface);
        var go = gameObject.GetComponent<UIPanel>();
        go.depth -= 100;

        if (surface != null && surface.tag == "cell")
        {
            transform.parent = surface.transform;
            Singleton<PlayManager>.Instance.UpdateRect(System.Convert.ToInt32(surface.name), value);
            Singleton<PlayManager>.Instance.RefreshLights();
            Singleton<ComputeManager>.Instance.ClickSound();
        }
        else
        {
           // Restores the value that was cleared when the drag started.
           Singleton<PlayManager>.Instance.UpdateRect(pid, value);
            Singleton<ComputeManager>.Instance.NotMoveSound();
        }
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
    }
    void Back()
    {
        var tw = gameObject.GetComponent<TweenPosition>();
        tw.from = transform.localPosition;
        tw.to = startpos;
        // The duration scales with distance, so 400 units gives 0.2 seconds.
        tw.duration = Vector3.Distance(startpos, transform.localPosition) * 0.0005f;
        tw.ResetToBeginning();
        tw.PlayForward();
    }
}
