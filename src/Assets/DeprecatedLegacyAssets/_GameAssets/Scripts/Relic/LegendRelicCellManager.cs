/*
 * Drives one cell in the legend relic list. `SetData` binds the cell to a position in a shared
 * relic list and stores a click callback. It then fills the icon, name, level, lock state, unlock
 * stage and diamond-level text from the `DataManager` level lists. Clicks report the relic's NO
 * through the callback, `ShowRingImage` highlights the cell when a given index matches its own,
 * and `Refresh` re-reads the level data after an upgrade.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class LegendRelicCellManager : MonoBehaviour {

    private List<LegendRelic> m_List;
    private Action<ObscuredInt> m_Action;
    /// <summary>
    /// Position of this cell in `m_List` and in the `DataManager` level lists; -1 until `SetData`
    /// runs.
    /// </summary>
    private ObscuredInt m_Index = -1;

    public UISprite m_IconSprite;
    public UILabel m_NameLabel;
    public UILabel m_LevelLabel;
    public GameObject m_LockObj;
    public UILabel m_StageLabel;
    public GameObject m_RingObj;
    public UILabel m_DiaLvLabel;

    public void SetData(ObscuredInt index, List<LegendRelic> list, Action<ObscuredInt> action) {
        m_Index = index;

        m_List = list;

        // A null action leaves any callback stored by an earlier call in place.
        if (action != null) {
            m_Action = action;
        }

        // Icon name is "LegendRelic" plus NO padded to two digits, so NO 3 gives "LegendRelic03".
        ObscuredString iconName = CSingleton<StringManager>.Instance.Concat("LegendRelic", string.Format("{0:D2}", list[index].NO));

        // Position 4 is the exception: it uses NO + 1, so NO 5 would give "LegendRelic06".
        if (index == 4) {
            iconName = CSingleton<StringManager>.Instance.Concat("LegendRelic", string.Format("{0:D2}", (int)list[index].NO + 1));
        }

        m_IconSprite.spriteName = iconName;
        m_LevelLabel.text = CSingleton<StringManager>.Instance.Concat("LV.", CSingleton<DataManager>.Instance.m_LegendLvList[index].ToString());
        m_NameLabel.text = list[index].NAME;
        m_LockObj.SetActive(CSingleton<DataManager>.Instance.m_LegendLvList[index] < 1 ? true : false);

        // A locked cell (level below 1) shows its unlock stage as index × 500 + 2000; position 2
        // gives 3000.
        if(CSingleton<DataManager>.Instance.m_LegendLvList[index] < 1) {
            m_StageLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_stage_label"), index * 500 + 2000);
        }

        m_DiaLvLabel.text = CSingleton<StringManager>.Instance.Concat("+", CSingleton<DataManager>.Instance.m_LegendDiaLvList[index].ToString());
    }

    public void OnClickRelic() {
        if (m_Action != null) {
            m_Action(m_List[m_Index].NO);
        }
    }

    /// <summary>
    /// `idx` is a 0-based list position, compared directly with this cell's `m_Index`.
    /// </summary>
    public void ShowRingImage(ObscuredInt idx) {
        m_RingObj.SetActive(m_Index == idx ? true : false);
    }

    /// <summary>
    /// Only the lock, level and diamond-level text are updated; the icon, name and stage label keep
    /// their `SetData` values.
    /// </summary>
    public void Refresh() {
        m_LockObj.SetActive(CSingleton<DataManager>.Instance.m_LegendLvList[m_Index] < 1 ? true : false);
        m_LevelLabel.text = CSingleton<StringManager>.Instance.Concat("LV.", CSingleton<DataManager>.Instance.m_LegendLvList[m_Index].ToString());
        m_DiaLvLabel.text = CSingleton<StringManager>.Instance.Concat("+", CSingleton<DataManager>.Instance.m_LegendDiaLvList[m_Index].ToString());
    }

}
