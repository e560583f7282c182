/*
 * Drives a popup where the player picks one of twenty relics, sees its current effect and upgrade
 * price, upgrades it, or sells it back. Each Btn_N handler records the choice in SeletNum and
 * RelicNum, highlights slot N-1 through RingOnOff, computes the key refund into Totalpirce, caches
 * the relic's info in m_Relicinfo and prepares the upgrade button through UpGradeBtnSetting.
 * Selling reads that cached state in Callback: it checks diamonds against a fee looked up in
 * ReturnValue by how many relics are owned, passes SetDia the relic's TotalDia minus that fee,
 * pays the keys, zeroes the level in sell and clears the selection. Upgrading goes through
 * RelicUpgarde, which either opens an evolution prompt or calls UpgradeRelic, and that hands the
 * matching Btn_N to the Relic singleton. A Btn_N must run before selling or upgrading, because
 * those paths read the fields it fills.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class ResellRelic : MonoBehaviour
{

    /// <summary>
    /// Slot objects, one per relic button: Btn_N works on Item[N-1], so Btn_1 uses Item[0] and
    /// Btn_20 uses Item[19]. Each slot must carry a ReSellItem component, since every handler and
    /// RingOnOff fetch it with GetComponent.
    /// </summary>
    [SerializeField]
    public GameObject[] Item;

    /// <summary>
    /// Shows the sale fee returned by TotalRelicCnt, or the fixed text "20" when that fee is 0.
    /// Init rewrites it on enable and on each selection.
    /// </summary>
    [SerializeField]
    UILabel Label_ResellDia;
    /// <summary>
    /// Upgrade price label: "MAX" at the level cap, the evolution price when CostEvolution is
    /// nonzero, otherwise the key cost formatted by abcprint.
    /// </summary>
    public UILabel Label_lvupkey;

    /// <summary>
    /// Covers the upgrade button when the player's Key is below the key cost. UpGradeBtnSetting
    /// hides it first, so the evolution path never shows it.
    /// </summary>
    [SerializeField]
    GameObject Lock_lvupkey;
    /// <summary>
    /// Shown while the selected relic is at or above its MaxLv, and hidden again as soon as a relic
    /// below the cap is selected.
    /// </summary>
    [SerializeField]
    GameObject Lock_MAx;

    /// <summary>
    /// Blocks the sell confirm button while TotalRelicCnt returns 0, which happens only when no
    /// relic has a nonzero level.
    /// </summary>
    [SerializeField]
    GameObject BtnOKLock;

    /// <summary>
    /// Three labels that are emptied every time the popup is enabled.
    /// </summary>
    [SerializeField]
    UILabel[] R_label;
    /// <summary>
    /// Panel cover shown while nothing is selected: on enable and after a sale. RingOnOff hides it
    /// once a Btn_N is pressed.
    /// </summary>
    [SerializeField]
    GameObject R_block;
    /// <summary>
    /// Sale confirmation panel. DeleteRelicOpen opens it only when a relic is selected.
    /// </summary>
    [SerializeField]
    GameObject DeleteRelic;

    /// <summary>
    /// Upgrade highlight objects. ULOff switches all of them off on disable and after a sale.
    /// </summary>
    [SerializeField]
    GameObject[] UpgradeLight;

    /// <summary>
    /// Shows the key refund (Totalpirce) formatted by abcprint when the sale popup opens.
    /// </summary>
    [SerializeField]
    UILabel Label_sellPrice;
    /// <summary>
    /// Shows m_Relicinfo.TotalDia when the sale popup opens, with "0" written out for zero.
    /// </summary>
    public UILabel Label_DiaPrice;

    /// <summary>
    /// Obtained from CpopupManager in Start and used by DeleteRelicOpen for the alert shown when
    /// nothing is selected.
    /// </summary>
    private CPopup cpopup;

    /// <summary>
    /// Shown when the selected relic's main effect value is exactly zero. In that case the effect
    /// label holds the comment string with no number.
    /// </summary>
    [SerializeField]
    GameObject Lock;
    //슬롯 num

    public GameObject[] Img_Diakey;
    /// <summary>
    /// Prompt that RelicUpgarde opens for an evolution instead of upgrading directly.
    /// </summary>
    public GameObject m_AskEvolution;
    /// <summary>
    /// Shows m_EvolutionPrice inside the evolution prompt.
    /// </summary>
    public UILabel m_AskPrice;

    /// <summary>
    /// Number of the last pressed Btn_N, 1 to 20, or 0 when nothing is selected. Callback, sell and
    /// UpgradeRelic all dispatch on it, and Item[SeletNum - 1] in Callback relies on it being at
    /// least 1, which the earlier zero check guarantees.
    /// </summary>
    public ObscuredInt SeletNum = 0;
    /// <summary>
    /// Value passed to Relic.Instance.Relic_ReSelect after a sale. Each button sets its own value,
    /// and it is not SeletNum: Btn_2 sets 5, Btn_4 sets 11, and Btn_18 to Btn_20 happen to match.
    /// </summary>
    ObscuredInt RelicNum = 0;

    /// <summary>
    /// Sale fee indexed by the count of owned relics that TotalRelicCnt builds. It has 21 entries
    /// for counts 0 through 20: 0 owned costs 0, 1 costs 80, 3 costs 135 and 20 costs 11695. Every
    /// entry after the first is positive, which is what lets Init treat a 0 result as "nothing
    /// owned".
    /// </summary>
    ObscuredInt[] ReturnValue = {0,80
        ,104
        ,135
        ,176
        ,228
        ,297
        ,386
        ,502
        ,653
        ,848
        ,1103
        ,1434
        ,1864
        ,2423
        ,3150
        ,4095
        ,5323
        ,6920
        ,8996
        ,11695
    };


    /// <summary>
    /// Scratch counter that TotalRelicCnt rebuilds from zero on each call; nothing else reads it.
    /// </summary>
    ObscuredInt tempRelicCnt = 0;
    //판매
    ObscuredDouble Totalpirce = 0;



    //릴릭 판매 시스템
    private ABCPrint abcprint = new ABCPrint();


    private Action m_EvolutionCallback;
    /// <summary>
    /// Set by UpGradeBtnSetting when CostEvolution returns nonzero. RelicUpgarde reads it to choose
    /// between the evolution prompt and a direct upgrade.
    /// </summary>
    private ObscuredBool m_EvolutionState = false;
    /// <summary>
    /// Evolution price stored by UpGradeBtnSetting and shown in m_AskPrice when the prompt opens.
    /// </summary>
    private ObscuredInt m_EvolutionPrice = 0;

    /// <summary>
    /// Info for the last selected relic. Its MaxLv decides the MAX state, and its TotalDia is both
    /// shown in the sale popup and added in Callback. Callback does not clear it after a sale.
    /// </summary>
    private RelicInfo m_Relicinfo;

    // Use this for initialization
    void OnEnable()
    {
        // Every opening starts with no selection. Callback then returns on SeletNum 0, and the
        // cover stays up until a Btn_N is pressed.
        SeletNum = 0;
        RelicNum = 0;
        R_block.SetActive(true);
        // Refreshes the fee label and the confirm-button lock from current relic levels, which may
        // have changed while the popup was closed.
        Init();

        // Assumes R_label has at least three entries.
        R_label[0].text = string.Empty;
        R_label[1].text = string.Empty;
        R_label[2].text = string.Empty;


        

    }

    private void Start()
    {
        // Runs once, after the first OnEnable. DeleteRelicOpen needs cpopup to be set, so it
        // relies on Start having run.
        cpopup = CpopupManager.Instance.Call();
        // Sizes the shared popup widget to 570 by 380 for this screen.
        cpopup.SetWidget(570, 380);
    }


    void OnDisable()
    {
        // Turns the upgrade lights off before the Relic singleton re-runs its OnEnable. Relic
        // levels changed here are then picked up by the main relic view when this popup closes.
        ULOff();
        Relic.Instance.OnEnable();

    }

    public void ULOff()
    {
        // Assumes every UpgradeLight entry is assigned; there is no null check.
        for (int i = 0; i < UpgradeLight.Length; i++)
        {
            UpgradeLight[i].SetActive(false);
        }
    }



    public void Init()
    {
        // TotalRelicCnt returns a fee, not a count. The fee is 0 only when the count is 0, because
        // ReturnValue[0] is the only zero entry. In that case the label shows "20" and the confirm
        // button is locked. Otherwise it shows the fee: with two relics owned, ReturnValue[2]
        // gives "104".
        if (TotalRelicCnt() == 0)
        {
            Label_ResellDia.text = "20";
            //판매불가
            BtnOKLock.SetActive(true);

        }
        else
        {
            //판매 가능

            //판매금액
            Label_ResellDia.text = TotalRelicCnt().ToString();
            // TotalRelicCnt runs again here; both calls read the same PlayerData, so they agree.
            BtnOKLock.SetActive(false);
        }
        //****판매 가능 여부
    }


    /// <summary>
    /// Hides the cover, refreshes Init, then sets the ring on slot _num and clears it on every
    /// other slot. An index that matches no slot, such as the 20 Callback passes, turns every ring
    /// off.
    /// </summary>
    void RingOnOff(ObscuredInt _num)
    {

        // Hiding the cover here is what makes the panel usable after a selection. Callback puts it
        // back up at the end of a sale.
        R_block.SetActive(false);
        Init();

        for (int i = 0; i < Item.Length; i++)
        {
            if (i == _num)
            {
                Item[i].GetComponent<ReSellItem>().CallReSellRing(true);
            }

            else
            {
                Item[i].GetComponent<ReSellItem>().CallReSellRing(false);
            }
        }

    }

    ObscuredInt CallReturnValue(ObscuredInt _num)
    {
        // Thin wrapper around the Relic singleton. Each Btn_N passes its RelicSequence field and
        // truncates the result to int before adding TotalCostRelic.
        return Relic.Instance.ReturnPurchaseValue(_num);
    }
    //1
    public void Btn_1()
    {
        // Slot 0 shows relic index 3 (PlayerData.Relic3), and a sale reports RelicNum 1. The other
        // nineteen handlers repeat these steps with their own slot, index and RelicNum, so any
        // change to one has to be mirrored in sell, UpgradeRelic and TotalRelicCnt.
        SeletNum = 1;
        RelicNum = 1;

        RingOnOff(0);

        // Key refund: ReturnPurchaseValue for RelicSequence_3, cast to int, plus TotalCostRelic(3)
        // as a double. For example, 50 and 1200 give a Totalpirce of 1250, which Callback later
        // passes to SetKey.
        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_3 /* 3 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(3);

        // The slot animation runs before its label is replaced with init2.
        Item[0].GetComponent<ReSellItem>().Fizz();

        ObscuredString label = string.Empty;
        // Get_Main is scaled by 100 and shown as a whole percent with "n0", so 0.25 becomes "25%".
        // Exactly zero means no effect, and only the comment string is shown, with Lock on.
        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(3) * 100f;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic3_comment");
            Lock.SetActive(true);
        }

        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic3_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }

        Item[0].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(3);
        // At or above MaxLv the upgrade price becomes "MAX" and UpGradeBtnSetting is skipped, so
        // the lock and icon states from the previous selection remain.
        if (CSingleton<PlayerData>.Instance.Relic3 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[0].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(3);
        }

    }
    //2
    public void Btn_2()
    {
        // Slot 1, relic index 11, RelicNum 5. Same steps as Btn_1, with a whole-percent effect.
        SeletNum = 2;
        RelicNum = 5;
        RingOnOff(1);


        // The refund combines RelicSequence_11's purchase value with TotalCostRelic(11), the same
        // index used for the effect and max-level checks below.
        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_11 /* 11 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(11);
        //치유의인장 
        Item[1].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(11) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic11_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic11_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }

        Item[1].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(11);
        if (CSingleton<PlayerData>.Instance.Relic11 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[1].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(11);
        }
    }
    //3

    public void Btn_3()
    {
        // Slot 2, relic index 7, RelicNum 2. Same steps as Btn_1, with a whole-percent effect.
        SeletNum = 3;
        RelicNum = 2;
        RingOnOff(2);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_7 /* 7 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(7);
        Item[2].GetComponent<ReSellItem>().Fizz();


        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(7) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic7_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic7_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }

        Item[2].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(7);
        if (CSingleton<PlayerData>.Instance.Relic7 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[2].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(7);
        }
    }


    //4
    public void Btn_4()
    {
        // Slot 3, relic index 17, RelicNum 11. Same steps as Btn_1, except the effect percent
        // keeps one decimal.
        SeletNum = 4;
        RelicNum = 11;

        RingOnOff(3);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_17 /* 17 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(17);
        Item[3].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(17) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic17_comment");
            Lock.SetActive(true);
        }
        else
        {
            // "n1" keeps one decimal, so a Get_Main of 0.125 shows as "12.5%".
            label = CSingleton<StringManager>.Instance.GetString("str_relic17_comment") + main.ToString("n1") + "%";
            Lock.SetActive(false);
        }
        Item[3].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(17);
        if (CSingleton<PlayerData>.Instance.Relic17 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[3].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(17);
        }
    }

    //5
    public void Btn_5()
    {
        // Slot 4, relic index 18, RelicNum 12. The effect is a percent with one decimal, as in
        // Btn_4.
        SeletNum = 5;
        RelicNum = 12;

        RingOnOff(4);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_18 /* 18 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(18);
        Item[4].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(18) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic18_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic18_comment") + main.ToString("n1") + "%";
            Lock.SetActive(false);
        }
        Item[4].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(18);
        if (CSingleton<PlayerData>.Instance.Relic18 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[4].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(18);
        }
    }
    //6
    public void Btn_6()
    {
        // Slot 5, relic index 19, RelicNum 13. The effect is a percent with one decimal, as in
        // Btn_4.
        SeletNum = 6;
        RelicNum = 13;



        RingOnOff(5);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_19 /* 19 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(19);
        Item[5].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(19) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic19_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic19_comment") + main.ToString("n1") + "%";
            Lock.SetActive(false);
        }
        Item[5].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(19);
        if (CSingleton<PlayerData>.Instance.Relic19 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[5].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(19);
        }
    }

    //7
    public void Btn_7()
    {
        // Slot 6, relic index 20, RelicNum 14. The effect is a percent with one decimal, as in
        // Btn_4.
        SeletNum = 7;
        RelicNum = 14;

        RingOnOff(6);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_20 /* 20 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(20);
        Item[6].GetComponent<ReSellItem>().Fizz();


        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(20) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic20_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic20_comment") + main.ToString("n1") + "%";
            Lock.SetActive(false);
        }
        Item[6].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(20);
        if (CSingleton<PlayerData>.Instance.Relic20 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[6].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(20);
        }
    }

    //8
    public void Btn_8()
    {
        // Slot 7, relic index 21, RelicNum 15. This is the only handler whose effect is shown as a
        // count rather than a percent.
        SeletNum = 8;
        RelicNum = 15;

        RingOnOff(7);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_21 /* 21 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(21);
        Item[7].GetComponent<ReSellItem>().Fizz();

        // Not scaled by 100. The raw value is rounded with "n0" and followed by the str_info_count
        // string, so 3 shows as the comment, then 3, then that suffix.
        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(21);

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic21_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic21_comment") + main.ToString("n0") + CSingleton<StringManager>.Instance.GetString("str_info_count");
            Lock.SetActive(false);
        }
        Item[7].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(21);
        if (CSingleton<PlayerData>.Instance.Relic21 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[7].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(21);
        }
    }

    //9
    public void Btn_9()
    {
        // Slot 8, relic index 16, RelicNum 10. Same steps as Btn_1, with a whole-percent effect.
        SeletNum = 9;
        RelicNum = 10;

        RingOnOff(8);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_16 /* 16 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(16);
        Item[8].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(16) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic16_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic16_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }
        Item[8].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(16);
        if (CSingleton<PlayerData>.Instance.Relic16 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[8].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(16);
        }
    }

    //10
    public void Btn_10()
    {
        // Slot 9, relic index 22, RelicNum 16. Same steps as Btn_1, with a whole-percent effect.
        SeletNum = 10;
        RelicNum = 16;

        RingOnOff(9);


        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_22 /* 22 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(22);
        Item[9].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(22) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic22_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic22_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }
        Item[9].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(22);
        if (CSingleton<PlayerData>.Instance.Relic22 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[9].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(22);
        }
    }

    //11
    public void Btn_11()
    {
        // Slot 10, relic index 23, RelicNum 17. Same steps as Btn_1, with a whole-percent effect.
        SeletNum = 11;
        RelicNum = 17;

        RingOnOff(10);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_23 /* 23 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(23);
        Item[10].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(23) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic23_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic23_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }
        Item[10].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(23);
        if (CSingleton<PlayerData>.Instance.Relic23 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[10].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(23);
        }
    }

    //12
    public void Btn_12()
    {
        // Slot 11, relic index 12, RelicNum 6. Same steps as Btn_1, with a whole-percent effect.
        SeletNum = 12;
        RelicNum = 6;

        RingOnOff(11);


        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_12 /* 12 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(12);
        Item[11].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(12) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic12_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic12_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }
        Item[11].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(12);
        if (CSingleton<PlayerData>.Instance.Relic12 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[11].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(12);
        }
    }

    //13
    public void Btn_13()
    {
        // Slot 12, relic index 9, RelicNum 3. This is the first of five handlers whose effect is
        // shown in seconds.
        SeletNum = 13;
        RelicNum = 3;

        RingOnOff(12);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_9 /* 9 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(9);
        Item[12].GetComponent<ReSellItem>().Fizz();

        // Not scaled. The raw value is rounded with "n0" and followed by str_second, so 4.6 shows
        // as 5 and then that suffix.
        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(9);
        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic9_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic9_comment") + main.ToString("n0") + CSingleton<StringManager>.Instance.GetString("str_second");
            Lock.SetActive(false);
        }
        Item[12].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(9);
        if (CSingleton<PlayerData>.Instance.Relic9 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[12].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(9);
        }
    }


    //14
    public void Btn_14()
    {
        // Slot 13, relic index 15, RelicNum 9. The effect is in seconds, as in Btn_13.
        SeletNum = 14;
        RelicNum = 9;

        RingOnOff(13);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_15 /* 15 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(15);
        Item[13].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(15);
        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic15_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic15_comment") + main.ToString("n0") + CSingleton<StringManager>.Instance.GetString("str_second");
            Lock.SetActive(false);
        }
        Item[13].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(15);
        if (CSingleton<PlayerData>.Instance.Relic15 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[13].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(15);
        }
    }

    //15
    public void Btn_15()
    {
        // Slot 14, relic index 10, RelicNum 4. The effect is in seconds, as in Btn_13.
        SeletNum = 15;
        RelicNum = 4;

        RingOnOff(14);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_10 /* 10 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(10);
        Item[14].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(10);
        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic10_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic10_comment") + main.ToString("n0") + CSingleton<StringManager>.Instance.GetString("str_second");
            Lock.SetActive(false);
        }
        Item[14].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(10);
        if (CSingleton<PlayerData>.Instance.Relic10 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[14].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(10);
        }
    }




    //16
    public void Btn_16()
    {
        // Slot 15, relic index 13, RelicNum 7. The effect is in seconds, as in Btn_13.
        SeletNum = 16;
        RelicNum = 7;

        RingOnOff(15);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_13 /* 13 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(13);
        Item[15].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(13);
        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic13_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic13_comment") + main.ToString("n0") + CSingleton<StringManager>.Instance.GetString("str_second");
            Lock.SetActive(false);
        }
        Item[15].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(13);
        if (CSingleton<PlayerData>.Instance.Relic13 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[15].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(13);
        }
    }
    //17
    public void Btn_17()
    {
        // Slot 16, relic index 14, RelicNum 8. The effect is in seconds, as in Btn_13.
        SeletNum = 17;
        RelicNum = 8;

        RingOnOff(16);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_14 /* 14 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(14);
        Item[16].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(14);
        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic14_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic14_comment") + main.ToString("n0") + CSingleton<StringManager>.Instance.GetString("str_second");
            Lock.SetActive(false);
        }
        Item[16].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(14);
        if (CSingleton<PlayerData>.Instance.Relic14 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[16].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(14);
        }
    }

    //18
    public void Btn_18()
    {
        // Slot 17, relic index 24, RelicNum 18. Same steps as Btn_1, with a whole-percent effect.
        SeletNum = 18;
        RelicNum = 18;

        RingOnOff(17);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_24 /* 24 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(24);
        Item[17].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(24) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic24_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic24_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }
        Item[17].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(24);
        if (CSingleton<PlayerData>.Instance.Relic24 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[17].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(24);
        }
    }

    //19
    public void Btn_19()
    {
        // Slot 18, relic index 25, RelicNum 19. Same steps as Btn_1, with a whole-percent effect.
        SeletNum = 19;
        RelicNum = 19;

        RingOnOff(18);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_25 /* 25 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(25);
        Item[18].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(25) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic25_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic25_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }
        Item[18].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(25);
        if (CSingleton<PlayerData>.Instance.Relic25 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[18].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(25);
        }
    }

    //20
    public void Btn_20()
    {
        // Slot 19, relic index 26, RelicNum 20. This is the last slot Callback can refresh through
        // Item[SeletNum - 1].
        SeletNum = 20;
        RelicNum = 20;

        RingOnOff(19);

        Totalpirce = (int)CallReturnValue(CSingleton<PlayerData>.Instance.RelicSequence_26 /* 26 */) + (double)CSingleton< RelicAbility>.Instance.TotalCostRelic(26);
        Item[19].GetComponent<ReSellItem>().Fizz();

        ObscuredFloat main = CSingleton<RelicAbility>.Instance.Get_Main(26) * 100f;

        ObscuredString label = string.Empty;
        if (main == 0)
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic26_comment");
            Lock.SetActive(true);
        }
        else
        {
            label = CSingleton<StringManager>.Instance.GetString("str_relic26_comment") + main.ToString("n0") + "%";
            Lock.SetActive(false);
        }
        Item[19].GetComponent<ReSellItem>().init2(label);

        m_Relicinfo = CSingleton<RelicAbility>.Instance.Get_RelicInfo(26);
        if (CSingleton<PlayerData>.Instance.Relic26 >= m_Relicinfo.MaxLv)
        {
            Label_lvupkey.text = "MAX";
            Item[19].GetComponent<ReSellItem>().MaxSet();
            Lock_MAx.SetActive(true);
        }
        else
        {
            Lock_MAx.SetActive(false);
            UpGradeBtnSetting(26);
        }
    }


    /// <summary>
    /// Prepares the upgrade button for a relic below its cap. A nonzero CostEvolution selects the
    /// evolution path and stores its price for RelicUpgarde. Zero selects the key path, which shows
    /// the CostRelic price and locks the button when Key falls short.
    /// </summary>
    private void UpGradeBtnSetting(ObscuredInt idx)
    {
        // Zero means no evolution is pending for this relic, which sends it to the key upgrade
        // path.
        ObscuredInt evolPrice = CSingleton<RelicAbility>.Instance.CostEvolution(idx);

        // The lock is cleared first, so the evolution branch always leaves it hidden and only the
        // key branch can turn it back on.
        Lock_lvupkey.SetActive(false);
        if (evolPrice != 0)
        {
            // Evolution
            m_EvolutionState = true;
            m_EvolutionPrice = evolPrice;
            Label_lvupkey.text = evolPrice.ToString();
            ImgSetting(true);
        }
        else
        {
            // Resetting the flag here matters: RelicUpgarde would otherwise keep offering an
            // evolution left over from a previously selected relic.
            m_EvolutionState = false;
            Label_lvupkey.text = (string)(abcprint.Calcul(CSingleton<RelicAbility>.Instance.CostRelic(idx)));

            // Both sides are compared as doubles. For example, Key 900 against a cost of 1000
            // shows the lock, while an equal amount does not.
            if ((double)CSingleton<PlayerData>.Instance.Key < (double)CSingleton<RelicAbility>.Instance.CostRelic(idx))
                Lock_lvupkey.SetActive(true);
            else
                Lock_lvupkey.SetActive(false);
            ImgSetting(false);
        }
    }
    /// <summary>
    /// Counts relics whose level is nonzero across the same twenty PlayerData fields the Btn_N
    /// handlers read, then returns the fee for that count rather than the count itself.
    /// </summary>
    public ObscuredInt TotalRelicCnt()
    {
        // Reset on each call so repeated calls from Init and Callback do not accumulate.
        tempRelicCnt = 0;


        if (CSingleton<PlayerData>.Instance.Relic3 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic11 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic7 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic17 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic18 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic19 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic20 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic21 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic16 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic22 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic23 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic12 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic9 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic15 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic10 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic13 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic14 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic24 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic25 != 0)
        {
            tempRelicCnt++;
        }
        if (CSingleton<PlayerData>.Instance.Relic26 != 0)
        {
            tempRelicCnt++;
        }


        // With twenty fields the count can reach 20 at most, the last valid index of the 21-entry
        // table. This guard keeps any larger count inside the table.
        if (tempRelicCnt > 20)
        {
            tempRelicCnt = 19;
        }

        // For example, five owned relics return ReturnValue[5], which is 228.
        return ReturnValue[tempRelicCnt];
    }


    public void Btn_Resell()
    {
        // Plays the click sound, then runs the sale through Callback with a true flag.
        SoundGM.Instance.CallSound_1();
        Callback(true);
    }

    private void Callback(ObscuredBool flag)
    {
        // A false flag does nothing, so any other caller can pass false to skip the sale.
        if (!flag) return;


        // The diamond check runs before the selection check, so a player short of the fee sees the
        // no-diamond menu even when nothing is selected.
        if ((int)CSingleton<PlayerData>.Instance.Dia < TotalRelicCnt())
        {
            Menu.Instance.Btn_Nodia_On();
            return;
        }
        else if (SeletNum == 0)
        {
            return;
        }
        else
        {

            // Net diamond amount: the negative fee plus the relic's TotalDia. For example, with
            // three relics owned the fee is 135, and a TotalDia of 500 gives SetDia(365). It is
            // computed before sell, so the count still includes the relic being sold.
            ObscuredInt REALRESET = -TotalRelicCnt();

            REALRESET += m_Relicinfo.TotalDia;

            CSingleton<PlayerData>.Instance.SetDia(REALRESET);


            // Pays the key refund computed when the relic was selected, so it reflects the level
            // at that moment.
            CSingleton<PlayerData>.Instance.SetKey(Totalpirce);
            // Zeroes the level of the selected relic. This must come after the fee and refund are
            // taken, and before the slot is refreshed.
            sell();


            ULOff();
            // Deactivating and reactivating the slot fires its components' OnDisable and OnEnable,
            // so the slot redraws with the relic at level 0.
            Item[SeletNum - 1].SetActive(false);
            Item[SeletNum - 1].SetActive(true);

            // Clears every ring and re-runs Init, so the fee label now reflects one relic fewer.
            RingOnOff(20);

            // Tells the Relic singleton which relic was sold, using RelicNum rather than SeletNum.
            Relic.Instance.Relic_ReSelect(RelicNum);

            // Clearing the selection makes a second press of the sell button return without doing
            // anything until another relic is chosen.
            SeletNum = 0;
            Relic.Instance.Relicinit();

            

            // The notice reuses Totalpirce and m_Relicinfo, which keep their values after the
            // sale. It then puts the cover back up, as on enable.
            Notice.Instance.OpenNotiece6(abcprint.Calcul(Totalpirce), m_Relicinfo.TotalDia);
            R_block.SetActive(true);

        }

    }


    /// <summary>
    /// Maps SeletNum to the same PlayerData field the matching Btn_N reads, and sets that relic's
    /// level to 0. Any SeletNum outside 1 to 20 changes nothing.
    /// </summary>
    void sell()
    {

        if (SeletNum == 1)
        {
            CSingleton<PlayerData>.Instance.Relic3 = 0;
        }
        else if (SeletNum == 2)
        {
            CSingleton<PlayerData>.Instance.Relic11 = 0;
        }
        else if (SeletNum == 3)
        {
            CSingleton<PlayerData>.Instance.Relic7 = 0;
        }
        else if (SeletNum == 4)
        {
            CSingleton<PlayerData>.Instance.Relic17 = 0;
        }
        else if (SeletNum == 5)
        {
            CSingleton<PlayerData>.Instance.Relic18 = 0;
        }
        else if (SeletNum == 6)
        {
            CSingleton<PlayerData>.Instance.Relic19 = 0;
        }
        else if (SeletNum == 7)
        {
            CSingleton<PlayerData>.Instance.Relic20 = 0;
        }
        else if (SeletNum == 8)
        {
            CSingleton<PlayerData>.Instance.Relic21 = 0;
        }
        else if (SeletNum == 9)
        {
            CSingleton<PlayerData>.Instance.Relic16 = 0;
        }
        else if (SeletNum == 10)
        {
            CSingleton<PlayerData>.Instance.Relic22 = 0;
        }
        else if (SeletNum == 11)
        {
            CSingleton<PlayerData>.Instance.Relic23 = 0;
        }
        else if (SeletNum == 12)
        {
            CSingleton<PlayerData>.Instance.Relic12 = 0;
        }
        else if (SeletNum == 13)
        {
            CSingleton<PlayerData>.Instance.Relic9 = 0;
        }
        else if (SeletNum == 14)
        {
            CSingleton<PlayerData>.Instance.Relic15 = 0;
        }
        else if (SeletNum == 15)
        {
            CSingleton<PlayerData>.Instance.Relic10 = 0;
        }
        else if (SeletNum == 16)
        {
            CSingleton<PlayerData>.Instance.Relic13 = 0;
        }
        else if (SeletNum == 17)
        {
            CSingleton<PlayerData>.Instance.Relic14 = 0;
        }
        else if (SeletNum == 18)
        {
            CSingleton<PlayerData>.Instance.Relic24 = 0;
        }
        else if (SeletNum == 19)
        {
            CSingleton<PlayerData>.Instance.Relic25 = 0;
        }
        else if (SeletNum == 20)
        {
            CSingleton<PlayerData>.Instance.Relic26 = 0;
        }
    }

    //판매 팝업
    public void DeleteRelicOpen()
    {
        // Both price labels are filled before checking the selection. With nothing selected they
        // show whatever Totalpirce and m_Relicinfo last held.
        SoundGM.Instance.CallSound_1();
        Label_sellPrice.text = (string)abcprint.Calcul(Totalpirce);
        // The "###,###" format turns zero into an empty string, so zero is written out as "0". For
        // example, 12500 formats as "12,500" with the current culture's group separator.
        if (m_Relicinfo.TotalDia == 0)
            Label_DiaPrice.text = "0";
        else
            Label_DiaPrice.text = m_Relicinfo.TotalDia.ToString("###,###");

        // With no selection, the shared popup shows an alert whose only button hides it. Otherwise
        // the sale confirmation panel opens.
        if (SeletNum == 0)
        {
            cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
            cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_resell_relic"), null, null, () => { cpopup.Hide(); });
        }
        else
            DeleteRelic.SetActive(true);
    }

    public void RelicUpgarde()
    {
        // An evolution needs confirmation: the prompt opens with the stored price. A normal
        // upgrade proceeds at once through UpgradeRelic.
        if (m_EvolutionState)
        {
            m_AskEvolution.SetActive(true);
            m_AskPrice.text = m_EvolutionPrice.ToString();
        }
        else
        {
            UpgradeRelic();
        }
    }

    public void UpgradeRelic()
    {
        // Dispatches on SeletNum to the Relic method for the same relic index the Btn_N handler
        // displays, passing that handler itself. When the Relic method calls back, it rebuilds the
        // panel for the same slot. With nothing selected, none of the branches runs.
        if (SeletNum == 1)
        {
            Relic.Instance.Relic3(Btn_1);
        }
        else if (SeletNum == 2)
        {
            Relic.Instance.Relic11(Btn_2);
        }
        else if (SeletNum == 3)
        {
            Relic.Instance.Relic7(Btn_3);
        }
        else if (SeletNum == 4)
        {
            Relic.Instance.Relic17(Btn_4);
        }
        else if (SeletNum == 5)
        {
            Relic.Instance.Relic18(Btn_5);
        }
        else if (SeletNum == 6)
        {
            Relic.Instance.Relic19(Btn_6);
        }
        else if (SeletNum == 7)
        {
            Relic.Instance.Relic20(Btn_7);
        }
        else if (SeletNum == 8)
        {
            Relic.Instance.Relic21(Btn_8);
        }
        else if (SeletNum == 9)
        {
            Relic.Instance.Relic16(Btn_9);
        }
        else if (SeletNum == 10)
        {
            Relic.Instance.Relic22(Btn_10);
        }
        else if (SeletNum == 11)
        {
            Relic.Instance.Relic23(Btn_11);
        }
        else if (SeletNum == 12)
        {
            Relic.Instance.Relic12(Btn_12);
        }
        else if (SeletNum == 13)
        {
            Relic.Instance.Relic9(Btn_13);
        }
        else if (SeletNum == 14)
        {
            Relic.Instance.Relic15(Btn_14);
        }
        else if (SeletNum == 15)
        {
            Relic.Instance.Relic10(Btn_15);
        }
        else if (SeletNum == 16)
        {
            Relic.Instance.Relic13(Btn_16);
        }
        else if (SeletNum == 17)
        {
            Relic.Instance.Relic14(Btn_17);
        }
        else if (SeletNum == 18)
        {
            Relic.Instance.Relic24(Btn_18);
        }
        else if (SeletNum == 19)
        {
            Relic.Instance.Relic25(Btn_19);
        }
        else if (SeletNum == 20)
        {
            Relic.Instance.Relic26(Btn_20);
        }
    }

    /// <summary>
    /// Swaps the two price icons. UpGradeBtnSetting passes true for an evolution price, which shows
    /// the first image, and false for a key cost, which shows the second.
    /// </summary>
    void ImgSetting(ObscuredBool dia)
    {
        if (dia)
        {
            Img_Diakey[0].SetActive(true);
            Img_Diakey[1].SetActive(false);
        }
        else
        {
            Img_Diakey[0].SetActive(false);
            Img_Diakey[1].SetActive(true);
        }
    }

}
