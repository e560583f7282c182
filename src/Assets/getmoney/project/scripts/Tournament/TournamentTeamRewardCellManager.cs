/*
 * Shows one team reward row. The rank is the 1-based position, e.g. index 0 shows 1, and the dia
 * and honor amounts come from the row's dictionary, displayed doubled while event 3 is current.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TournamentTeamRewardCellManager : MonoBehaviour
{

    #region Serialize Objects
    // -------------------------------------------------
    // Serialize Objects
    // -------------------------------------------------
    [SerializeField] private UILabel m_NoLabel;
    [SerializeField] private UILabel m_DiaCntLabel;
    [SerializeField] private UILabel m_HonorCntLabel;
    // -------------------------------------------------
    #endregion

    public void SetData(Dictionary<string, int> dict, ObscuredInt index)
    {
        m_NoLabel.text = (index + 1).ToString();
        // The dictionary must contain 'dia' and 'honor'; a missing key throws.
        ObscuredInt diaCnt = dict["dia"];
        ObscuredInt hornorCnt = dict["honor"];

        m_DiaCntLabel.text = diaCnt.ToString();
        m_HonorCntLabel.text = hornorCnt.ToString();

        // Only the labels are doubled, e.g. 30 honor shows 60; the dictionary values stay as read.
        if (CSingleton<DataManager>.Instance.GetCurrentEvent(3))
        {
            m_DiaCntLabel.text = (diaCnt * 2).ToString();
            m_HonorCntLabel.text = (hornorCnt * 2).ToString();
        }
    }
}
