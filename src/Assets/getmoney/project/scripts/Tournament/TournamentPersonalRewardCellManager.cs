/*
 * Shows one personal tournament reward row. The row index picks the rank label, and the row's
 * dictionary supplies the dia and honor amounts. Both amounts are displayed doubled while
 * DataManager reports event 3 as current.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class TournamentPersonalRewardCellManager : MonoBehaviour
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
        // Indexes outside 0 to 12 match no case and leave the rank label empty.
        ObscuredString rank = string.Empty;

        switch (index)
        {
            case 0: rank = "1"; break;
            case 1: rank = "2"; break;
            case 2: rank = "3"; break;
            // From index 3 on, each row covers a range. Index 3 is ranks 4 to 10, and each later
            // index adds ten, so index 12 is ranks 91 to 100.
            case 3: rank = "4~10"; break;
            case 4: rank = "11~20"; break;
            case 5: rank = "21~30"; break;
            case 6: rank = "31~40"; break;
            case 7: rank = "41~50"; break;
            case 8: rank = "51~60"; break;
            case 9: rank = "61~70"; break;
            case 10: rank = "71~80"; break;
            case 11: rank = "81~90"; break;
            case 12: rank = "91~100"; break;
        }

        m_NoLabel.text = rank;

        // The dictionary must hold both 'dia' and 'honor'; indexing a missing key throws
        // KeyNotFoundException.
        m_DiaCntLabel.text = CSingleton<StringManager>.Instance.AddComma(dict["dia"]);
        m_HonorCntLabel.text = CSingleton<StringManager>.Instance.AddComma(dict["honor"]);

        ObscuredInt diaCnt = dict["dia"];
        ObscuredInt hornorCnt = dict["honor"];

        m_DiaCntLabel.text = diaCnt.ToString();
        m_HonorCntLabel.text = hornorCnt.ToString();

        // With event 3 active, the labels show twice the table amounts, e.g. 50 dia displays as
        // 100. The dictionary itself is not changed.
        if (CSingleton<DataManager>.Instance.GetCurrentEvent(3))
        {
            m_DiaCntLabel.text = (diaCnt * 2).ToString();
            m_HonorCntLabel.text = (hornorCnt * 2).ToString();
        }
    }
}
