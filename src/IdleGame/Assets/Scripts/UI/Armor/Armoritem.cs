/*
 * Drives one armor card in a shop list. SetName takes a job code and level, fills the name, image,
 * comment and level label, and calls ArmorData, which prices the entry in diamonds or gold less a
 * job ability discount. While enabled, a coroutine rechecks each second whether gold covers the
 * stored gold price and toggles the lock overlay. Btn_Click confirms and charges the stored price,
 * then Btn_Free raises that job's level in PlayerData and re-runs SetName so the card advances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Armoritem : MonoBehaviour
{
    public UILabel m_ArmorName;

    public UILabel m_Price;
    
    public UILabel m_Comment;

    public UILabel m_Lv;

    public UISprite m_ArmorImg;

    public GameObject m_DiaImg;

    public GameObject m_GoldImg;

    /// <summary>
    /// Discounted prices from the last ArmorData call; each branch there zeroes the other one, and
    /// Btn_Click charges whichever is non-zero.
    /// </summary>
    ObscuredInt m_DiaPrice;
    ObscuredDouble m_GoldPrice;

    /// <summary>
    /// Job code (K, S, A, W or D) and the level SetName last stored, after any max step-down.
    /// </summary>
    ObscuredString m_Job;
    ObscuredInt m_JobLv;

    public GameObject m_Lock;

    public GameObject m_LockMax;

    public GameObject m_FreeArmorBtn;

    void OnEnable()
    {
        StartCoroutine(C_SetGoldLock());
    }

    void OnDisable()
    {
        StopCoroutine(C_SetGoldLock());
    }

    /// <summary>
    /// Restarts itself after a one-second wait so the lock tracks the gold balance while it runs.
    /// </summary>
    IEnumerator C_SetGoldLock()
    {
        m_Lock.SetActive((PlayerData.Instance.Gold >= m_GoldPrice) ? false : true);
        yield return new WaitForSeconds(1);
        StartCoroutine(C_SetGoldLock());
    }

    public void SetName(ObscuredString job, ObscuredInt lv)
    {
        ObscuredBool max = false;

        // Near the table end the card is flagged max and lv is stepped back one: with 10 entries,
        // lv 9 becomes 8, lookups use 9 and the label reads LV.10.
        if(lv >= ArmorDataManager.Instance.GetArmorList().Count - 1)
        {
            max = true;
            m_LockMax.SetActive(true);
            lv -= 1;
        }
        else
        {
            m_LockMax.SetActive(false);
        }

        // Set before ArmorData, whose FreeState and discount read m_Job.
        m_Job = job;
        m_JobLv = lv;

        ArmorData(lv);

        m_ArmorName.text = StringManager.Instance.GetString(ArmorDataManager.Instance.GetArmorName(job, lv + 1));

        // Drops one more trailing character per pass and appends "...", re-measuring width each
        // time; cnt caps it at fullName.Length passes, ending at just "...".
        if (m_ArmorName.width >= 293)
        {
            ObscuredInt cnt = 0;
            string fullName = m_ArmorName.text;
            while(m_ArmorName.width > 293 && cnt < fullName.Length)
            {
                cnt += 1;
                m_ArmorName.text = StringManager.Instance.Concat(fullName.Substring(0, fullName.Length - cnt), "...");
            }
        }
        
        if (max)
        {
            m_Comment.text = string.Empty;
        }
        else
        {
            m_Comment.text = ArmorDataManager.Instance.GetComment(job, lv + 1);
        }
        m_ArmorImg.spriteName = ArmorDataManager.Instance.Get_SpriteName(job, lv + 1);
        m_ArmorImg.MakePixelPerfect();
        m_ArmorImg.transform.localScale = new Vector3(0.8f, 0.8f, 1f);

        m_Lv.text = StringManager.Instance.Concat("LV.", (lv + 2).ToString());
    }

    /// <summary>
    /// Finds m_Job's PlayerData level by its position in jobs and shows the free button and
    /// new-item icon when FreeCheck returns 1 or 2; otherwise the button stays hidden.
    /// </summary>
    public void FreeState()
    {
        string[] jobs = { "K", "S", "A", "W", "D" };
        for(int i=0; i<jobs.Length; i++)
        {
            if(StringManager.Instance.Compare(m_Job, jobs[i]))
            {
                ObscuredInt lv = 0;
                if(i ==0)
                {
                    lv = PlayerData.Instance.KWeaponLV;
                }
                else if(i == 1)
                {
                    lv = PlayerData.Instance.SWeaponLV;
                }
                else if (i == 2)
                {
                    lv = PlayerData.Instance.AWeaponLV;
                }
                else if (i == 3)
                {
                    lv = PlayerData.Instance.WWeaponLV;
                }
                else if (i == 4)
                {
                    lv = PlayerData.Instance.DWeaponLV;
                }

                if(FreeCheck.Instance.Get_FreeArmor(m_Job, lv) == 1 || FreeCheck.Instance.Get_FreeArmor(m_Job, lv) == 2)
                {
                    MemoryPool.Instance.NewIconWeapon(true);
                    m_FreeArmorBtn.SetActive(true);
                }
            }
        }      
    }

    /// <summary>
    /// price[0] picks the currency, 1 for diamonds and 2 for gold, and price[1] is the diamond
    /// amount or the gold exponent; any other kind leaves the labels and stored prices unchanged.
    /// </summary>
    void ArmorData(ObscuredInt lv)
    {
        ObscuredInt[] price = ArmorDataManager.Instance.GetPrice(lv + 1);
        // Hidden first so only a diamond entry that passes FreeState shows it.
        m_FreeArmorBtn.SetActive(false);
        if (price[0] == 1)
        {
            FreeState();
            m_DiaImg.SetActive(true);
            m_GoldImg.SetActive(false);

            ObscuredInt dia = price[1];
            // Ability 44 is a fraction taken off, truncated for diamonds: 100 with 0.1 gives 90.
            dia -= (int)(dia * AccAbility.Instance.Get_Ability(m_Job, 44));

            m_Price.text = StringManager.Instance.AddComma(dia);

            m_DiaPrice = dia;
            m_GoldPrice = 0;
        }
        else if(price[0] == 2)
        {
            m_DiaImg.SetActive(false);
            m_GoldImg.SetActive(true);

            // Cost grows 1% per step of price[1]: 100 gives about 275 × 2.705 ≈ 744 before the
            // discount.
            ObscuredDouble gold = 275 * System.Math.Pow(1.01f, price[1]);
            gold -= gold * AccAbility.Instance.Get_Ability(m_Job, 44);

            m_Price.text = IdleGameManager.Instance.abcprint.Calcul(gold);
            m_DiaPrice = 0;
            m_GoldPrice = gold;

            // Set at once rather than waiting for the next coroutine tick.
            m_Lock.SetActive((PlayerData.Instance.Gold >= m_GoldPrice) ? false : true);
        }
    }

    //cpopup
    public void Btn_Click()
    {
        // Only the yes callback charges and upgrades; the other two just hide the popup.
        IdleGameManager.Instance.cpopup.SetBtnLabel(StringManager.Instance.GetString("popup_btn_yes"), StringManager.Instance.GetString("popup_btn_no"), null);
        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT,
            StringManager.Instance.GetString("popup_title_alert"),
            StringManager.Instance.GetString("str_purchase"),
            () => {
                IdleGameManager.Instance.cpopup.Hide();
                // Diamonds are checked first; too few opens the no-diamond prompt, too little gold
                // returns silently, and with both prices at 0 Btn_Free runs without a charge.
                if (m_DiaPrice > 0)
                {
                    if (PlayerData.Instance.Dia >= m_DiaPrice)
                    {
                        PlayerData.Instance.SetDia(-m_DiaPrice);
                    }
                    else
                    {
                        Menu.Instance.Btn_Nodia_On();
                        return;
                    }
                }
                else if (m_GoldPrice > 0)
                {
                    if (PlayerData.Instance.Gold >= m_GoldPrice)
                    {
                        PlayerData.Instance.Gold -= m_GoldPrice;
                    }
                    else
                    {
                        return;
                    }
                }

                Btn_Free();
            },
            () => {
                IdleGameManager.Instance.cpopup.Hide();
            },
            null, () => {
                IdleGameManager.Instance.cpopup.Hide();
            }

            );
    }

    /// <summary>
    /// Raises the matching job's level, reaching 1 triggers the take-armor tip, and the character
    /// is redrawn at that level; an unmatched code changes no level but the steps after still run.
    /// </summary>
    public void Btn_Free()
    {
        if (StringManager.Instance.Compare(m_Job, "K"))
        {
            PlayerData.Instance.KWeaponLV += 1;
            if(PlayerData.Instance.KWeaponLV == 1)
            {
                TipGm.Instance.CallTakeArmor();
            }
            m_JobLv = PlayerData.Instance.KWeaponLV;
            IdleGameManager.Instance.KnightCharChange.GetComponent<CharChange>().Change("K", m_JobLv, false);
        }
        else if (StringManager.Instance.Compare(m_Job, "S"))
        {
            PlayerData.Instance.SWeaponLV += 1;
            if (PlayerData.Instance.SWeaponLV == 1)
            {
                TipGm.Instance.CallTakeArmor();
            }
            m_JobLv = PlayerData.Instance.SWeaponLV;
            IdleGameManager.Instance.AssassinCharChange.GetComponent<CharChange>().Change("S", m_JobLv, false);
        }
        else if (StringManager.Instance.Compare(m_Job, "A"))
        {
            PlayerData.Instance.AWeaponLV += 1;
            if (PlayerData.Instance.AWeaponLV == 1)
            {
                TipGm.Instance.CallTakeArmor();
            }
            m_JobLv = PlayerData.Instance.AWeaponLV;
            IdleGameManager.Instance.ArcherCharChange.GetComponent<CharChange>().Change("A", m_JobLv, false);
        }
        else if (StringManager.Instance.Compare(m_Job, "W"))
        {
            PlayerData.Instance.WWeaponLV += 1;
            if (PlayerData.Instance.WWeaponLV == 1)
            {
                TipGm.Instance.CallTakeArmor();
            }
            m_JobLv = PlayerData.Instance.WWeaponLV;
            IdleGameManager.Instance.WizardCharChange.GetComponent<CharChange>().Change("W", m_JobLv, false);
        }
        else if (StringManager.Instance.Compare(m_Job, "D"))
        {
            PlayerData.Instance.DWeaponLV += 1;
            if (PlayerData.Instance.DWeaponLV == 1)
            {
                TipGm.Instance.CallTakeArmor();
            }
            m_JobLv = PlayerData.Instance.DWeaponLV;
            IdleGameManager.Instance.DoctorCharChange.GetComponent<CharChange>().Change("D", m_JobLv, false);
        }
        // SetName then shows the next entry, and SetCheck tests whether every job has reached the
        // new level.
        FreeCheck.Instance.FreeDArmor();
        SetName(m_Job, m_JobLv);
        SetCheck(m_JobLv);

        SoundGM.Instance.CallSound_3();
        MemoryPool.Instance.NewIconWeapon(false);

        // Mission 6 updates only in mission 2's completion callback.
        GameDataManager.UpdateMission(2, "S", () =>
        {
            GameDataManager.UpdateMission(6, "S", () =>
            {

            });
        });
    }

    /// <summary>
    /// Fires the set effect only when all five levels are at least lv; lv 3 with D at 2 skips it.
    /// </summary>
    private void SetCheck(ObscuredInt lv)
    {
        if (PlayerData.Instance.KWeaponLV >= lv &&
            PlayerData.Instance.SWeaponLV >= lv &&
            PlayerData.Instance.AWeaponLV >= lv &&
            PlayerData.Instance.WWeaponLV >= lv &&
            PlayerData.Instance.DWeaponLV >= lv)
        {
            MemoryPool.Instance.CallSetEffect();
        }
    }

    // Detail
    public void Btn_Detail()
    {
        SoundGM.Instance.CallSound_1();
        Enemy.Instance.Weapon.GetComponent<Weapon>().OpenDetailArmor(m_Job, m_JobLv);
    }
}
