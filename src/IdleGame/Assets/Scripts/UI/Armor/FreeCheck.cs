using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 무료 갑옷: Armor 표의 free 조건을 채우면 다음 갑옷을 무료로 받는다 (무기 탭 NEW, 갑옷 칸의 무료 버튼)
public class FreeCheck : MonoBehaviour
{
    private static FreeCheck instance = null;
    public static FreeCheck Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public void FreeKArmor() { Check("K", PlayerData.Instance.KWeaponLV); }
    public void FreeSArmor() { Check("S", PlayerData.Instance.SWeaponLV); }
    public void FreeAArmor() { Check("A", PlayerData.Instance.AWeaponLV); }
    public void FreeWArmor() { Check("W", PlayerData.Instance.WWeaponLV); }
    public void FreeDArmor() { Check("D", PlayerData.Instance.DWeaponLV); }

    private void Check(ObscuredString job, ObscuredInt lv)
    {
        if (Get_FreeArmor(job, lv) > 0)
        {
            MemoryPool.Instance.NewIconWeapon(true);
        }
    }

    // lv: 지금 갑옷 레벨. 0: 무료 아님, 1: 직업별 조건 달성, 2: 그 직업 무기 레벨 달성
    public int Get_FreeArmor(ObscuredString job, ObscuredInt lv)
    {
        int row = lv + 1;   // 다음 갑옷 (Armoritem 이 보여주는 줄)
        if (row >= ArmorDataManager.Instance.GetArmorList().Count)
        {
            return 0;
        }

        ObscuredInt[] free = ArmorDataManager.Instance.Get_Free(job, row);
        if (free[1] > 0)
        {
            return SwordLv(job) >= free[1] ? 2 : 0;
        }
        if (free[0] > 0 && Progress(job, row, free[0]))
        {
            return 1;
        }
        return 0;
    }

    private int SwordLv(string job)
    {
        PlayerData pd = PlayerData.Instance;
        switch (job)
        {
            case "K": return pd.KSwordLV;
            case "S": return pd.SSwordLV;
            case "A": return pd.ASwordLV;
            case "W": return pd.WSwordLV;
            default: return pd.DSwordLV;
        }
    }

    // ArmorDataManager.GetComment 의 조건: K 스테이지, S 영웅 레벨, A 플레이 시간, W 환생, D 갑옷 수
    private bool Progress(string job, int row, int need)
    {
        PlayerData pd = PlayerData.Instance;
        switch (job)
        {
            case "K": return pd.BestStage >= need;
            case "S": return pd.KPower + pd.SPower + pd.APower + pd.WPower + pd.DPower >= need;
            case "A":
                int sec = row == 1 ? need * 60 : row == 2 ? 3600 : row == 6 ? 21600 : need * 86400;
                return pd.PlayTime >= sec;
            case "W": return pd.Rebirth >= need;
            default: return IdleGameManager.Instance.CallFreeDWeapon() >= need;
        }
    }
}
