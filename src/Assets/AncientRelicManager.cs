/*
 * Drives the ancient relic list view. While DataManager's active flag is set, OnEnable loads the
 * relic table and hooks the list's item and count callbacks. Each row's buy callback raises that
 * relic's level, redraws the list and saves all levels to ObscuredPrefs. OnDisable clears the flag
 * and the hooks.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class AncientRelicManager : MonoBehaviour
{
    public CUIListView m_ListView;

    private List<AncientRelic> m_AncientRelicList = new List<AncientRelic>();

    private void OnEnable()
    {
        // The list is built only when the active flag was set before the panel opened; OnDisable
        // clears the flag again.
        if (DataManager.Instance.m_AncientRelicActive)
        {
            this.m_AncientRelicList = GameDataManager.GetAncientRelicList();

            this.m_ListView.OnUpdateItem += OnUpdateItem;
            this.m_ListView.OnGetItemCount += OnGetItemCount;
            this.m_ListView.Init();
        }
    }

    private void OnDisable()
    {
        if (DataManager.Instance.m_AncientRelicActive)
        {
            DataManager.Instance.m_AncientRelicActive = false;
        }
        // The handlers are assigned null rather than removed with -=, which drops any duplicates
        // that repeated += in OnEnable added.
        this.m_ListView.OnUpdateItem = null;
        this.m_ListView.OnGetItemCount = null;
    }

    public void OnUpdateItem(int index, GameObject go)
    {
        AncientRelicCellManager cellManager = go.GetComponent<AncientRelicCellManager>();
        cellManager.SetData(index, m_AncientRelicList, delegate
        {
            // The captured index is the row being drawn, so each cell's callback raises only its
            // own relic's level.
            DataManager.Instance.m_AncientLvList[index]++;
            m_ListView.Refresh();
            string strAncient = string.Empty;
            // Saves all levels as a comma‑separated string, e.g. levels 3, 0, 5 become "3,0,5"; no
            // comma follows the last entry of the relic table.
            for (int i = 0; i < DataManager.Instance.m_AncientLvList.Count; i++)
            {
                strAncient += StringManager.Instance.Concat(DataManager.Instance.m_AncientLvList[i].ToString());
                if (i < GameDataManager.GetAncientRelicList().Count - 1)
                {
                    strAncient += ",";
                }
            }
            ObscuredPrefs.SetString("AncientRelic", strAncient);
        });
    }

    public int OnGetItemCount()
    {
        return m_AncientRelicList.Count;
    }
}
