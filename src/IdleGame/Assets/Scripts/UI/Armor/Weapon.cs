using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 갑옷 패널: 직업별 다음 갑옷 칸을 채우고, 갑옷 상세 창을 열고 닫는다
public class Weapon : MonoBehaviour
{
    public static ABCPrint abcprint = new ABCPrint();

    [SerializeField] private DetailArmor m_DetailArmor = null;
    // 직업별 다음 갑옷 칸 (K, S, A, W, D)
    [SerializeField] private GameObject[] m_ArmorItems = null;

    void Start()
    {
        PlayerData pd = PlayerData.Instance;
        ObscuredInt[] lvs = { pd.KWeaponLV, pd.SWeaponLV, pd.AWeaponLV, pd.WWeaponLV, pd.DWeaponLV };
        string[] jobs = { "K", "S", "A", "W", "D" };
        for (int i = 0; i < jobs.Length; i++)
        {
            m_ArmorItems[i].GetComponent<Armoritem>().SetName(jobs[i], lvs[i]);
        }
    }

    public void OpenDetailArmor(ObscuredString job, ObscuredInt lv)
    {
        m_DetailArmor.gameObject.SetActive(true);
        m_DetailArmor.Setdetail(job, lv);
    }

    public void OffDetialArmor()
    {
        m_DetailArmor.gameObject.SetActive(false);
    }
}
