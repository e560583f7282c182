/*
 * Builds and grants an offline reward popup. When enabled while DataManager flags a pending
 * reward, Init measures the time since the saved offline time and replays stage progress tier by
 * tier against that budget. It tallies diamonds and keys from the stages crossed and pays gold per
 * elapsed 300-unit interval. The totals are cached in fields so the OK or ad button can later hand
 * them to PlayerData through ProvideItem. The auto toggle decides whether the replayed stage is
 * applied and whether keys and diamonds are offered.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoginManager : MonoBehaviour
{
    [SerializeField]
    private UILabel              m_StageLabel;

    [SerializeField]
    private UILabel              m_GoldLabel;

    [SerializeField]
    private UILabel              m_KeyLabel;

    [SerializeField]
    private UILabel              m_DiaLabel;

    [SerializeField]
    private GameObject           m_ActiveOnObj;

    [SerializeField]
    private GameObject           m_ActiveOffObj;

    /// <summary>
    /// Length of one reward interval; elapsed time at or below it closes the popup, and gold is
    /// paid per whole interval.
    /// </summary>
    private ObscuredInt          m_TargetTime   = 5 * 60;

    /// <summary>
    /// Tier thresholds as percentages of BestStage, read with m_StageTimer at the same index, so
    /// that array must be at least as long.
    /// </summary>
    private ObscuredInt[]        m_StagePercent = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

    /// <summary>
    /// Cost of each stage within the matching tier, e.g. 600 per stage above 90% of BestStage.
    /// </summary>
    private ObscuredInt[]        m_StageTimer   = { 10, 20, 30, 40, 50, 60, 90, 150, 300, 600 };

    /// <summary>
    /// Totals cached by Init for ProvideItem; the ad button doubles them first.
    /// </summary>
    private ObscuredInt          m_DiaCnt       = 0;

    private ObscuredDouble       m_KeyCnt       = 0;

    private ObscuredDouble       m_GoldCnt      = 0;

    private BossGoldValue        m_AcquireGoldValue = new BossGoldValue();

    private RelicKeyCalculate    m_AcquireKeyValue  = new RelicKeyCalculate();

    /// <summary>
    /// The flag is cleared only when the popup is dismissed by Init or its reward is confirmed.
    /// </summary>
    private void OnEnable()
    {
        if (CSingleton<DataManager>.Instance.m_LoginManagerActive == true)
        {
            Init();
        }
    }

    private void Init()
    {
        SetAutoActiveObj();

        ObscuredInt curTime       = CSingleton<ServerSource>.Instance.GetCurrentTime();
        ObscuredInt offTime       = CSingleton<DataManager>.Instance.OffLineTime;
        ObscuredFloat totalSec    = curTime - offTime;
        // Whole m_TargetTime intervals rather than minutes: 1000 elapsed gives (int)(1000/300) =
        // 3.
        ObscuredInt  totalMinutes = (int)(totalSec / m_TargetTime);

        if (m_TargetTime >= totalSec || offTime <= 0 || CSingleton<DataManager>.Instance.m_BangchiKingOpen == true || CSingleton<DataManager>.Instance.m_PlayingTournament == true)
        {
            gameObject.SetActive(false);
            CSingleton<DataManager>.Instance.m_LoginManagerActive = false;
            return;
        }

        ObscuredInt stage  = CSingleton<PlayerData>.Instance.BestStage;
        ObscuredInt defstg = CSingleton<PlayerData>.Instance.Stage;
        ObscuredInt resstg = 0;
        ObscuredInt diaCnt = 0;
        ObscuredInt fndred = 0;
        double totalKey    = 0;
        double totalGold   = 0;
        ObscuredInt plStg  = 0;

        if (totalSec > 0 && offTime > 0)
        {
            // Each tier advances one stage at a time up to ceil(BestStage × percent), paying that
            // tier's cost per stage. Example: BestStage 100, Stage 25, 400 elapsed: the 10% and
            // 20% tiers are already passed, the 30% tier buys 26–30 for 150, the 40% tier buys
            // 31–36 for 240, and the next 40 cannot be paid, so resstg ends at 36.
            for (ObscuredInt i = 0; i < m_StagePercent.Length; i++)
            {
                ObscuredInt tempStage = Mathf.CeilToInt(stage * (m_StagePercent[i] * 0.01f));

                while (defstg + fndred < tempStage)
                {
                    fndred++;
                    if (totalSec - m_StageTimer[i] > 0)
                    {
                        totalSec -= m_StageTimer[i];
                    }
                    else
                    {
                        // The unpaid remainder is dropped; later tiers then land here at once, so
                        // fndred keeps counting while resstg stays at the last paid stage.
                        totalSec = 0;
                        break;
                    }

                    if (totalSec > 0)
                    {
                        resstg = defstg + fndred;
                        plStg  = resstg;

                        // Stages 51, 101 and so on add 3 diamonds; stages 31, 41 and so on add the
                        // boss key amount, raised to 1 when it is zero.
                        if (resstg % 50 == 1)
                        {
                            diaCnt += 3;
                        }

                        if (resstg % 10 == 1)
                        {
                            ObscuredDouble key = m_AcquireKeyValue.BossKillKey(plStg);
                            if (key == 0)
                            {
                                key = 1;
                            }

                            totalKey += key;
                        }
                    }
                }
            }

            ObscuredString stageLvStr = CSingleton<StringManager>.Instance.GetString("str_bangchi_dungeon_stage");
            // If no stage was bought, the popup closes and no gold is offered either.
            if (resstg > 0)
            {
                // With auto on, the replayed stage is applied and the enemy data refreshed before
                // the rewards are shown.
                if (CSingleton<PlayerData>.Instance.LoginAutoActive == true)
                {
                    CSingleton<PlayerData>.Instance.Stage = resstg;
                    IdleGameManager.Instance.Label_StagePrint();
                    Enemy.Instance.EDataSetting();

                    // Gold counts at most 144 intervals, 144 × 300 = 43,200 of elapsed time.
                    if (totalMinutes > 144)
                    {
                        totalMinutes = 144;
                    }

                    totalGold = m_AcquireGoldValue.LoginGold() * totalMinutes;

                    m_DiaCnt  = diaCnt;
                    m_KeyCnt  = totalKey;
                    m_GoldCnt = totalGold;

                    // Drops the first two characters of the stage text, then shows the current
                    // stage and the gain in an NGUI colour tag, e.g. 25 + (11).
                    m_StageLabel.text = CSingleton<StringManager>.Instance.Concat(new string[] { stageLvStr.ToString().Substring(2), " : ", CSingleton<StringManager>.Instance.AddComma(defstg), "[00BFFF] + (", CSingleton<StringManager>.Instance.AddComma(resstg - defstg), ")[-]" });
                    m_GoldLabel.text  = IdleGameManager.Instance.abcprint.Calcul(totalGold);
                    m_KeyLabel.text   = IdleGameManager.Instance.abcprint.Calcul(totalKey);
                    m_DiaLabel.text   = CSingleton<StringManager>.Instance.AddComma(diaCnt);
                }
                else
                {

                    // With auto off, the stage is left unchanged and the key and diamond labels
                    // show 0; m_DiaCnt and m_KeyCnt are not assigned here.
                    m_StageLabel.text = CSingleton<StringManager>.Instance.Concat(new string[] { stageLvStr.ToString().Substring(2), " : ", CSingleton<StringManager>.Instance.AddComma(defstg) });

                    if (totalMinutes > 144)
                    {
                        totalMinutes = 144;
                    }

                    totalGold = m_AcquireGoldValue.LoginGold() * totalMinutes;
                    m_GoldCnt = totalGold;
                    m_GoldLabel.text = IdleGameManager.Instance.abcprint.Calcul(totalGold);

                    m_KeyLabel.text  = "0";
                    m_DiaLabel.text  = "0";
                }
            }
            else
            {
                gameObject.SetActive(false);
                CSingleton<DataManager>.Instance.m_LoginManagerActive = false;
                return;
            }
        }
    }

    /// <summary>
    /// Both popup callbacks do the same thing: hide this object and the popup, clear the
    /// DataManager flag, pass the cached totals to PlayerData and refresh the header labels.
    /// </summary>
    private void ProvideItem(ObscuredBool item)
    {
        Action positiveAction = () =>
            {
                CSingleton<DataManager>.Instance.m_LoginManagerActive = false;
                CSingleton<PlayerData>.Instance.SetDia(m_DiaCnt);
                CSingleton<PlayerData>.Instance.SetKey(m_KeyCnt);
                CSingleton<PlayerData>.Instance.SetGold(m_GoldCnt);
                IdleGameManager.Instance.Label_Gold_Print();
                IdleGameManager.Instance.Label_Key_Print();
                IdleGameManager.Instance.Label_Dia_Print();
            };

        IdleGameManager.Instance.cpopup.SetBtnLabel("", "", CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));

        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM,
                                             CSingleton<StringManager>.Instance.GetString("popup_title_alert"),
                                             CSingleton<StringManager>.Instance.GetString("str_get_reward"),
                                             null,
                                             null,
                                             () =>
                                                 {
                                                     gameObject.SetActive(false);
                                                     if (IdleGameManager.Instance.cpopup._isActive == true)
                                                     {
                                                         IdleGameManager.Instance.cpopup.Hide();
                                                     }
                                                     positiveAction();
                                                 },
                                             () =>
                                                 {
                                                     gameObject.SetActive(false);
                                                     if (IdleGameManager.Instance.cpopup._isActive == true)
                                                     {
                                                         IdleGameManager.Instance.cpopup.Hide();
                                                     }
                                                     positiveAction();
                                                 });
    }

    private void SetAutoActiveObj()
    {
        m_ActiveOnObj.SetActive(CSingleton<PlayerData>.Instance.LoginAutoActive == true ? true : false);

        m_ActiveOffObj.SetActive(CSingleton<PlayerData>.Instance.LoginAutoActive == true ? false : true);
    }

    #region Button Event
    public void OnClickOkButton()
    {
        ProvideItem(false);
    }

    /// <summary>
    /// The totals are doubled only inside the ad callback, just before granting.
    /// </summary>
    public void OnClickShowAdButton()
    {
        CSingleton<AdvertisementManager>.Instance.ExecuteAdvertisement((rs) =>
            {
                m_DiaCnt   = m_DiaCnt  * 2;
                m_KeyCnt   = m_KeyCnt  * 2;
                m_GoldCnt  = m_GoldCnt * 2;

                ProvideItem(true);
            });
    }

    /// <summary>
    /// Only the setting and toggle objects change; the stage and totals that Init computed are not
    /// recalculated.
    /// </summary>
    public void OnClickActiveButton()
    {
        CSingleton<PlayerData>.Instance.LoginAutoActive = !CSingleton<PlayerData>.Instance.LoginAutoActive;
        SetAutoActiveObj();
    }
    #endregion
}
