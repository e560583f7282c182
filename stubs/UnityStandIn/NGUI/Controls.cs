// Stand-in for NGUI's controls (buttons, toggles, progress bars, grids, tables, scroll views, sprite animation):
// they keep their state; taps are delivered by the host to the wired methods, with UIToggle.current set for a toggle
// (also while a toggle's onChange runs when its value changes).
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
}

public class UIButton : UIButtonColor
{
}

public class UIToggle : UIWidgetContainer
{
    // The toggle whose change handler is running.
    public static UIToggle current;

    // NGUI's onChange (EventDelegates the scene wires): run when the value changes, with current set to this toggle.
    public readonly System.Collections.Generic.List<System.Action> onChange = new System.Collections.Generic.List<System.Action>();

    private bool mIsActive;

    public bool value
    {
        get => mIsActive;
        set
        {
            if (mIsActive == value) return;
            mIsActive = value;
            UIToggle previous = current;
            current = this;
            foreach (System.Action handler in onChange) handler();
            current = previous;
        }
    }
}

public class UIProgressBar : UIWidgetContainer
{
    private float mValue = 1f;

    public float value { get => mValue; set => mValue = System.Math.Clamp(value, 0f, 1f); }
}

public class UISlider : UIProgressBar
{
}

public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;

    // Places the active children cell by cell, row after row (one row when maxPerLine is 0).
    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? n % maxPerLine : n;
            int y = maxPerLine > 0 ? n / maxPerLine : 0;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            n++;
        }
    }
}

public class UITable : UIWidgetContainer
{
    // Stacks the active children top to bottom, each taking the height of its widget.
    public void Reposition()
    {
        float y = 0f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
            UIWidget w = t.GetComponent<UIWidget>();
            y -= w != null ? w.height : 0;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    // Scrolls back to the start: the clipping panel's offset returns to zero.
    public void ResetPosition()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = Vector2.zero;
    }
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
}
