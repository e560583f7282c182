/*
 * Fills one shop cell from an AccessoryShopStruct: icon, set progress icons, name, ability text, a
 * price reduced by an ability bonus, and the buy or bought state. SetData stores the accessory and
 * row index that OnClickBuyBtn later passes to the callback, so it must run before any click.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class AccessoryShopCellManager : MonoBehaviour
{
    public UISprite m_IconImage;

    public GameObject m_SetObj;

    public UILabel m_NameLabel;

    public UILabel m_CommentLabel;

    public UILabel m_PriceLabel;

    public GameObject m_Buy;

    public GameObject m_Complete;

    public GameObject m_FadeBlock;

    public UISprite[] m_SmallIcon;

    private Action<Accessary, ObscuredInt> m_Action;

    private Accessary m_Accessary = default(Accessary);

    private ObscuredInt m_Index = 0;

    /// <summary>
    /// act replaces the stored callback only when non-null. idx must be a valid index into list.
    /// </summary>
    public void SetData(List<AccessoryShopStruct> list, ObscuredInt idx, Action<Accessary, ObscuredInt> act)
    {
        if (act != null)
        {
            m_Action = act;
        }
        AccessoryShopStruct accessoryShopStruct = list[idx];
        m_Index = idx;
        ObscuredInt setNo = accessoryShopStruct.SET_NO;
        ObscuredInt accNo = accessoryShopStruct.ACC_NO;
        m_IconImage.spriteName = CSingleton<StringManager>.Instance.Concat(setNo.ToString(), "_", accNo.ToString());
        m_IconImage.MakePixelPerfect();
        Accessary accessaryByAccNo = GameDataManager.GetAccessaryByAccNo(setNo, accNo);
        m_Accessary = accessaryByAccNo;
        List<int> accessorySet = GameDataManager.GetAccessorySet(setNo);
        // Shows one small icon per set part, using sprite setNo_(i+1). An icon is white when the
        // set list contains part number i+1 and black otherwise; for example, with parts 1 and 3
        // listed, only the first and third icons are white.
        for (ObscuredInt i = 0; i < m_SmallIcon.Length; i++)
        {
            m_SmallIcon[(int)i].spriteName = CSingleton<StringManager>.Instance.Concat(setNo.ToString(), "_", (i + 1).ToString());
            m_SmallIcon[(int)i].MakePixelPerfect();
            m_SmallIcon[(int)i].color = (accessorySet.Contains((int)i + 1) ? Color.white : Color.black);
        }
        m_SetObj.SetActive((accessorySet.Count >= 5) ? true : false);
        m_NameLabel.text = CSingleton<StringManager>.Instance.Concat(accessaryByAccNo.NAME, " ", accessaryByAccNo.PARTS);
        ObscuredString ability = accessaryByAccNo.ABILITY;
        string text = ability.ToString();
        ObscuredFloat values = accessaryByAccNo.VALUES;
        // The two branches differ only in turning "__" into line breaks before {0} receives the
        // value.
        if (text.Contains("__"))
        {
            m_CommentLabel.text = string.Format(text.Replace("__", "\n"), values);
        }
        else
        {
            m_CommentLabel.text = string.Format(text, values);
        }
        ObscuredString abilityType = string.Empty;
        // Accessory numbers 1 to 5 map to ability letters K, S, A, W and D for the discount
        // lookup.
        if (accNo == 1)
        {
            abilityType = "K";
        }
        else if (accNo == 2)
        {
            abilityType = "S";
        }
        else if (accNo == 3)
        {
            abilityType = "A";
        }
        else if (accNo == 4)
        {
            abilityType = "W";
        }
        else if (accNo == 5)
        {
            abilityType = "D";
        }
        // The discount is price × ability 42, truncated. For example, a price of 1000 with 0.15
        // becomes 850.
        accessaryByAccNo.PRICE -= (int)((float)(int)accessaryByAccNo.PRICE * (float)CSingleton<AccAbility>.Instance.Get_Ability(abilityType, 42));
        m_PriceLabel.text = CSingleton<StringManager>.Instance.AddComma(accessaryByAccNo.PRICE);
        ObscuredInt buy = accessoryShopStruct.BUY;
        // Any positive BUY marks the item as bought: the cell fades, the buy button hides and the
        // complete mark shows.
        if (buy > 0)
        {
            m_FadeBlock.SetActive(true);
            m_Buy.SetActive(false);
            m_Complete.SetActive(true);
        }
        else
        {
            m_FadeBlock.SetActive(false);
            m_Buy.SetActive(true);
            m_Complete.SetActive(false);
        }
    }

    public void OnClickBuyBtn()
    {
        if (m_Action != null)
        {
            m_Action(m_Accessary, m_Index);
        }
    }
}
