/*
 * Exposes an item icon panel through a static accessor, letting callers show, hide or re-lay out
 * its grid.
 */
using UnityEngine;

public class ItemIcon : MonoBehaviour
{
    [SerializeField]
    UIGrid m_TableView = null;

    static ItemIcon instance = null;

    public static ItemIcon Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // Unchecked, so the last icon to wake replaces any earlier one.
        instance = this;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Setting()
    {
        m_TableView.Reposition();
    }
}
