/*
 * Runs the legend relic upgrade panel. `Awake` binds each cell object to the relic list, with a
 * callback into `OnClickRelic`. `OnClickRelic` stores the selected 1-based relic number, rings the
 * matching cell and calls `SetInfo` with the 0-based index. `SetInfo` computes the key and diamond
 * prices, caches them, and enables or greys out the buttons. The key and diamond buttons spend
 * those cached prices, raise levels in `DataManager`, save comma-joined lists through
 * `ObscuredPrefs`, then refresh the cell and the panel. This means a relic must be selected, which
 * runs `SetInfo`, before any purchase.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class LegendRelicManager : MonoBehaviour {

    #region Private Veriable, [Private 변수]
    private List<LegendRelic> m_LegendRelicList = new List<LegendRelic>();
    /// <summary>
    /// Selected relic number, 1-based; -1 when nothing is selected. Every per-relic array and list
    /// here is read at `m_Index - 1`.
    /// </summary>
    private ObscuredInt m_Index = -1;
    /// <summary>
    /// Per-relic multiplier applied to the key price once per level above 1; indexed by `m_Index -
    /// 1`.
    /// </summary>
    private ObscuredFloat[] m_AddedKeyCnt = new ObscuredFloat[] { 1.14f, 1.14f, 1.15f, 1.16f, 1.17f };
    /// <summary>
    /// Base ability gain per key level for each relic; the key upgrade adds 0.5 for each diamond
    /// level on top of it.
    /// </summary>
    private ObscuredFloat[] m_AddedAbility = new ObscuredFloat[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
    /// <summary>
    /// Prices cached by `SetInfo` and charged later by `OnClickKeyBtn` and `OnClickDiaBtn`.
    /// </summary>
    private ObscuredDouble m_PriceKey = 0;
    private ObscuredInt m_PriceDia = 0;
    private LegendRelicCellManager[] m_ScriprtManager = new LegendRelicCellManager[6];
    #endregion
    #region Public Veriable, [Public 변수]
    public UIGrid m_Grid;
    public GameObject m_Cell;
    public UILabel m_NameLabel;
    public UILabel m_FunctionLabel;
    public UILabel m_LvIncreLabel;
    public UILabel m_KeyLabel;
    public UILabel m_DiaLabel;
    public BoxCollider m_KeyCollider;
    public BoxCollider m_DiaCollider;
    public UISprite m_KeyBGSprite;
    public UISprite m_DiaBGSprite;
    public GameObject m_KeyLock;
    public GameObject m_DiaLock;
    public GameObject m_DiaMax;
    public UILabel m_MyKeyCntLabel;
    public GameObject[] m_CellObj;
    #endregion

    #region Manager Function, [매니저 함수]
    void Awake() {
        m_LegendRelicList = GameDataManager.GetLegendRelicList();

        // The 0-based loop index becomes each cell's position, so `m_CellObj` order must match the
        // relic list order.
        for (ObscuredInt i = 0; i < m_CellObj.Length; i++) {
            m_ScriprtManager[i] = m_CellObj[i].GetComponent<LegendRelicCellManager>();
            m_ScriprtManager[i].SetData(i, m_LegendRelicList, delegate (ObscuredInt args) {
                OnClickRelic(args);
            } );
        }
    }

    void OnEnable() {
        // The panel only resets to a selection when `m_LegendRelicActive` is set. `OnDisable`
        // clears the flag, so a later enable without it set skips this block.
        if (CSingleton<DataManager>.Instance.m_LegendRelicActive) {
            if (m_Grid && m_ScriprtManager.Length > 0) {
                m_Grid.Reposition();
            }

            // Clears the detail labels when nothing is selected; `OnClickRelic(1)` then fills them
            // again for relic 1.
            if (m_Index == -1) {
                m_NameLabel.text = string.Empty;
                m_FunctionLabel.text = string.Empty;
                m_LvIncreLabel.text = string.Empty;
                m_KeyLabel.text = string.Empty;
                m_DiaLabel.text = string.Empty;
            }

            OnClickRelic(1);
        }

        m_MyKeyCntLabel.text = IdleGameManager.Instance.abcprint.Calcul(CSingleton<PlayerData>.Instance.Key);
    }

    void OnDisable() {
        if (CSingleton<DataManager>.Instance.m_LegendRelicActive) {
            CSingleton<DataManager>.Instance.m_LegendRelicActive = false;
        }

        // Drops the selection so the next opening starts fresh.
        m_Index = -1;
    }
    #endregion
    #region Actions, [의견 처리]
    /// <summary>
    /// Returns the key-price multiplier factor^(level − 1). For relic 3 (factor 1.15) at level 3,
    /// the loop runs twice: 1.15 × 1.15 = 1.3225. At level 0 or 1 the loop does not run and the
    /// result is 1.
    /// </summary>
    ObscuredFloat CalcKeyPrice() {
        ObscuredFloat price = 1;

        for(ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_LegendLvList[(m_Index - 1)] - 1; i++) {
            price *= m_AddedKeyCnt[m_Index - 1];
        }

        return price;
    }

    /// <summary>
    /// Returns dt × (dt − 1) × … × 1 for positive whole numbers; 4 gives 24.
    /// </summary>
    ObscuredFloat Recursion(ObscuredFloat dt) {
        if(dt == 1) {
            return 1;
        } else {
            return dt * Recursion(dt - 1);
        }
    }

    /// <summary>
    /// `index` is 0-based. Key pricing goes through `CalcKeyPrice`, which reads `m_Index`, so
    /// `m_Index` must already equal `index + 1`.
    /// </summary>
    private void SetInfo(LegendRelic relic, ObscuredInt index) {
        m_NameLabel.text = CSingleton<StringManager>.Instance.Concat(relic.NAME, "(LV.", CSingleton<DataManager>.Instance.m_LegendLvList[index].ToString(), ")");
        m_FunctionLabel.text = string.Format(relic.FUNC, CSingleton<DataManager>.Instance.m_LegendAbilityList[index]);
        // Shown diamond bonus is the base 0.5 plus 0.5 per diamond level; diamond level 2 gives
        // 1.5.
        m_LvIncreLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_relic_menu_legend_dia"), (m_AddedAbility[index] + CSingleton<DataManager>.Instance.m_LegendDiaLvList[index] * 0.5f), CSingleton<DataManager>.Instance.m_LegendDiaLvList[index]);

        ObscuredDouble keyPrice = m_LegendRelicList[index].PRICEKEY * CalcKeyPrice();

        m_KeyLabel.text = IdleGameManager.Instance.abcprint.Calcul(keyPrice);
        m_PriceKey = keyPrice;

        // When keys are short, the button collider is disabled and the grey background is shown.
        if ((double)CSingleton<PlayerData>.Instance.Key < keyPrice) {
            m_KeyCollider.enabled = false;
            m_KeyBGSprite.gameObject.SetActive(true);
        } else {
            m_KeyCollider.enabled = true;
            m_KeyBGSprite.gameObject.SetActive(false);
        }

        // Diamond price rises by 100 per diamond level; PRICEDIA 500 at diamond level 3 gives 800.
        ObscuredInt diaPrice = relic.PRICEDIA + CSingleton<DataManager>.Instance.m_LegendDiaLvList[index] * 100;

        m_DiaLabel.text = CSingleton<StringManager>.Instance.AddComma(diaPrice); ;
        m_PriceDia = diaPrice;

        if ((int)CSingleton<PlayerData>.Instance.Dia < diaPrice) {
            m_DiaCollider.enabled = false;
            m_DiaBGSprite.gameObject.SetActive(true);
        } else {
            m_DiaCollider.enabled = true;
            m_DiaBGSprite.gameObject.SetActive(false);
        }

        // Both buy buttons stay locked until the relic reaches level 1.
        m_KeyLock.SetActive(CSingleton<DataManager>.Instance.m_LegendLvList[index] <= 0 ? true : false);
        m_DiaLock.SetActive(CSingleton<DataManager>.Instance.m_LegendLvList[index] <= 0 ? true : false);

        // At diamond level 99 (the cap used in `OnClickDiaBtn`), the MAX marker replaces the
        // diamond lock.
        if (CSingleton<DataManager>.Instance.m_LegendDiaLvList[index] > 98) {
            m_DiaLock.SetActive(false);
            m_DiaMax.SetActive(true);
        } else {
            m_DiaMax.SetActive(false);
        }

        m_MyKeyCntLabel.text = IdleGameManager.Instance.abcprint.Calcul(CSingleton<PlayerData>.Instance.Key);
    }

    /// <summary>
    /// `idx` is treated as a 1-based relic number: the ring check and `SetInfo` receive `idx - 1`.
    /// </summary>
    private void OnClickRelic(ObscuredInt idx) {
        m_Index = idx;
        LegendRelic legendRelic = GameDataManager.GetLegendRelicByNo(idx);

        // Refreshes every cell so the ring moves and each cell's levels are current.
        for (ObscuredInt i = 0; i < m_LegendRelicList.Count; i++) {
            m_ScriprtManager[i].ShowRingImage(idx - 1);
            m_ScriprtManager[i].Refresh();
        }

        SetInfo(legendRelic, idx - 1);
    }

    public void OnClickKeyBtn() {
        // Buys only with a selection, enough keys for the cached price, and a level below 9999.
        if (m_Index > 0 && CSingleton<PlayerData>.Instance.Key >= m_PriceKey && CSingleton<DataManager>.Instance.m_LegendLvList[(m_Index - 1)] < 9999) {
            CSingleton<DataManager>.Instance.m_LegendLvList[(m_Index - 1)]++;
            // Ability grows by 0.5 × diamond level + base gain; at diamond level 2 the gain is 0.5
            // × 2 + 0.5 = 1.5.
            CSingleton<DataManager>.Instance.m_LegendAbilityList[(m_Index - 1)] += (CSingleton<DataManager>.Instance.m_LegendDiaLvList[(m_Index - 1)] * 0.5f + m_AddedAbility[m_Index - 1]);

            ObscuredString aa = string.Empty;
            ObscuredString bb = string.Empty;

            // Builds comma-joined strings of all levels and abilities, such as "3,1,0,0,0". No
            // comma is added after the last relic-list position.
            for (ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_LegendLvList.Count; i++) {
                aa = CSingleton<StringManager>.Instance.Concat(aa, CSingleton<DataManager>.Instance.m_LegendLvList[i].ToString());

                if (i < GameDataManager.GetLegendRelicList().Count - 1) {
                    aa = CSingleton<StringManager>.Instance.Concat(aa, ",");
                }

                bb = CSingleton<StringManager>.Instance.Concat(bb, CSingleton<DataManager>.Instance.m_LegendAbilityList[i].ToString());

                if (i < GameDataManager.GetLegendRelicList().Count - 1) {
                    bb = CSingleton<StringManager>.Instance.Concat(bb, ",");
                }
            }

            ObscuredPrefs.SetString("LegendRelic", aa);
            ObscuredPrefs.SetString("LegendRelicAbility", bb);
            // Keys are deducted by the cached price, after the new values are saved.
            CSingleton<PlayerData>.Instance.Key -= m_PriceKey;

            // Refreshes the cell, then `SetInfo` recomputes the price for the next level.
            m_ScriprtManager[m_Index - 1].Refresh();
            SetInfo(GameDataManager.GetLegendRelicByNo(m_Index), m_Index - 1);
        }
    }

    public void OnClickDiaBtn() {
        if(m_Index > 0) {
            // Only the popup is gated here; the diamonds are charged in the "yes" callback.
            if ((int)CSingleton<PlayerData>.Instance.Dia >= m_PriceDia) {
                IdleGameManager.Instance.cpopup.SetBtnLabel(CSingleton<StringManager>.Instance.GetString("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString("popup_btn_no"), string.Empty);
                IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_relic_upgrade"), delegate () {
                    IdleGameManager.Instance.cpopup.Hide();

                    // The cap is checked again inside the callback, so a confirm at diamond level
                    // 99 changes nothing.
                    if (CSingleton<DataManager>.Instance.m_LegendDiaLvList[m_Index - 1] < 99) {
                        CSingleton<DataManager>.Instance.m_LegendDiaLvList[m_Index - 1]++;
                        ObscuredString aa = string.Empty;

                        for (ObscuredInt i = 0; i < CSingleton<DataManager>.Instance.m_LegendDiaLvList.Count; i++) {
                            aa = CSingleton<StringManager>.Instance.Concat(aa, CSingleton<DataManager>.Instance.m_LegendDiaLvList[i].ToString());

                            if (i < GameDataManager.GetLegendRelicList().Count - 1) {
                                aa = CSingleton<StringManager>.Instance.Concat(aa, ",");
                            }
                        }

                        ObscuredPrefs.SetString("LegendRelicDiaLv", aa);

                        // Recomputes ability as 1 + (level − 1) × (diamond level + 1) × 0.5; level
                        // 5 at diamond level 1 gives 1 + 4 × 1 = 5.
                        if(CSingleton<DataManager>.Instance.m_LegendDiaLvList[m_Index - 1] > 0) {
                            CSingleton<DataManager>.Instance.m_LegendAbilityList[m_Index - 1] = 1 + (CSingleton<DataManager>.Instance.m_LegendLvList[m_Index - 1] - 1) * ((CSingleton<DataManager>.Instance.m_LegendDiaLvList[m_Index - 1] + 1) * 0.5f);
                        } else {
                            CSingleton<DataManager>.Instance.m_LegendAbilityList[m_Index - 1] = CSingleton<DataManager>.Instance.m_LegendAbilityList[m_Index - 1];
                        } 

                        aa = string.Empty;

                        for (ObscuredInt i = 0; i < GameDataManager.GetLegendRelicList().Count; i++) {
                            aa = CSingleton<StringManager>.Instance.Concat(aa, CSingleton<DataManager>.Instance.m_LegendAbilityList[i].ToString());

                            if (i < GameDataManager.GetLegendRelicList().Count - 1) {
                                aa = CSingleton<StringManager>.Instance.Concat(aa, ",");
                            }
                        }

                        ObscuredPrefs.SetString("LegendRelicAbility", aa);

                        // Diamonds are spent by passing the negated cached price to `SetDia`.
                        CSingleton<PlayerData>.Instance.SetDia(-m_PriceDia);
                        m_ScriprtManager[m_Index - 1].Refresh();
                        SetInfo(GameDataManager.GetLegendRelicByNo(m_Index), m_Index - 1);
                    }
                }, delegate () {
                    IdleGameManager.Instance.cpopup.Hide();
                }, null, delegate () {
                    IdleGameManager.Instance.cpopup.Hide();
                } );
            } else {
                // Closes any popup already open before showing the confirm-only shortage message.
                if (IdleGameManager.Instance.cpopup._isActive) {
                    IdleGameManager.Instance.cpopup.Hide();
                }

                IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
                IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_dungeon_trialtop_dia_shortage"), null,null, delegate () {
                    IdleGameManager.Instance.cpopup.Hide();
                }, delegate () {
                    IdleGameManager.Instance.cpopup.Hide();
                } );
            }
        }
    }
    #endregion

}
