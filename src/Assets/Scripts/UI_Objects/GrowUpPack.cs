/*
 * Drives the grow-up pack button from a bit mask in PlayerData.GrowUpPack. Check_State finds the
 * lowest set bit below 1024 and, if the player's stage has reached that bit's threshold, arms
 * m_Callback, m_RewardNumber and m_Bit. Send_Reward then fires the callback, clears the bit with
 * XOR and re-checks, so rewards are claimed one bit at a time. With nothing armed, Send_Reward
 * opens the buy popup instead. FreeUse and Set_m_GrowUpPack adjust labels and visibility from bits
 * 2 and 1024 and the tutorial step.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GrowUpPack : MonoBehaviour
{
    public static GrowUpPack Instance { get { return instance; } }
    public GameObject m_GrowUpPack;
    [SerializeField] private UILabel m_Label_Grow;
    System.Action<int> m_Callback;
    /// <summary>
    /// Set together with m_Callback and m_Bit by Check_State, and consumed by Send_Reward.
    /// </summary>
    ObscuredInt m_RewardNumber;
    ObscuredInt m_Bit;
    public UILabel m_Label_limite;
    public UILabel m_Label_title;

    public GameObject m_Lock;
    public GameObject m_Priview;
    public GameObject m_BuyPopup;
    public GameObject GrowUpWindow;
    public GameObject m_ReviewPopup;

    private static GrowUpPack instance = null;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        m_Label_title.text = CSingleton<StringManager>.Instance.GetString("str_growup_row_priview");
        Set_m_GrowUpPack();
        Check_State();
        FreeUse();
    }

    public void OpenPriview()
    {
        m_Priview.GetComponent<BuyPopup>().SetLabel(CSingleton<StringManager>.Instance.GetString("str_growup_row"), "2,600", "16,500", "22,500", "4시간", "333000", "33000", "* 1000" + CSingleton<StringManager>.Instance.GetString("str_can_not_buy")  +" *");
        m_Priview.SetActive(true);
    }

    public void Check_State()
    {
        ObscuredInt j = 0;
        ObscuredInt stage_num = 100;
        ObscuredInt stage_chk = 101;

        // Walks the bits 1, 2, 4 ... 512 and stops at the first one set, whether its threshold is
        // reached or not. Each step raises the threshold and the reward by 100, so bit 2^k needs
        // stage 101+100k and grants 100+100k. Example: GrowUpPack 6 with Stage 250 skips bit 1,
        // hits bit 2 (threshold 201) and arms a reward of 200.
        for (ObscuredInt i = 1; i < 1024; i *= 2)
        {
            j = CSingleton<PlayerData>.Instance.GrowUpPack & i;
            if (j == i)
            {
                if ((int) CSingleton<PlayerData>.Instance.Stage >= stage_chk)
                {
                    m_Lock.SetActive(false);
                    m_Label_Grow.text = ((int)stage_chk - 1).ToString() + CSingleton<StringManager>.Instance.GetString("str_growup_btn_comment");
                    m_Callback = Get_Reward;
                    m_RewardNumber = stage_num;
                    m_Bit = i;

                    
                    // The first two bits wait for the player to press the button and only light
                    // the new icon. Later bits are claimed at once, and Send_Reward's re-check
                    // then continues with the next set bit.
                    if (stage_chk == 101 || stage_chk == 201)
                    {
                        MemoryPool.Instance.NewIconGrowUP(true);
                    }
                    else
                    {
                        Send_Reward(false);
                        
                    }
                    break;
                }
                else
                {
                    m_Lock.SetActive(true);
                    ObscuredInt temp = stage_chk - 1;
                    
                    if(temp == 1100)
                    {
                        m_Label_Grow.text = CSingleton<StringManager>.Instance.GetString("str_growup_over");
                    }
                    else
                    {
                        m_Label_Grow.text = temp.ToString() + CSingleton<StringManager>.Instance.GetString("str_growup_btn_comment");
                    }
                    
                    break;
                }
            }
            stage_chk += 100;
            stage_num += 100; 
        }


    }
    //보상값을 전달하긴 전에 실질적으로 보상값을 유저에게 넣어주는 함수
    void Send_Reward(ObscuredBool sound)
    {
        if (sound)
        {
            SoundGM.Instance.CallSound_2();
        }

        if (m_Callback != null)
        {
            // Receives the armed reward number, for example 200 for bit 2.
            m_Callback((int)m_RewardNumber);
            // 비트 xor로 0으로 만들어준다 
            CSingleton<PlayerData>.Instance.GrowUpPack = CSingleton<PlayerData>.Instance.GrowUpPack ^ m_Bit;
            // Cleared before the re-check so Check_State can arm the next claimable bit. If none
            // is claimable, later presses fall into the buy branch below.
            m_Callback = null;
            Check_State();
            FreeUse();

            // m_Bit here is whatever the re-check above left, which may already be the next armed
            // bit rather than the one just cleared.
            if(m_Bit == 1 || m_Bit == 2)
            {
                MemoryPool.Instance.NewIconGrowUP(false);
            }
            else if(CSingleton<PlayerData>.Instance.GrowUpPack == 0 || CSingleton<PlayerData>.Instance.GrowUpPack == 1024)  //사용하지 않는 것을 알려준다
            {
                Set_m_GrowUpPack();
            }

        }
        else
        {
            // No reward is armed, so the button acts as a purchase offer; this popup gets no limit
            // text.
            m_BuyPopup.GetComponent<BuyPopup>().SetLabel(CSingleton<StringManager>.Instance.GetString("str_growup_row") , "2,600", "16,500", "22,500", "4시간", "330000", "33000", null);
            m_BuyPopup.SetActive(true);
        }
    }
    //버튼 클릭시 발동하여 보상 여부를 전달한다.
    public void Btn_Click()
    {
        Send_Reward(true);
    }

    public void LastReward(System.Action callback)
    {
        // The popup appears only when the mask equals exactly 1024. Either button still runs the
        // callback, so the caller's continuation happens in both branches.
        if ((int)CSingleton<PlayerData>.Instance.GrowUpPack == 1024)
        {
            IdleGameManager.Instance.cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
            IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_growup_end"),
                null, null,
                () => { IdleGameManager.Instance.cpopup.Hide(); callback(); },
                () => { IdleGameManager.Instance.cpopup.Hide(); callback(); }
                );
            IdleGameManager.Instance.cpopup.SetWidget(570, 380);
        }
        else
        {
            callback();
        }
    }

    public void OnClickReview()
    {
        SoundGM.Instance.CallSound_2();
        // 스토어 링크 가져오고 
        CSingleton<LinkManager>.Instance.LinkToApp((link) =>
        {
            // 앱 이동 
            Application.OpenURL(link);
        }, IdleGameManager.Instance.cpopup);

		// Hidden immediately; opening the link happens later inside the LinkToApp callback.
		m_ReviewPopup.SetActive(false);
    }

    public void Btn_BuyOK()
    {
        // 유니티 결제 -> 수신처리 행에 있으니
        // 나중에 그 쪽에서 처리
        Shop.Instance.Btn_Buy_GrowUP();
    }

    void FreeUse()
    {

        // Everything below runs only while bit 2 is clear; with it set, the labels from
        // Check_State stand.
        ObscuredInt j = CSingleton<PlayerData>.Instance.GrowUpPack & 2;
        if (j == 0)     //해금 체크 1하면 
        {

            m_Label_limite.text = "1100" + CSingleton<StringManager>.Instance.GetString("str_can_not_buy");
            m_Label_title.text = CSingleton<StringManager>.Instance.GetString("str_growup_row");

            // With bit 1024 set the limit text is hidden. Otherwise the button is unlocked and
            // shows the formatted 33000 price, overwriting the stage label Check_State just wrote,
            // since both callers run FreeUse after Check_State.
            j = CSingleton<PlayerData>.Instance.GrowUpPack & 1024;
            if (j == 1024)   //사용확인 체크 11하면 
            {
                m_Label_limite.gameObject.SetActive(false);
            }
            else    //사용확인 체크 1만 하면
            {
                m_Lock.SetActive(false);
                m_Label_Grow.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger("33000"));
            }

            // A best stage above 200 hides the limit text regardless of bit 1024.
            if((int)CSingleton<PlayerData>.Instance.BestStage > 200)
            {
                m_Label_limite.gameObject.SetActive(false);
            }
            
        }
    }

    //보상에 대한 sendpost 를 체크하는 함수 
    void Get_Reward(int num)
    {
        // Set_Label is handed to the post as its callback.
        IdleGameManager.Instance.SendPost_GrowPack(num, Set_Label);
    }

    void Set_Label()
    {
        // The review prompt shows at most once per stage band. The stored write_review value moves
        // to 1 below stage 200 and to 2 below 300, and a band is skipped once the value has
        // reached it. At stage 300 and above nothing is shown.
        System.Action callback = () =>
        {
            if((int)CSingleton<PlayerData>.Instance.Stage < 200)
            {
                if (ObscuredPrefs.GetInt("write_review") < 1)
                {
                    ObscuredPrefs.SetInt("write_review", 1);
                    m_ReviewPopup.SetActive(true);
                }
            }
            else if((int)CSingleton<PlayerData>.Instance.Stage < 300)
            { 
                if(ObscuredPrefs.GetInt("write_review") < 2)
                {
                    ObscuredPrefs.SetInt("write_review", 2);
                    m_ReviewPopup.SetActive(true);

				}
            }
        };

        // Both popup buttons hide it and go through LastReward, so the final-pack notice, when
        // due, appears before the review prompt.
        IdleGameManager.Instance.cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_growup_reward_to_post"),
            null, null,
            () => { IdleGameManager.Instance.cpopup.Hide(); LastReward(() => { callback(); }); },
            () => { IdleGameManager.Instance.cpopup.Hide(); LastReward(() => { callback(); }); }
        );
    }

    //1024면 안쓰는거
    public void Set_m_GrowUpPack()
    {
        // Visibility by tutorial step: hidden before step 13; from 13 to 15 hidden only when the
        // mask is 1024; from 16 on also hidden when the mask is 0.
        if (CSingleton<PlayerData>.Instance.NewTuto >= 13 && CSingleton<PlayerData>.Instance.NewTuto < 16)
        {
			if (CSingleton<PlayerData>.Instance.GrowUpPack == 1024)
			{
				m_GrowUpPack.SetActive(false);
			}
			else
			{
				m_GrowUpPack.SetActive(true);
			}
        }
        else if(CSingleton<PlayerData>.Instance.NewTuto >= 16)
        {
			if (CSingleton<PlayerData>.Instance.GrowUpPack == 0 || CSingleton<PlayerData>.Instance.GrowUpPack == 1024)
			{
				m_GrowUpPack.SetActive(false);
			}
			else
			{
				m_GrowUpPack.SetActive(true);
			}
		}
        else
        {
			m_GrowUpPack.SetActive(false);
		}
    }

    public void Btn_GrowUpWindow()
    {
		SoundGM.Instance.CallSound_1();
		GrowUpPack23.Instance.Btn_GrowUpWindow();
    }

    public void Btn_CpopupOff()
    {
        IdleGameManager.Instance.cpopup.Hide();
    }
}
