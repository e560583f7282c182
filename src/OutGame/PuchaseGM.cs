/*
 * Runs a yes/no purchase confirmation and performs the chosen purchase when Btn_PurchaseOK is
 * pressed. Each public handler first records what to buy, either as a numeric PurchaseCode or, for
 * relics, as a callback passed to OnWindow, and then opens the popup. On OK a stored callback
 * takes precedence; otherwise PurchaseCode selects the Pet, Item, ResellRelic or Shop method to
 * call. The month pack handlers set a code but open Notice's Daily window instead of this popup.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PuchaseGM : MonoBehaviour
{
    [SerializeField] GameObject PurchaseBtn;
    [SerializeField] UILabel Label;
    [SerializeField] Relic relic;
    [SerializeField] Pet pet;
    [SerializeField] Shop shop;
    [SerializeField] ResellRelic resellrelic;
    [SerializeField] Item item;

    [SerializeField] UILabel m_Dia_Label;
    [SerializeField] UILabel[] m_Btn_Label;

    /// <summary>
    /// Set only through the OnWindow overloads, and cleared in Btn_PurchaseOK after it runs.
    /// </summary>
    System.Action m_Callback;
    /// <summary>
    /// Codes in use are 4 to 8 for pets, 50 to 61 for items, 100 for resell, 206 and 207 for month
    /// packs and 1000 for game speed. Other values, such as 0, 2 and 3, match no branch.
    /// </summary>
    ObscuredInt PurchaseCode = 0;

    void OnWindow(System.Action callback)
    {
        m_Callback = callback;
        Label.text = CSingleton<StringManager>.Instance.GetString("str_purchase");
        PurchaseBtn.SetActive(true);
        m_Dia_Label.gameObject.SetActive(false);
        m_Btn_Label[0].text = CSingleton<StringManager>.Instance.GetString("popup_btn_yes");
        m_Btn_Label[1].text = CSingleton<StringManager>.Instance.GetString("popup_btn_no");
    }

    /// <summary>
    /// Clears m_Callback so a callback left by an earlier relic popup cannot take precedence over
    /// PurchaseCode.
    /// </summary>
    void OnWindow()
    {
        m_Callback = null;
        Label.text = CSingleton<StringManager>.Instance.GetString("str_purchase");
        PurchaseBtn.SetActive(true);
        m_Dia_Label.gameObject.SetActive(false);
        m_Btn_Label[0].text = CSingleton<StringManager>.Instance.GetString("popup_btn_yes");
        m_Btn_Label[1].text = CSingleton<StringManager>.Instance.GetString("popup_btn_no");
    }

    /// <summary>
    /// A pending callback runs instead of the code lookup. For example, Item_3 sets 52 and opens
    /// the popup, and OK then calls item.Item4. PurchaseCode is not reset here and keeps its value
    /// until another handler sets it.
    /// </summary>
    public void Btn_PurchaseOK()
    {
        if (m_Callback != null)
        {
            m_Callback();
            m_Callback = null;
            return;
        }
        if (PurchaseCode == 4)
            pet.KpetUpgrade();
        else if (PurchaseCode == 5)
            pet.SpetUpgrade();
        else if (PurchaseCode == 6)
            pet.ApetUpgrade();
        else if (PurchaseCode == 7)
            pet.WpetUpgrade();
        else if (PurchaseCode == 8)
            pet.DpetUpgrade();
        else if (PurchaseCode == 50)
            item.Item1();
        else if (PurchaseCode == 51)
            item.Item2();
        else if (PurchaseCode == 52)
            item.Item4();
        else if (PurchaseCode == 53)
            item.Item5_PowerX2();
        else if (PurchaseCode == 54)
            item.Item3();
        else if (PurchaseCode == 55)
            item.Item13_IngreX2();
        else if (PurchaseCode == 56)
            item.Item10_Catal_1();
        else if (PurchaseCode == 57)
            item.Item11_Catal_2();
        else if (PurchaseCode == 58)
            item.Item12_Catal_3();
        else if (PurchaseCode == 59)
            item.Item12_Catal_4();
        else if (PurchaseCode == 60)
            item.Item_magicPowder();
        else if(PurchaseCode == 61)
            item.Item_AutoLvUp();
        else if (PurchaseCode == 100) // 레리주문서 재판매
            resellrelic.Btn_Resell();
        else if (PurchaseCode == 206)
            shop.Btn_MonthPack1();
        else if (PurchaseCode == 207)
            shop.Btn_MonthPack2();
        else if (PurchaseCode == 1000)
            item.BuyGameSpeedUp();
    }


    /// <summary>
    /// Item_1 to Item_12 map in order to codes 50 to 61. Btn_PurchaseOK lists the item method each
    /// code calls, and that method does not always share the handler's number.
    /// </summary>
    public void Item_1()
    {
        PurchaseCode = 50;
        OnWindow();
    }

    public void Item_2()
    {
        PurchaseCode = 51;
        OnWindow();
    }

    public void Item_3()
    {
        PurchaseCode = 52;
        OnWindow();
    }

    public void Item_4()
    {
        PurchaseCode = 53;
        OnWindow();
    }

    public void Item_5()
    {
        PurchaseCode = 54;
        OnWindow();
    }
    public void Item_6()
    {
        PurchaseCode = 55;
        OnWindow();
    }
    public void Item_7()
    {
        PurchaseCode = 56;
        OnWindow();
    }
    public void Item_8()
    {
        PurchaseCode = 57;
        OnWindow();
    }
    public void Item_9()
    {
        PurchaseCode = 58;
        OnWindow();
    }
    public void Item_10()
    {
        PurchaseCode = 59;
        OnWindow();
    }
    public void Item_11()
    {
        PurchaseCode = 60;
        OnWindow();
    }
    public void Item_12()
    {
        PurchaseCode = 61;
        OnWindow();
    }
    public void Resell()
    {
        PurchaseCode = 100;
        OnWindow();
    }
    public void Pet_1()
    {
        PurchaseCode = 4;
        OnWindow();
    }
    public void Pet_2()
    {
        PurchaseCode = 5;
        OnWindow();
    }
    public void Pet_3()
    {
        PurchaseCode = 6;
        OnWindow();
    }
    public void Pet_4()
    {
        PurchaseCode = 7;
        OnWindow();
    }
    public void Pet_5()
    {
        PurchaseCode = 8;
        OnWindow();
    }

    /// <summary>
    /// Relic handlers use the callback overload, so the relic method runs on OK. The codes 2 and 3
    /// set by Relic_2 and Relic_3 are not read, because the callback is taken first.
    /// </summary>
    public void Relic_1()
    {
        OnWindow(relic.Relic1);
    }
    public void Relic_2()
    {
        PurchaseCode = 2;
        OnWindow(relic.Relic4);
    }
    public void Relic_3()
    {
        PurchaseCode = 3;
        OnWindow(relic.Relic5);
    }

    /// <summary>
    /// Records 206 (shop.Btn_MonthPack1) and shows Notice's Daily window. m_Callback is not cleared
    /// here, and the purchase happens only when Btn_PurchaseOK is pressed later.
    /// </summary>
    public void MonthPack_honor()
    {
        PurchaseCode = 206;
        Notice.Instance.DailyOpen();
    }
    /// <summary>
    /// Code 207 leads to shop.Btn_MonthPack2 once Btn_PurchaseOK runs.
    /// </summary>
    public void MonthPack_Dia()
    {
        PurchaseCode = 207;
        Notice.Instance.DailyOpen();
    }

    public void GameSpeed()
    {
        PurchaseCode = 1000;
        OnWindow();
    }
}
