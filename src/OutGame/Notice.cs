/*
 * Drives several reward and notice popups through one scene-wide instance, and grants the rewards
 * for watched ads. honordiaOpen adds dia or honor for an ad reward and fills m_RewardPopup. It may
 * also start class auto skills and pet skills by random rolls, and it stores a callback that
 * OnClickAdRewardPopup runs when the popup is dismissed. OpenRewardAcquirePopup and
 * OnClickRewardPopupOkBtn form a second show-then-dismiss pair, with their own stored callback in
 * m_Callback. The remaining methods only activate windows or record pack state in two parallel
 * arrays.
 */
using System;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Notice : MonoBehaviour
{

    /// <summary>
    /// Awake sets this to the latest instance that woke, and it stays null until one has, so
    /// callers of Instance must run after that.
    /// </summary>
    static Notice instance = null;
    public static Notice Instance { get { return instance; } }

    private void Awake()
    {
        instance = this;
    }

    [SerializeField] GameObject Child6;
    [SerializeField] UILabel Label_notice6;
    [SerializeField] GameObject m_RewardPopup;
    [SerializeField] UILabel m_RewardCntLabel;
    [SerializeField] UISprite m_RewardImage;
    [SerializeField] UILabel m_RewardMsg;
    [SerializeField] GameObject Nohonor;
    [SerializeField] GameObject Daily;
    [SerializeField] GameObject PowderNotice;
    public UILabel Label_ResellDia;

    /// <summary>
    /// Index 0 belongs to the dia pack and index 1 to the honor pack, as written by DayDiaPack and
    /// DayHonorPack, and both arrays share that index.
    /// </summary>
    ObscuredBool[] DayPack = new ObscuredBool[2];
    ObscuredInt[] RemainingTime = new ObscuredInt[2];

    public void OpenPowderNotice() { PowderNotice.SetActive(true); }

    public void OpenNotiece6(ObscuredString _str, ObscuredInt dia)
    {
        Label_notice6.text = _str;
        // The "###,###" format turns 0 into an empty string, so zero is written out directly;
        // 1234567 would print as 1,234,567.
        if (dia == 0)
            Label_ResellDia.text = "0";
        else
            Label_ResellDia.text = dia.ToString("###,###");
        Child6.SetActive(true);
    }
    
    public void BtnTupgrade()
    {
        SoundGM.Instance.CallSound_1();
        // The click sound plays first, and the link is opened only when LinkToApp invokes the
        // lambda with it.
        CSingleton<LinkManager>.Instance.LinkToApp((ObscuredString link) =>
        {
            Application.OpenURL(link);
        }, IdleGameManager.Instance.cpopup);
    }

    /// <summary>
    /// Shows the ad reward popup for type "D" or "H". With ad true the reward is granted here; with
    /// ad false cnt is only displayed and no currency changes. Type "X" skips the popup and runs
    /// callback at once.
    /// </summary>
    public void honordiaOpen(ObscuredString type, ObscuredInt cnt, ObscuredBool ad, ObscuredBool exist, Action callback = null)
    {
        // Type "X" returns before the labels are refreshed and before m_AdRewardActive is cleared.
        if (CSingleton<StringManager>.Instance.Compare(type, "X"))
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        m_RewardPopup.SetActive(true);
        // Only "D" and "H" keep the callback for OnClickAdRewardPopup, and any other type drops
        // it. A null callback leaves an earlier stored one in place.
        if (CSingleton<StringManager>.Instance.Compare(type, "D") || CSingleton<StringManager>.Instance.Compare(type, "H"))
        {
            if (callback != null)
                m_ExecuteCallback = callback;
        }

        if (ad == true)
        {
            // num stays 0 for a type other than "D" or "H", so nothing is granted and the count
            // label shows 0.
            ObscuredInt num = 0;
            if (CSingleton<StringManager>.Instance.Compare(type, "D"))
            {
                // The reward is 24 plus the dia ad counter: with m_DiaAdCnt 3 it is 27, or 54
                // while the Diaburst event is on.
                num = 24 + CSingleton<DataManager>.Instance.m_DiaAdCnt;
                if (CSingleton<DataManager>.Instance.GetCurrentEvent((int)OurEventState.Diaburst))
                {
                    num = num * 2;
                }
                CSingleton<PlayerData>.Instance.SetDia(num);
            }
            else if (CSingleton<StringManager>.Instance.Compare(type, "H"))
            {
                // Honor uses base 6 and the same Diaburst doubling: m_HonorAdCnt 2 gives 8, or 16
                // during the event.
                num = 6+CSingleton<DataManager>.Instance.m_HonorAdCnt;

                if (CSingleton<DataManager>.Instance.GetCurrentEvent((int)OurEventState.Diaburst))
                {
                    num = num * 2;
                }
                CSingleton<PlayerData>.Instance.Honor += num;
            }

            m_RewardImage.spriteName = CSingleton<StringManager>.Instance.Compare(type, "D") ? "jewel" : "trophy_icon";
            m_RewardImage.MakePixelPerfect();
            // The reward was already granted above, so exist only selects the message and decides
            // whether the skill rolls happen.
            if (exist)
            {
                ObscuredString _str = CSingleton<StringManager>.Instance.Compare(type, "D") ? "str_dia" : "str_honor";
                m_RewardMsg.text = CSingleton<StringManager>.Instance.GetString(_str) + " " + CSingleton<StringManager>.Instance.GetString("str_get");

                // One roll from 0 to 99 is shared by all five classes. An ability of 0.25 makes
                // the threshold 25, so rolls 0 to 24 start that class's auto skill. Index i in str
                // follows the order of the Enemy fields below.
                ObscuredInt randNumber = UnityEngine.Random.Range(0, 100);

                ObscuredString[] str = { "K", "S", "A", "W", "D" }; // 기사, 전사, 궁수, 법사, 힐러
                for (ObscuredInt i = 0; i < str.Length; i++)
                {
                    if ((float)randNumber < (CSingleton<AccAbility>.Instance.Get_Ability(str[i], Index.AdSkillStart) * 100))
                    {
                        if (i == 0)
                            Enemy.Instance.knight.AutoSkill(true);
                        else if (i == 1)
                            Enemy.Instance.assassin.AutoSkill(true);
                        else if (i == 2)
                            Enemy.Instance.archer.AutoSkill(true);
                        else if (i == 3)
                            Enemy.Instance.wizard.AutoSkill(true);
                        else if (i == 4)
                            Enemy.Instance.doctor.AutoSkill(true);
                    }
                }

                // A fresh roll is drawn for pet skills, so the pet check does not depend on the
                // auto-skill roll.
                randNumber = UnityEngine.Random.Range(0, 100);
                for (ObscuredInt i = 0; i < str.Length; i++)
                {
                    if ((float)randNumber < (CSingleton<AccAbility>.Instance.Get_Ability(str[i], Index.PetSkillStart) * 100))
                    {
                        if (i == 0)
                            Enemy.Instance.knight.PetSkillStart();
                        else if (i == 1)
                            Enemy.Instance.assassin.PetSkillStart();
                        else if (i == 2)
                            Enemy.Instance.archer.PetSkillStart();
                        else if (i == 3)
                            Enemy.Instance.wizard.PetSkillStart();
                        else if (i == 4)
                            Enemy.Instance.doctor.PetSkillStart();
                    }
                }
            }
            else
            {
                // In the empty-ad case the icon is shrunk to 0.9 and the message changes, but the
                // count label still shows num.
                m_RewardImage.transform.localScale = new Vector2(0.9f, 0.9f);
                m_RewardMsg.text = CSingleton<StringManager>.Instance.GetString("str_shop_ad_empty");
            }
            m_RewardCntLabel.text = num.ToString();
        }
        else
        {
            ObscuredString _str = CSingleton<StringManager>.Instance.Compare(type, "D") ? "str_dia" : "str_honor";
            m_RewardImage.spriteName = CSingleton<StringManager>.Instance.Compare(type, "D") ? "jewel" : "trophy_icon";
            m_RewardImage.MakePixelPerfect();
            m_RewardMsg.text = CSingleton<StringManager>.Instance.GetString(_str) + " " + CSingleton<StringManager>.Instance.GetString("str_get");
            m_RewardCntLabel.text = cnt.ToString();
        }
        // Both counters are redrawn and the ad flag is cleared on every path except type "X".
        IdleGameManager.Instance.Label_Dia_Print();
        IdleGameManager.Instance.Print_Honor();
        CSingleton<DataManager>.Instance.m_AdRewardActive = false;
    }

    public void NohonorOpen()
    {
        Nohonor.SetActive(true);
    }
    public void DailyOpen()
    {
        Daily.SetActive(true);
    }

    public void DayDiaPack(ObscuredInt _day)
    {
        RemainingTime[0] = _day;
        DayPack[0] = true;
    }
    public void DayHonorPack(ObscuredInt _day)
    {
        RemainingTime[1] = _day;
        DayPack[1] = true;
    }

    [SerializeField]
    private GameObject m_RewardAcquireObj;
    [SerializeField]
    private UILabel m_RewardAcquireTitleLabel;
    [SerializeField]
    private UILabel m_RewardAcquireMsgLabel;
    [SerializeField]
    private UISprite m_RewardAcquireIcon;
    [SerializeField]
    private UILabel m_RewardAcquireCntLabel;

    System.Action m_ExecuteCallback;
    Action m_Callback;

    /// <summary>
    /// callback replaces m_Callback only when it is non-null, so a null argument keeps any earlier
    /// pending callback for the OK button.
    /// </summary>
    public void OpenRewardAcquirePopup(ObscuredString title, ObscuredString msg, ObscuredString type, ObscuredInt cnt, Action callback = null)
    {
        if (callback != null)
        {
            m_Callback = callback;
        }

        m_RewardAcquireObj.SetActive(true);
        m_RewardAcquireTitleLabel.text = title;
        m_RewardAcquireMsgLabel.text = msg;

        m_RewardAcquireIcon.spriteName = CSingleton<StringManager>.Instance.Compare(type, "D") ? "jewel" : "trophy_icon";
        m_RewardAcquireIcon.MakePixelPerfect();
        // The scale is set after MakePixelPerfect: "D" uses 1 and any other type uses 1.2.
        m_RewardAcquireIcon.transform.localScale = CSingleton<StringManager>.Instance.Compare(type, "D") ? Vector2.one :new Vector2(1.2f, 1.2f);

        m_RewardAcquireCntLabel.text = CSingleton<StringManager>.Instance.AddComma(cnt);
    }

    /// <summary>
    /// Hides the popup before running the callback, then clears it so a later click does not run it
    /// a second time.
    /// </summary>
    public void OnClickRewardPopupOkBtn()
    {
        if (m_Callback != null)
        {
            m_RewardAcquireObj.SetActive(false);
            m_Callback();
            m_Callback = null;
            return;
        }

        m_RewardAcquireObj.SetActive(false);
    }

    /// <summary>
    /// Follows the same pattern as the OK button, using the callback that honordiaOpen stored for
    /// "D" and "H".
    /// </summary>
    public void OnClickAdRewardPopup()
    {
        if (m_ExecuteCallback != null)
        {
            m_RewardPopup.SetActive(false);
            m_ExecuteCallback();
            m_ExecuteCallback = null;
            return;
        }
        m_RewardPopup.SetActive(false);
    }
}
