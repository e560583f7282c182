/*
 * Keeps one instantiated cell per item under a grid. The owner sets OnGetItemCount and
 * OnUpdateItem, then calls Init, which destroys all existing cells and calls Refresh. Refresh
 * creates or trims cells to match the count, passes each cell with its index to OnUpdateItem, and
 * repositions the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 스크롤 리스트: 주인이 OnGetItemCount / OnUpdateItem 을 넣고 Init() 한다
public class CUIListView : MonoBehaviour
{
    public GameObject m_scItemList = null;          // 스크롤뷰 (UIPanel)
    [SerializeField] private UIGrid m_Grid = null;
    [SerializeField] private GameObject m_ItemPrefab = null;

    public Func<int> OnGetItemCount;
    public Action<int, GameObject> OnUpdateItem;

    private List<GameObject> m_Cells = new List<GameObject>();

    public void Init()
    {
        for (int i = 0; i < m_Cells.Count; i++)
        {
            Destroy(m_Cells[i]);
        }
        m_Cells.Clear();
        Refresh();
    }

    public void Reset()
    {
        Init();
    }

    // 셀 수를 맞추고 모든 셀을 다시 그린다
    public void Refresh()
    {
        // With no count callback the count is 0, so every cell is removed.
        int count = OnGetItemCount != null ? OnGetItemCount() : 0;

        while (m_Cells.Count > count)
        {
            Destroy(m_Cells[m_Cells.Count - 1]);
            m_Cells.RemoveAt(m_Cells.Count - 1);
        }
        while (m_Cells.Count < count)
        {
            m_Cells.Add(NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab));
        }

        for (int i = 0; i < m_Cells.Count; i++)
        {
            if (OnUpdateItem != null)
            {
                OnUpdateItem(i, m_Cells[i]);
            }
        }
        m_Grid.Reposition();
    }
}
