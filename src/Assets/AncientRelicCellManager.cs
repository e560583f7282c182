/*
 * Fills one row of the ancient relic list and handles its upgrade purchase. SetData reads the
 * relic's level from the shared DataManager level list, clamps it to a cap that depends on the row
 * index, and sets the labels, price and lock or max state. OnClickBuyBtn asks for confirmation,
 * takes diamonds from PlayerData when there are enough, and then runs the callback the list handed
 * in. That callback raises the level and calls SetData again, so this cell only displays and
 * charges.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AncientRelicCellManager : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until SetData runs, so the buy button needs SetData to have been called first.
    /// </summary>
    private ObscuredInt m_Index = -1;

    private List<AncientRelic> m_List;
    /// <summary>
    /// A null action keeps the callback from an earlier SetData call, so a recycled cell does not
    /// lose its buy handler.
    /// </summary>
    private Action m_Action;

    public UISprite m_IconSprite;
    public UILabel m_LevelLabel;
    public UILabel m_NameLabel;
    public UILabel m_CommentLabel;
    public UILabel m_StageLabel;
    public UILabel m_PriceLabel;
    public GameObject m_DiaObj;
    public GameObject m_LockObj;
    public GameObject m_MaxObj;
    public BoxCollider m_Collider;

    public void SetData(ObscuredInt index, List<AncientRelic> list, Action action)
    {
        this.m_Index = index;
        this.m_List = list;

        if (action != null)
            this.m_Action = action;

        // Level cap by row: index 0–1 caps at 20, index 2–4 at 30, and index 5 and up at 50.
        ObscuredInt maxLv = 0;
        if (index < 2)
        {
            maxLv = 20;
        }
        else if (index < 5)
        {
            maxLv = 30;
        }
        else
        {
            maxLv = 50;
        }

        // The sprite name is the row number padded to two digits, e.g. index 0 gives
        // "AncientRelic01".
        m_IconSprite.spriteName = StringManager.Instance.Concat("AncientRelic", string.Format("{0:D2}", index + 1));

        // Writes the clamped level back into the shared list, so a stored level over the cap or
        // below 0 is corrected for every later reader.
        if (DataManager.Instance.m_AncientLvList[index] > maxLv)
            DataManager.Instance.m_AncientLvList[index] = maxLv;

        if (DataManager.Instance.m_AncientLvList[index] <= 0)
        {
            DataManager.Instance.m_AncientLvList[index] = 0;
        }

        m_LevelLabel.text = StringManager.Instance.Concat("LV.", DataManager.Instance.m_AncientLvList[index].ToString());
        m_NameLabel.text = list[index].NAME;

        // At level 0 the comment previews the level‑1 effect, (0 + 1) * INCREASE; from level 1 on
        // it shows the current effect.
        if (DataManager.Instance.m_AncientLvList[index] < 1)
        {
            m_CommentLabel.text = string.Format(list[index].FUNC, (DataManager.Instance.m_AncientLvList[index] + 1) * list[index].INCREASE);
        }
        else
        {
            m_CommentLabel.text = string.Format(list[index].FUNC, DataManager.Instance.m_AncientLvList[index] * list[index].INCREASE);
        }

        // The unlock stage rises 200 per row, e.g. index 3 needs stage 1600; the text is cleared
        // once the relic has any level.
        m_StageLabel.text = string.Format(StringManager.Instance.GetString("str_ancient_unlock"), 1000 + index * 200);
        if (DataManager.Instance.m_AncientLvList[index] > 0)
            m_StageLabel.text = string.Empty;

        // The price rises 100 per level above 1, e.g. at level 3 it is PRICE + 200; OnClickBuyBtn
        // recomputes it with the same formula.
        m_PriceLabel.text = StringManager.Instance.AddComma(list[index].PRICE + (DataManager.Instance.m_AncientLvList[m_Index] - 1) * 100);

        // The row can be bought only once the best stage reaches the same threshold shown in the
        // stage label.
        ObscuredBool show = (PlayerData.Instance.BestStage >= 1000 + index * 200) ? true : false;

        m_DiaObj.SetActive((show) ? true : false);
        m_LockObj.SetActive((show) ? false : true);
        m_MaxObj.SetActive(false);
        m_Collider.enabled = show;

        // Reaching the cap overrides the unlock state: it hides both the diamond and lock views
        // and disables clicks.
        if (DataManager.Instance.m_AncientLvList[index] >= maxLv)
        {
            m_DiaObj.SetActive(false);
            m_LockObj.SetActive(false);
            m_MaxObj.SetActive(true);
            m_Collider.enabled = false;
        }
    }

    public void OnClickBuyBtn()
    {
        // The button labels are set before Init, in the same order as the yes and no delegates
        // passed to Init.
        IdleGameManager.Instance.cpopup.SetBtnLabel(StringManager.Instance.GetString("popup_btn_yes"), StringManager.Instance.GetString("popup_btn_no"));

        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT,
                                                StringManager.Instance.GetString("popup_title_alert"),
                                                StringManager.Instance.GetString("str_relic_upgrade"),
                                                delegate
        {
            IdleGameManager.Instance.cpopup.Hide();
            ObscuredInt dia = PlayerData.Instance.Dia;
            // The price is recomputed from the level at the moment of confirming, not from the
            // level shown when the row was drawn.
            ObscuredInt price = m_List[m_Index].PRICE + (DataManager.Instance.m_AncientLvList[m_Index] - 1) * 100;
            if (dia >= price)
            {
                PlayerData.Instance.SetDia(-price);

                if (m_Action != null)
                {
                    // Runs only after the diamonds have been deducted; the callback from
                    // AncientRelicManager does the level increase and the save.
                    m_Action();
                }
            }
            else
            {
                // Without enough diamonds, nothing is charged and the popup is reused as a
                // single‑button notice.
                IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, StringManager.Instance.GetString("Popup_CONFIRM"));
                IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM,
                                                        StringManager.Instance.GetString("popup_title_alert"),
                                                        StringManager.Instance.GetString("str_dungeon_trialtop_dia_shortage"),
                                                        null, null,
                                                        delegate
                {
                    IdleGameManager.Instance.cpopup.Hide();
                }, delegate
                {
                    IdleGameManager.Instance.cpopup.Hide();
                });
            }
        }, delegate
        {
            IdleGameManager.Instance.cpopup.Hide();
        }, null, delegate
        {
            IdleGameManager.Instance.cpopup.Hide();
        });
    }
}
