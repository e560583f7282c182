/*
 * Raises five units' levels together by a chosen step, then shows shortcut buttons for the larger
 * steps the player can currently afford. A button handler calls LevelUp, which runs the UpgradeLV
 * coroutine and then CheckGold. CheckGold compares gold with summed costs and passes a tier to
 * SetButtons. A separate CheckTimer coroutine hides the buttons four unscaled seconds after the
 * last accepted press.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UpgradeGM : MonoBehaviour
{
    [SerializeField] private GameObject m_BackgroundObj;
    private UISprite m_BackgroundSprite;
    [SerializeField] private GameObject m_10Btn;
    [SerializeField] private GameObject m_100Btn;
    [SerializeField] private GameObject m_1000Btn;
    /// <summary>
    /// True while UpgradeLV is running. LevelUp ignores any press made during that time.
    /// </summary>
    private ObscuredBool m_IngFlag = false;
    /// <summary>
    /// Seconds left before the shortcut buttons are hidden. It stays positive only while CheckTimer
    /// is counting down.
    /// </summary>
    private float timeLL = 0;

    private void Start()
    {
        m_BackgroundSprite = m_BackgroundObj.GetComponent<UISprite>();
        SetButtons(0);
    }


    public void Btn_AllLvUp()
    {
        LevelUp(1);
    }

    public void Btn_AllLv10Up()
    {
        LevelUp(10);
    }

    public void Btn_AllLv100Up()
    {
        LevelUp(100);
    }

    public void Btn_AllLv1000Up()
    {
        LevelUp(1000);
    }
    private void CheckGold(ObscuredInt lv)
    {
        ObscuredInt _li = 0;
        // Checks the largest step first, so the highest affordable tier wins. Gold covering the
        // 1000-level sum gives 4, the 100-level sum gives 3, the 10-level sum gives 2, a single
        // level gives 1, and otherwise the tier is 0.
        if (CSingleton<PlayerData>.Instance.Gold >= GetNeedGold(1))
        {
            _li = 4;
        }
        else if (CSingleton<PlayerData>.Instance.Gold >= GetNeedGold(2))
        {
            _li = 3;
        }
        else if (CSingleton<PlayerData>.Instance.Gold >= GetNeedGold(3))
        {
            _li = 2;
        }
        else if (CSingleton<PlayerData>.Instance.Gold >= GetNeedGold(4))
        {
            _li = 1;
        }

        SetButtons(_li);
    }
    private void LevelUp(ObscuredInt lv)
    {
        if (m_IngFlag == false)
        {
            m_IngFlag = true;
            StartCoroutine(UpgradeLV(lv, () => { CheckGold(lv); }));
            // A value of zero or less means no CheckTimer is running, so one is started. Otherwise
            // the running timer just gets four fresh seconds.
            if (timeLL <= 0)
            {
                timeLL = 4;
                StartCoroutine(CheckTimer());
            }
            else
            {
                timeLL = 4;
            }
        }
    }

    private IEnumerator CheckTimer()
    {
        while (timeLL > 0)
        {
            // Unscaled time keeps the countdown moving even when Time.timeScale is zero.
            timeLL -= Time.unscaledDeltaTime;
            yield return null;
        }

        SetButtons(0);
    }
    /// <summary>
    /// Index 1, 2 and 3 select the 1000-, 100- and 10-level cost, and any other index selects the
    /// single-level cost. Each cost is summed over the five power values using the knight's check
    /// methods.
    /// </summary>
    private ObscuredDouble GetNeedGold(ObscuredInt idx)
    {
        ObscuredInt[] powers =
        {
            CSingleton<PlayerData>.Instance.KPower,
            CSingleton<PlayerData>.Instance.SPower,
            CSingleton<PlayerData>.Instance.APower,
            CSingleton<PlayerData>.Instance.WPower,
            CSingleton<PlayerData>.Instance.DPower
        };
        
        ObscuredDouble _ld = 0;
        if (idx == 1)
        {
            for (int i = 0; i < powers.Length; i++)
            {
                _ld = _ld + Enemy.Instance.knight.Get1000Check(powers[i], true);
            }
        }
        else if (idx == 2)
        {
            for (int i = 0; i < powers.Length; i++)
            {
                _ld = _ld + Enemy.Instance.knight.UP100Check(powers[i], true);
            }
        }
        else if (idx == 3)
        {
            for (int i = 0; i < powers.Length; i++)
            {
                _ld = _ld + Enemy.Instance.knight.UP10Check(powers[i], true);
            }
        }
        else
        {
            for (int i = 0; i < powers.Length; i++)
            {
                _ld = _ld + Enemy.Instance.knight.UP1Check(powers[i], true);
            }
        }

        return _ld;
    }

    private void SetButtons(ObscuredInt idx)
    {
        // Tier 1 shows nothing, just like tier 0. Tiers 2 to 4 show one to three buttons, with the
        // background width at 100, 180 or 260.
        m_BackgroundObj.SetActive(idx > 1 ? true : false);
        m_BackgroundSprite.width = idx == 4 ? 260 : idx == 3 ? 180 : idx == 2 ? 100 : 0;

        m_10Btn.SetActive(idx > 1 ? true : false);
        m_100Btn.SetActive(idx > 2 ? true : false);
        m_1000Btn.SetActive(idx > 3 ? true : false);
    }

    private IEnumerator UpgradeLV(ObscuredInt lv, Action action = null)
    {
        Enemy.Instance.knight.Upgrade(lv, true);
        yield return new WaitForSeconds(.02f);
        Enemy.Instance.assassin.Upgrade(lv, true);
        yield return new WaitForSeconds(.02f);
        Enemy.Instance.archer.Upgrade(lv, true);
        yield return new WaitForSeconds(.02f);
        Enemy.Instance.wizard.Upgrade(lv, true);
        yield return new WaitForSeconds(.02f);
        Enemy.Instance.doctor.Upgrade(lv, true);
        // The callback runs only after all five upgrades, so CheckGold reads the gold left after
        // spending.
        m_IngFlag = false;
        action?.Invoke();
    }
}
