/*
 * Fills one row of the pet skin shop. SetData picks the atlas and sprite for the row, shows the
 * price view for unowned skins, and for owned ones shows whether the skin is in use. The detail
 * button opens PetShopDetailManager for the row's "no"; the buy button runs the callback from
 * PetShopManager unless that skin is already equipped.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class PetShopCellManager : MonoBehaviour
{
    private ObscuredInt m_Index = -1;
    private Action m_Action;
    private List<Dictionary<string, string>> m_List;

    public UISprite m_IconSprite;
    public UILabel m_NameLabel;
    public GameObject m_DiaView;
    public GameObject m_TextView;
    public UILabel m_TextState;
    public GameObject m_GoldPlusObj;

    public void SetData(int index, List<Dictionary<string, string>> list, Action buyAction)
    {
        this.m_Index = index;
        this.m_List = list;

        // A null action keeps the earlier callback for this recycled cell.
        if (buyAction != null)
            this.m_Action = buyAction;

        UIAtlas atlas = null;

        // Row 0 uses the Char1 atlas with a "5" suffix and no gold‑plus badge; every other row
        // uses the PetSkin atlas with the "_K_1" suffix.
        if (index == 0)
        {
            m_GoldPlusObj.SetActive(false);
            atlas = Resources.Load("Atlas/Char1", typeof(UIAtlas)) as UIAtlas;
            m_IconSprite.atlas = atlas;
            m_IconSprite.spriteName = StringManager.Instance.Concat(list[index]["path"], "5");
        }
        else
        {
            m_GoldPlusObj.SetActive(true);
            atlas = Resources.Load("Atlas/PetSkin", typeof(UIAtlas)) as UIAtlas;
            m_IconSprite.atlas = atlas;
            m_IconSprite.spriteName = StringManager.Instance.Concat(list[index]["path"], "_K_1");
        }
        m_IconSprite.MakePixelPerfect();

        m_NameLabel.text = list[index]["name"];

        // A value above 0 in the shop list means the skin is owned, so the price view gives way to
        // a state text.
        if (DataManager.Instance.m_PetShopList[index] > 0)
        {
            m_DiaView.SetActive(false);
            m_TextView.SetActive(true);
            // Compares the equipped pet id with the row's "no" field parsed as an integer, not
            // with the row index.
            if (PlayerData.Instance.EquipedPet == StringManager.Instance.StringToInteger(list[index]["no"]))
            {
                m_TextState.text = StringManager.Instance.GetString("str_already_use");
            }
            else
            {
                m_TextState.text = StringManager.Instance.GetString("str_pet_shop_change_skin");
            }
        }
        else
        {
            m_DiaView.SetActive(true);
            m_TextView.SetActive(false);
        }
    }

    public void OnClickDetailBtn()
    {
        PetShopDetailManager.Instance.SetCostume(StringManager.Instance.StringToInteger(this.m_List[this.m_Index]["no"]));
    }

    public void OnClickBuyBtn()
    {
        // Clicking the skin that is already equipped does nothing, so the callback is never asked
        // to re‑equip or re‑buy it.
        if (PlayerData.Instance.EquipedPet == StringManager.Instance.StringToInteger(this.m_List[this.m_Index]["no"]))
            return;

        if (this.m_Action != null)
        {
            this.m_Action();
        }
    }
}
