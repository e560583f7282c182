/*
 * Runs the rebirth panel. Each time it is enabled, it reads shared DataManager, PlayerData and
 * CharInfo state to choose which rebirth buttons show, fill the ad and pack counters, and display
 * the key reward from RelicKeyCalculate. A button click opens a confirm popup through
 * RebirthPopup, and only its OK path calls PremiumOK. PremiumOK checks the cost or remaining count
 * for the chosen multiplier and closes the panel through OnClickCloseBtn, whose action calls
 * Menu.initData. Counts are spent inside those callbacks, so apart from the ad counter the labels
 * refresh only on the next enable.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Rebirth : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance returns null until a Rebirth has woken, and a later Awake replaces
    /// the earlier instance.
    /// </summary>
    static Rebirth m_Instance = null;
    public static Rebirth Instance
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// Created once in Awake and reused for each reward figure that OnEnable shows.
    /// </summary>
    RelicKeyCalculate m_RelicCalcul;
    ABCPrint m_ABCPrint;

    public UILabel m_KeyValue;
    public GameObject m_BtnX2;
    public GameObject m_BtnX3;
    public GameObject m_BtnX6;
    public UILabel m_PackageRebirthCnt;

    public UILabel m_RemainAdCnt;

    public GameObject m_Newicon;

    public GameObject m_ButtonDark;

    [SerializeField]
    private GameObject m_NeedDiaObj;

    [SerializeField]
    private GameObject m_EventObj;

    [SerializeField]
    private UIGrid m_Grid;

    private void Awake()
    {
        m_Instance = this;

        m_RelicCalcul = new RelicKeyCalculate();

        m_ABCPrint = new ABCPrint();
    }

    private void OnEnable()
    {
        if (CSingleton<DataManager>.Instance.m_RebirthActive)
        {
            // Undoes the off-screen offset that OnClickCloseBtn applies before hiding, so the
            // panel reappears in place.
            gameObject.transform.localPosition = Vector3.zero;

            //체크1. 이벤트 조건
            if (CSingleton<DataManager>.Instance.GetCurrentEvent(5))
            {
                // Under event 5, X2 is hidden and X3 shows without the diamond marker, which
                // matches PremiumOK skipping the 500-diamond charge for idx 3 during that event.
                // X6 appears only while pack rebirths remain.
                if (CSingleton<DataManager>.Instance.m_PackageRebirthCtn > 0)
                {
                    m_BtnX2.SetActive(false);
                    m_BtnX3.SetActive(true);
                    m_BtnX6.SetActive(true);
                    m_NeedDiaObj.SetActive(false);
                    m_EventObj.SetActive(true);
                }
                else
                {
                    m_BtnX2.SetActive(false);
                    m_BtnX3.SetActive(true);
                    m_BtnX6.SetActive(false);
                    m_NeedDiaObj.SetActive(false);
                    m_EventObj.SetActive(true);
                }
            }
            else
            {
                // Without the event, X2 always shows. A remaining pack count swaps X3 for X6;
                // otherwise X3 shows with the diamond-cost marker.
                if (CSingleton<DataManager>.Instance.m_PackageRebirthCtn > 0)
                {
                    m_BtnX2.SetActive(true);
                    m_BtnX3.SetActive(false);
                    m_BtnX6.SetActive(true);
                    m_NeedDiaObj.SetActive(false);
                    m_EventObj.SetActive(false);
                }
                else
                {
                    m_BtnX2.SetActive(true);
                    m_BtnX3.SetActive(true);
                    m_BtnX6.SetActive(false);
                    m_NeedDiaObj.SetActive(true);
                    m_EventObj.SetActive(false);
                }
            }

            // Run after toggling the children so the grid closes the gaps left by hidden buttons.
            m_Grid.Reposition();

            // Shows the remaining ad count over 5. With none left, the dark overlay covers the ad
            // button and OnClickDoubleBtn returns early.
            m_RemainAdCnt.text = "(" + CSingleton<DataManager>.Instance.RemainADRebirth.ToString() + "/5)";

            if (CSingleton<DataManager>.Instance.RemainADRebirth <= 0)
            {
                m_ButtonDark.SetActive(true);
            }
            else
            {
                m_ButtonDark.SetActive(false);
            }


            m_PackageRebirthCnt.text = "(" + CSingleton<DataManager>.Instance.m_PackageRebirthCtn + "/9)";
            // From 9 up, the label shows the count over itself, so a count of 12 reads (12/12)
            // rather than (12/9).
            if (CSingleton<DataManager>.Instance.m_PackageRebirthCtn >= 9)
            {
                m_PackageRebirthCnt.text = "(" + CSingleton<DataManager>.Instance.m_PackageRebirthCtn + "/" + CSingleton<DataManager>.Instance.m_PackageRebirthCtn.ToString() + ")";
            }

            ObscuredDouble CharBonus = 0;
            ObscuredFloat CharBonus_val = CSingleton<CharInfo>.Instance.KeyPlus();

            // The bonus is the base key reward scaled by the character percentage; for example, a
            // base of 143 with KeyPlus 20 gives 143 × 0.2 = 28.6.
            CharBonus = m_RelicCalcul.RelicCaculate() * ((float)CharBonus_val / 100f);

            string ColorStr = "[ffee77]";
            string ColorStr2 = "[33bbff]";

            // The label shows the base in the first color tag, then the bonus and its percentage
            // in the second; both amounts pass through m_ABCPrint.Calcul.
            m_KeyValue.text = ColorStr + m_ABCPrint.Calcul(m_RelicCalcul.RelicCaculate()) + ColorStr2 + " + " + m_ABCPrint.Calcul(CharBonus) +" (" + CSingleton<StringManager>.Instance.AddComma(CharBonus_val) + "%)";

            // Resetting the counter makes the new marker appear on a single enable; clicking the
            // rebirth button hides it again.
            if (CSingleton<DataManager>.Instance.m_RebirthNewIcon > 0)
            {
                m_Newicon.SetActive(true);
                CSingleton<DataManager>.Instance.m_RebirthNewIcon = 0;
            }
        }
    }

    public void OnClickRebirthBtn()
    {
        RebirthPopup(1);
        m_Newicon.SetActive(false);
    }

    /// <summary>
    /// The same zero check is repeated in PremiumOK case 2.
    /// </summary>
    public void OnClickDoubleBtn()
    {
        if (CSingleton<DataManager>.Instance.RemainADRebirth <= 0)
        {
            return;
        }

        RebirthPopup(2);
    }

    public void OnClickTripleBtn()
    {
        RebirthPopup(3);
    }

    /// <summary>
    /// Passes 6, which is the pack case in PremiumOK.
    /// </summary>
    public void OnClickQuadBtn()
    {
        RebirthPopup(6);
    }

    /// <summary>
    /// idx 1 uses the plain confirm text, while 2 and above use a key that Concat produces from the
    /// package prefix and idx. Cancel and the last callback only hide the popup, and the third slot
    /// is null.
    /// </summary>
    void RebirthPopup(ObscuredInt idx)
    {
        SoundGM.Instance.CallSound_1();
        ObscuredString popup_text = "str_question_rebirth_x1";
        if (idx >= 2)
        {
            popup_text = CSingleton<StringManager>.Instance.Concat("str_package_rebirth_popup_x", idx.ToString());
        }

        IdleGameManager.Instance.cpopup.SetBtnLabel(CSingleton<StringManager>.Instance.GetString("Popup_OK"), CSingleton<StringManager>.Instance.GetString("Popup_CANCEL"), string.Empty);
        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString("popup_title_alert"),
            CSingleton<StringManager>.Instance.GetString(popup_text),
            () => {
                IdleGameManager.Instance.cpopup.Hide();
                PremiumOK(idx);
            },
            () => {
                IdleGameManager.Instance.cpopup.Hide();
            },
            null,
            () => {
                IdleGameManager.Instance.cpopup.Hide();
            });
    }

    public void PremiumOK(ObscuredInt idx)
    {
        //PremiumNumber : 1 : free, 2 : advertising, 3 : dia, 6 : pack

        switch (idx)
        {
            case 1:
                OnClickCloseBtn(() =>
                {
                    Menu.Instance.initData(1, null);
                });

                break;
            case 2:
                if (CSingleton<DataManager>.Instance.RemainADRebirth <= 0)
                {
                    return;
                }

                // The ad result rs is not read. Once the ad callback fires, the panel closes and
                // initData(2) receives a callback that spends one ad rebirth, clamps the count at
                // 0 and refreshes the counter and dark overlay at once.
                CSingleton<AdvertisementManager>.Instance.ExecuteAdvertisement((rs) => {
                    OnClickCloseBtn(() =>
                    {

                        Menu.Instance.initData(2,()=> {

                            CSingleton<DataManager>.Instance.m_AdRewardActive = false;

                            CSingleton<DataManager>.Instance.RemainADRebirth--;

                            if (CSingleton<DataManager>.Instance.RemainADRebirth <= 0)
                            {
                                CSingleton<DataManager>.Instance.RemainADRebirth = 0;
                                m_ButtonDark.SetActive(true);
                            }

                            m_RemainAdCnt.text = "(" + CSingleton<DataManager>.Instance.RemainADRebirth.ToString() + "/5)";

                            return;
                        });
                    });

                });



                break;
            case 3:
                // During event 5 the x3 rebirth costs nothing. Otherwise it needs 500 diamonds,
                // which are taken only when Menu runs initData's callback. With fewer diamonds,
                // the panel stays open and the no-diamond prompt shows.
                if (CSingleton<DataManager>.Instance.GetCurrentEvent((ObscuredInt)5)) // 이벤트
                {
                    OnClickCloseBtn(() =>
                    {

                        Menu.Instance.initData(3, () => {

                        });
                    });
                }
                else if (CSingleton<PlayerData>.Instance.Dia >= 500)
                {
                    OnClickCloseBtn(() =>
                    {

                        Menu.Instance.initData(3, () => {

                            CSingleton<PlayerData>.Instance.SetDia(-500);

                        });
                    });
                }
                else
                {
                    Menu.Instance.Btn_Nodia_On();
                }

                break;
            case 6:
                // OnEnable shows X6 only while the pack count is above 0, and here the count drops
                // by one after initData.
                OnClickCloseBtn(() =>
                {
                    Menu.Instance.initData(6, null);
                    CSingleton<DataManager>.Instance.m_PackageRebirthCtn--;
                });

                break;
        }
    }

    /// <summary>
    /// With an action, the panel moves off-screen to x = -1000 and the action runs while the object
    /// is still active. A null action only deactivates the panel in place. OnEnable restores the
    /// position.
    /// </summary>
    public void OnClickCloseBtn(System.Action act)
    {
        if(act != null)
        {
            gameObject.transform.localPosition = new Vector3(-1000, 0, 0);
            act();
        }

        gameObject.SetActive(false);
    }
}
