/*
 * Drives the relic screen: buying relics with keys at a price that climbs with how many are
 * already owned, upgrading owned relics with keys or dia, and raising relics 1, 4 and 5 with dia
 * up to fixed caps. Levels are read through RelicAbility.Get_RelicInfo and written back into
 * PlayerData's per-relic fields. PlayerData.LoadRelicArry, with its comma-joined copy RelicArry,
 * flags which RelicNum slots are owned. Each successful purchase or upgrade re-runs OnEnable, so
 * the owned count and every price label are current before the caller's callback runs.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 유물 화면 : 유물 구매/강화(열쇠, 진화는 다이아), 더쉬운방법/승리의 외침/전설의 야성(다이아).
/// </summary>
public class Relic : MonoBehaviour
{
    /// <summary>
    /// Set by Awake; null until a Relic has awoken.
    /// </summary>
    private static Relic instance = null;
    public static Relic Instance
    {
        get { return instance; }
    }

    public GameObject ReSellRelic;              // 재판매 창

    [SerializeField] UILabel m_CostLabel;       // 다음 유물 구매 가격 (열쇠)
    [SerializeField] GameObject m_CostLock;     // 열쇠 부족 또는 전부 보유
    [SerializeField] UILabel[] m_LvLabel;       // 더쉬운방법, 승리의 외침, 전설의 야성 레벨
    [SerializeField] UILabel[] m_PriceLabel;    // 그 다이아 가격

    // n 번째로 사는 유물의 열쇠 가격
    ObscuredInt[] PurchaseValue = { 0, 50, 65, 85, 110, 143, 186, 241, 314, 408, 530, 689, 896, 1165, 1514, 1969, 2559, 3327, 4325, 5623, 7310 };

    /// <summary>
    /// Cached owned count; RelicCount refreshes it before each use.
    /// </summary>
    ObscuredInt tempRelicCnt = 0;
    private ABCPrint abcprint = new ABCPrint();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Relicinit and a successful Upgrade call this directly, so the labels refresh even while the
    /// screen is already enabled.
    /// </summary>
    public void OnEnable()
    {
        RelicCount();
        initCost();
    }

    /// <summary>
    /// 유물 배열 초기화 (슬롯별 "1" 보유 / "0" 미보유) 후 화면 갱신
    /// </summary>
    public void Relicinit()
    {
        PlayerData p = CSingleton<PlayerData>.Instance;
        ObscuredInt[] nums = CSingleton<RelicAbility>.Instance.RelicNum;

        // Rebuilds the flags on first use or when the relic list changed length, e.g. relics at
        // level 2 get "1" in their slot and unowned ones get "0".
        if (!p.RelicSetFlag || p.LoadRelicArry.Length != nums.Length)
        {
            p.LoadRelicArry = new string[nums.Length];
            for (int i = 0; i < nums.Length; i++)
                p.LoadRelicArry[i] = GetLv(nums[i]) > 0 ? "1" : "0";

            p.RelicArry = string.Join(",", p.LoadRelicArry);
            p.RelicSetFlag = true;
        }
        OnEnable();
    }

    /// <summary>
    /// 판매한 유물 슬롯(1부터)을 다시 살 수 있게 한다
    /// </summary>
    public void Relic_ReSelect(ObscuredInt idx)
    {
        PlayerData p = CSingleton<PlayerData>.Instance;
        // idx is 1-based; 0 or any index past the array's end is ignored.
        if (idx < 1 || idx > p.LoadRelicArry.Length) return;

        p.LoadRelicArry[idx - 1] = "0";
        p.RelicArry = string.Join(",", p.LoadRelicArry);
    }

    public ObscuredInt ReturnPurchaseValue(ObscuredInt sequence)
    {
        // Index 0 and any index past 20 give 0, which callers read as "no further purchase".
        if (sequence < 0 || sequence >= PurchaseValue.Length) return 0;
        return PurchaseValue[sequence];
    }

    public void RelicCount()
    {
        tempRelicCnt = 0;
        foreach (ObscuredInt num in CSingleton<RelicAbility>.Instance.RelicNum)
        {
            // Counts relics whose combined level is nonzero; this count plus one is the sequence
            // that prices the next purchase.
            if (GetLv(num) != 0) tempRelicCnt++;
        }
    }

    public int ReturntempRelicCnt()
    {
        RelicCount();
        return tempRelicCnt;
    }

    /// <summary>
    /// 가격 표시
    /// </summary>
    public void initCost()
    {
        RelicCount();
        // With 2 relics owned the price is PurchaseValue[3] = 85; with 20 owned, index 21 is out
        // of range, so the price is 0 and the label shows MAX.
        ObscuredInt price = ReturnPurchaseValue(tempRelicCnt + 1);
        m_CostLabel.text = price == 0 ? "MAX" : abcprint.Calcul(price);
        // The lock covers both the MAX case and having too few keys; Key is compared as a double.
        m_CostLock.SetActive(price == 0 || (double)CSingleton<PlayerData>.Instance.Key < price);

        PlayerData p = CSingleton<PlayerData>.Instance;
        // The dia relics' levels are read straight from PlayerData, with the same caps of 50, 20
        // and 20 that Relic1, Relic4 and Relic5 pass to BuyDia.
        ObscuredInt[] lv = { p.Relic1, p.Relic4, p.Relic5 };
        ObscuredInt[] max = { 50, 20, 20 };
        // Bounded by both label arrays, so if fewer than three labels are serialized, the rest are
        // skipped.
        for (int i = 0; i < lv.Length && i < m_LvLabel.Length && i < m_PriceLabel.Length; i++)
        {
            m_LvLabel[i].text = lv[i] >= max[i] ? "MAX" : CSingleton<StringManager>.Instance.Concat("Lv.", lv[i].ToString());
            // The price is still drawn at MAX, where BuyDia refuses the purchase.
            m_PriceLabel[i].text = DiaPrice(i, lv[i]).ToString();
        }
    }

    // 더쉬운방법 50, 승리의 외침 / 전설의 야성 20 레벨까지 다이아로 올린다
    ObscuredInt DiaPrice(int kind, ObscuredInt lv)
    {
        // E.g. at level 3, kind 0 costs 50 × 4 = 200 dia, and kinds 1 and 2 cost 100 × 4 = 400.
        return kind == 0 ? 50 * (lv + 1) : 100 * (lv + 1);
    }

    ObscuredBool BuyDia(int kind, ObscuredInt lv, ObscuredInt maxLv)
    {
        // Returns false without charging when capped, or when dia is short after opening the
        // no-dia popup; callers raise the level only on true.
        if (lv >= maxLv) return false;

        ObscuredInt price = DiaPrice(kind, lv);
        if (CSingleton<PlayerData>.Instance.Dia < price)
        {
            Menu.Instance.Btn_Nodia_On();
            return false;
        }
        CSingleton<PlayerData>.Instance.SetDia(-price);
        SoundGM.Instance.CallSound_1();
        return true;
    }

    public void Relic1()
    {
        // The level rises only after a successful charge; initCost runs either way to redraw the
        // labels.
        if (BuyDia(0, CSingleton<PlayerData>.Instance.Relic1, 50)) CSingleton<PlayerData>.Instance.Relic1++;
        initCost();
    }

    public void Relic4()
    {
        if (BuyDia(1, CSingleton<PlayerData>.Instance.Relic4, 20)) CSingleton<PlayerData>.Instance.Relic4++;
        initCost();
    }

    public void Relic5()
    {
        if (BuyDia(2, CSingleton<PlayerData>.Instance.Relic5, 20)) CSingleton<PlayerData>.Instance.Relic5++;
        initCost();
    }

    /// <summary>
    /// Each forwards a fixed relic number to Upgrade; the numbers 3, 7 and 9–26 are exactly the
    /// cases SetLv and SetSequence store.
    /// </summary>
    public void Relic3(Action callback) { Upgrade(3, callback); }
    public void Relic7(Action callback) { Upgrade(7, callback); }
    public void Relic9(Action callback) { Upgrade(9, callback); }
    public void Relic10(Action callback) { Upgrade(10, callback); }
    public void Relic11(Action callback) { Upgrade(11, callback); }
    public void Relic12(Action callback) { Upgrade(12, callback); }
    public void Relic13(Action callback) { Upgrade(13, callback); }
    public void Relic14(Action callback) { Upgrade(14, callback); }
    public void Relic15(Action callback) { Upgrade(15, callback); }
    public void Relic16(Action callback) { Upgrade(16, callback); }
    public void Relic17(Action callback) { Upgrade(17, callback); }
    public void Relic18(Action callback) { Upgrade(18, callback); }
    public void Relic19(Action callback) { Upgrade(19, callback); }
    public void Relic20(Action callback) { Upgrade(20, callback); }
    public void Relic21(Action callback) { Upgrade(21, callback); }
    public void Relic22(Action callback) { Upgrade(22, callback); }
    public void Relic23(Action callback) { Upgrade(23, callback); }
    public void Relic24(Action callback) { Upgrade(24, callback); }
    public void Relic25(Action callback) { Upgrade(25, callback); }
    public void Relic26(Action callback) { Upgrade(26, callback); }

    /// <summary>
    /// 레벨 0 이면 열쇠로 구매 (n 번째 구매 가격), 아니면 강화 : 진화 단계는 다이아, 그 외는 열쇠.
    /// </summary>
    void Upgrade(ObscuredInt num, Action callback)
    {
        PlayerData p = CSingleton<PlayerData>.Instance;
        RelicAbility ability = CSingleton<RelicAbility>.Instance;
        ObscuredInt lv = GetLv(num);

        if (lv == 0)
        {
            // E.g. with 4 relics owned, this is sequence 5 at PurchaseValue[5] = 143 keys; a price
            // of 0 means 20 or more relics are owned.
            ObscuredInt sequence = ReturntempRelicCnt() + 1;
            ObscuredInt price = ReturnPurchaseValue(sequence);
            if (price == 0 || (double)p.Key < price) return;

            p.Key -= price;
            SetSequence(num, sequence);

            // Marks every slot holding this relic number as owned and resaves the joined string; a
            // number absent from RelicNum marks nothing.
            for (int i = 0; i < ability.RelicNum.Length && i < p.LoadRelicArry.Length; i++)
            {
                if (ability.RelicNum[i] == num) p.LoadRelicArry[i] = "1";
            }
            p.RelicArry = string.Join(",", p.LoadRelicArry);
        }
        else
        {
            // Every early return from here on leaves keys, dia and level untouched and skips the
            // callback.
            if (lv >= ability.Get_RelicInfo(num).MaxLv) return;

            ObscuredInt evolution = ability.CostEvolution(num);
            // A nonzero evolution cost makes this level-up payable only in dia; otherwise the key
            // cost from CostRelic applies.
            if (evolution != 0)
            {
                if (p.Dia < evolution)
                {
                    Menu.Instance.Btn_Nodia_On();
                    return;
                }
                p.SetDia(-evolution);
            }
            else
            {
                ObscuredDouble cost = ability.CostRelic(num);
                if (p.Key < cost) return;
                p.Key -= cost;
            }
        }

        // A purchase stores level 1; an upgrade stores GetLv's sum plus one.
        SetLv(num, lv + 1);
        SoundGM.Instance.CallSound_1();
        OnEnable();

        if (callback != null)
            callback();
    }

    ObscuredInt GetLv(ObscuredInt num)
    {
        RelicInfo info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(num);
        // Level is PrintLv plus Number; 0 means the relic is not yet bought.
        return info.PrintLv + info.Number;
    }

    void SetLv(ObscuredInt num, ObscuredInt lv)
    {
        PlayerData p = CSingleton<PlayerData>.Instance;
        // Numbers other than 3, 7 and 9–26, including the dia relics 1, 4 and 5, match no case, so
        // nothing is stored.
        switch ((int)num)
        {
            case 3: p.Relic3 = lv; break;
            case 7: p.Relic7 = lv; break;
            case 9: p.Relic9 = lv; break;
            case 10: p.Relic10 = lv; break;
            case 11: p.Relic11 = lv; break;
            case 12: p.Relic12 = lv; break;
            case 13: p.Relic13 = lv; break;
            case 14: p.Relic14 = lv; break;
            case 15: p.Relic15 = lv; break;
            case 16: p.Relic16 = lv; break;
            case 17: p.Relic17 = lv; break;
            case 18: p.Relic18 = lv; break;
            case 19: p.Relic19 = lv; break;
            case 20: p.Relic20 = lv; break;
            case 21: p.Relic21 = lv; break;
            case 22: p.Relic22 = lv; break;
            case 23: p.Relic23 = lv; break;
            case 24: p.Relic24 = lv; break;
            case 25: p.Relic25 = lv; break;
            case 26: p.Relic26 = lv; break;
        }
    }

    // 구매 순서 (재판매 때 돌려줄 열쇠)
    void SetSequence(ObscuredInt num, ObscuredInt sequence)
    {
        PlayerData p = CSingleton<PlayerData>.Instance;
        // The stored sequence is the 1-based purchase order, e.g. 5 for the fifth relic bought.
        switch ((int)num)
        {
            case 3: p.RelicSequence_3 = sequence; break;
            case 7: p.RelicSequence_7 = sequence; break;
            case 9: p.RelicSequence_9 = sequence; break;
            case 10: p.RelicSequence_10 = sequence; break;
            case 11: p.RelicSequence_11 = sequence; break;
            case 12: p.RelicSequence_12 = sequence; break;
            case 13: p.RelicSequence_13 = sequence; break;
            case 14: p.RelicSequence_14 = sequence; break;
            case 15: p.RelicSequence_15 = sequence; break;
            case 16: p.RelicSequence_16 = sequence; break;
            case 17: p.RelicSequence_17 = sequence; break;
            case 18: p.RelicSequence_18 = sequence; break;
            case 19: p.RelicSequence_19 = sequence; break;
            case 20: p.RelicSequence_20 = sequence; break;
            case 21: p.RelicSequence_21 = sequence; break;
            case 22: p.RelicSequence_22 = sequence; break;
            case 23: p.RelicSequence_23 = sequence; break;
            case 24: p.RelicSequence_24 = sequence; break;
            case 25: p.RelicSequence_25 = sequence; break;
            case 26: p.RelicSequence_26 = sequence; break;
        }
    }
}
