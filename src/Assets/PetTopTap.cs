/*
 * Keeps the pet top bar's auto and counter toggles in step with PlayerData. Awake publishes the
 * single instance, and Start builds the auto pair, the counter pair, and then the pet checks.
 * NoPet runs last, so its forced states win over the first two. Each toggle writes the same value
 * to all five per‑class flags; the auto toggle also tells the five enemy units to reapply it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PetTopTap : MonoBehaviour
{
    private static PetTopTap instance = null;

    public static PetTopTap Instance { get { return instance; } }

    /// <summary>
    /// ONOFF[0]/[1] are the auto toggle's two views and ONOFF[2]/[3] the counter toggle's; exactly
    /// one of each pair is active after any method here.
    /// </summary>
    [SerializeField]
    private GameObject[] ONOFF;

    /// <summary>
    /// BtnColl[0] is the auto button's collider and BtnColl[1] the counter button's.
    /// </summary>
    [SerializeField]
    private Collider[] BtnColl;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        BtnPetSetting();
        CounterSetting();
        NoPet();
	}
	
    //팻 버튼 세팅
    public void BtnPetSetting()
    {
        // ONOFF[0] is shown only when all five auto flags are true; any single false flag shows
        // ONOFF[1].
        if (PlayerData.Instance.AutoFlagK == false || PlayerData.Instance.AutoFlagS == false || PlayerData.Instance.AutoFlagA == false || PlayerData.Instance.AutoFlagW == false || PlayerData.Instance.AutoFlagD == false)
        {
            ONOFF[0].SetActive(false);
            ONOFF[1].SetActive(true);
        }
        else if (PlayerData.Instance.AutoFlagK == true && PlayerData.Instance.AutoFlagS == true && PlayerData.Instance.AutoFlagA == true && PlayerData.Instance.AutoFlagW == true && PlayerData.Instance.AutoFlagD == true)
        {
            ONOFF[0].SetActive(true);
            ONOFF[1].SetActive(false);
        }
    }

    //반격 버튼 세팅
    private void CounterSetting()
    {
        // Only the K counter flag is read here; CounterFlag always writes all five together.
        if (PlayerData.Instance.CounterFlagK == false)
        {
            ONOFF[2].SetActive(false);
            ONOFF[3].SetActive(true);
        }
        else
        {
            ONOFF[2].SetActive(true);
            ONOFF[3].SetActive(false);
        }
    }

    //팻 버튼 온오프
    public void BtnPetOnOff()
    {
        SoundGM.Instance.CallSound_1();

        // The toggle flips the visible pair and then writes the opposite of the new ONOFF[0] state
        // to all five auto flags.
        if (ONOFF[0].activeSelf == false)
        {
            //펫 오토 온
            ONOFF[0].SetActive(true);
            ONOFF[1].SetActive(false);
            AutoFlag(false);
        }
        else
        {
            //펫 오토 오프
            ONOFF[0].SetActive(false);
            ONOFF[1].SetActive(true);
            AutoFlag(true);
        }
    }

    //공격 버튼 온오프
    public void BtnAttackOnOff()
    {

        SoundGM.Instance.CallSound_1();

        // Here the written flag matches the new ONOFF[2] state: showing ONOFF[2] turns countering
        // on.
        if (ONOFF[2].activeSelf == false)
        {
            //반격 온
            ONOFF[2].SetActive(true);
            ONOFF[3].SetActive(false);
            CounterFlag(true);
        }
        else
        {
            //반격 오프
            ONOFF[2].SetActive(false);
            ONOFF[3].SetActive(true);
            CounterFlag(false);
        }
    }

    //팻 자동 상태
    private void AutoFlag(bool _flag)
    {
        // All five classes get the same value, and each unit is told so it can apply the new flag
        // at once.
        PlayerData.Instance.AutoFlagK = _flag;
        PlayerData.Instance.AutoFlagS = _flag;
        PlayerData.Instance.AutoFlagA = _flag;
        PlayerData.Instance.AutoFlagW = _flag;
        PlayerData.Instance.AutoFlagD = _flag;

        Enemy.Instance.knight.Btn_PetFlag();
        Enemy.Instance.assassin.Btn_PetFlag();
        Enemy.Instance.archer.Btn_PetFlag();
        Enemy.Instance.wizard.Btn_PetFlag();
        Enemy.Instance.doctor.Btn_PetFlag();
    }

    //반격 상태
    private void CounterFlag(bool _flag)
    {
        PlayerData.Instance.CounterFlagK = _flag;
        PlayerData.Instance.CounterFlagS = _flag;
        PlayerData.Instance.CounterFlagA = _flag;
        PlayerData.Instance.CounterFlagW = _flag;
        PlayerData.Instance.CounterFlagD = _flag;
    }

    //펫 유무
    public void NoPet()
    {
        // With no pet in any class, the auto button is disabled and all auto flags are set to
        // true, with ONOFF[1] shown.
        if (PlayerData.Instance.KPet < 1 && PlayerData.Instance.SPet < 1 && PlayerData.Instance.APet < 1 && PlayerData.Instance.WPet < 1 && PlayerData.Instance.DPet < 1)
        {
            BtnColl[0].enabled = false;

            ONOFF[0].SetActive(false);
            ONOFF[1].SetActive(true);
            AutoFlag(true);
        }
        else
        {
            BtnColl[0].enabled = true;
        }

        // The counter button works only if some class's pet value is exactly 15; otherwise
        // countering is forced off and its button disabled.
        if (PlayerData.Instance.KPet == 15 || PlayerData.Instance.SPet == 15 || PlayerData.Instance.APet == 15 || PlayerData.Instance.WPet == 15 || PlayerData.Instance.DPet == 15)
        {
            BtnColl[1].enabled = true;
        }
        else
        {
            BtnColl[1].enabled = false;
            ONOFF[2].SetActive(false);
            ONOFF[3].SetActive(true);
            CounterFlag(false);
        }
    }
}
