/*
 * Fills a list view with personal tournament reward rows each time the panel is enabled. OnEnable
 * first sets both the title and reward labels from one localized string. It then loads the reward
 * table from GameDataManager. In the callback it wires the list view's item-count and item-update
 * events to that table and calls Init. Each visible row receives its dictionary and row index,
 * which TournamentPersonalRewardCellManager turns into a rank range and reward amounts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TournamentPersonalReawrdManager : MonoBehaviour
{
    #region Serialize Objects
    // -------------------------------------------------
    // Serialize Objects
    // -------------------------------------------------
    [SerializeField] private CUIListView m_ListView;
    [SerializeField] private UILabel m_TitleLabel;
    [SerializeField] private UILabel m_RewardLabel;
    // -------------------------------------------------         
    #endregion


    #region Private Objects
    // -------------------------------------------------        
    // Private Objects
    // -------------------------------------------------        
    private List<Dictionary<string, int>> m_RewardList = new List<Dictionary<string, int>>();
    // -------------------------------------------------         
    #endregion


    #region Initialize
    // -------------------------------------------------        
    // Initialize
    // -------------------------------------------------        
    private void OnEnable()
    {
        // 리워드 타이틀 라벨
        ObscuredString str = CSingleton<StringManager>.Instance.GetString("str_growup_reward");
        // Element 1 is the text between the first and second ']'. A string with no ']' makes the
        // next line throw an index error.
        string[] rewardLabelTemp = str.ToString().Split(']');
        m_RewardLabel.text = rewardLabelTemp[1];

        // 타이틀 라벨
        m_TitleLabel.text = rewardLabelTemp[1];

        // The callback runs synchronously inside GetRewardData, so m_RewardList already holds the
        // new table when the list view is wired.
        GetRewardData(delegate ()
        {
            Action<int, GameObject> onUpdateItem = delegate (int idx, GameObject obj)
            {
                TournamentPersonalRewardCellManager reward = obj.GetComponent<TournamentPersonalRewardCellManager>();
                reward.SetData(m_RewardList[idx], idx);
            };

            m_ListView.OnUpdateItem += onUpdateItem;
            // The count is read from m_RewardList at call time, so it follows whatever list
            // GetRewardData last assigned.
            m_ListView.OnGetItemCount += delegate () { return m_RewardList.Count; };
            m_ListView.Init();
        });
    }
    private void GetRewardData(Action callback = null)
    {
        // Replaces the field with the returned list rather than filling the existing one.
        m_RewardList = GameDataManager.GetTournamentPersonalRewardList();
        if (callback != null)
        {
            callback();
        }
    }
    // -------------------------------------------------         
    #endregion
}
