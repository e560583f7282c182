using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 갑옷 패널: 갑옷 상세 창을 열고 닫는다
public class Weapon : MonoBehaviour
{
    public static ABCPrint abcprint = new ABCPrint();

    [SerializeField] private DetailArmor m_DetailArmor = null;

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
