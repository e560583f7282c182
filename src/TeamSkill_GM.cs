/*
 * Runs three team-skill cooldowns and the active phases of skills 2 and 3. Each C_loop coroutine
 * counts its Time field down in unscaled seconds, mirrors it into PlayerData's TStime values and
 * drives the fill sprite and label at the same index, then shows imsi at that index and hides the
 * timer UI. TeamSkill_2 and TeamSkill_3 first run a C_loop*_2 active phase guarded by a PlayerData
 * flag, then start their cooldown.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class TeamSkillGM : MonoBehaviour
{
    public ObscuredFloat Teamskill3Timer = 0;

    ObscuredFloat Time1 = 0;
    ObscuredFloat Time2 = 0;
    ObscuredFloat Time3 = 0;

    /// <summary>
    /// Full cooldown lengths in seconds, 15, 30 and 60 minutes, also used as the denominators of
    /// the fill bars.
    /// </summary>
    ObscuredFloat timerTime1 = 900;
    ObscuredFloat timerTime2 = 1800;
    ObscuredFloat timerTime3 = 3600;

    ObscuredFloat tempSkillTime1 = 0;
    ObscuredFloat tempSkillTime2 = 0;
    ObscuredFloat tempSkillTime3 = 0;
     
    static TeamSkillGM instance = null;
    public static TeamSkillGM Instance
    {
        get { return instance; }
    }
    [SerializeField] private UILabel[] Label_time;
    [SerializeField] private UISprite[] spriteTimer;
    [SerializeField] private GameObject[] Shield;
    [SerializeField] private GameObject[] imsi;
    private ItemTimer itemtimer;
    void Awake()
    {
        instance = this;
        itemtimer = new ItemTimer();
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start and each coroutine runs synchronously up to its first
        // yield, so on the first enable these loops start while the tempSkillTime reductions still
        // hold 0.
        Time1 = PlayerData.Instance.TStime1;
        StartCoroutine(C_loop1(Time1));

        Time2 = PlayerData.Instance.TStime2;
        StartCoroutine(C_loop2(Time2));

        Time3 = PlayerData.Instance.TStime3;
        StartCoroutine(C_loop3(Time3));
    }
    void Start()
    {
        // Clears both active-phase flags so TeamSkill_2 and TeamSkill_3 can start.
        PlayerData.Instance.TeamSkill2Flag = false;
        PlayerData.Instance.TeamSkill3Flag = false;
        InitSkillTime();
        
    }
    
    public void DataSave(ObscuredBool flag)
    {
        // With false nothing is written; ServerSource's integer time is stored beside the
        // remaining seconds.
        if (flag == true)
        {
            PlayerData.Instance.TStime1 = Time1;
            PlayerData.Instance.TStime2 = Time2;
            PlayerData.Instance.TStime3 = Time3;
            PlayerData.Instance.SavedTime = ServerSource.Instance.GetIntTime();
        }
    }

    public void TeamSkill_1()
    {
        // With no living enemy nothing happens and no cooldown starts.
        if (!Enemy.Instance.EnemyLive)
        {
            return;
        }

        SoundGM.Instance.CallTeamskill_1();
        MemoryPool.Instance.CallBlack2();
        MemoryPool.Instance.CallTeamskill1();        
        StartCoroutine(C_Puase());
        StartCoroutine(C_loop1(timerTime1));
        GameDataManager.UpdateMission(7, "S");
    }
    protected IEnumerator C_Puase()
    {

        Enemy.Instance.EnemySpotlight(true);
        Enemy.Instance.EnemyHit(0, true, false, false);
        MemoryPool.Instance.CallCoinEffect("T");

        // WaitForSeconds uses scaled time, so at timeScale 0.001 each 0.0005 s wait lasts about
        // 0.5 s of real time: roughly one second of slowdown with the shake halfway through.
        Time.timeScale = 0.001f;
        yield return new WaitForSeconds(0.0005f);
        CameraShake.Instance.StartC_Shake2();
        yield return new WaitForSeconds(0.0005f);
        Time.timeScale = Enemy.Instance.RunTimeScale;
        yield return new WaitForSeconds(0.21f);
        Enemy.Instance.EnemySpotlight(false);
    }

    public void TeamSkill_2()
    {
        if (PlayerData.Instance.TeamSkill2Flag == false)
        {
            StartCoroutine(C_Puase2());
            StartCoroutine(C_loop2_2());
            MemoryPool.Instance.CallTeamSkill2();
            SoundGM.Instance.CallTeamskill_23();
        }
    }
    protected IEnumerator C_Puase2()
    {
        MemoryPool.Instance.CallBlack2();
        // All five characters move in through ZposInOut(true) and back out one scaled second
        // later.
        Enemy.Instance.knight.ZposInOut(true);
        Enemy.Instance.assassin.ZposInOut(true);
        Enemy.Instance.archer.ZposInOut(true);
        Enemy.Instance.wizard.ZposInOut(true);
        Enemy.Instance.doctor.ZposInOut(true);
        yield return new WaitForSeconds(1f);
        Enemy.Instance.knight.ZposInOut(false);
        Enemy.Instance.assassin.ZposInOut(false);
        Enemy.Instance.archer.ZposInOut(false);
        Enemy.Instance.wizard.ZposInOut(false);
        Enemy.Instance.doctor.ZposInOut(false);
    }

    public void TeamSkill_3()
    {
        if (PlayerData.Instance.TeamSkill3Flag == false)
        {
            StartCoroutine(C_Puase2());
            StartCoroutine(C_loop3_2());
            SoundGM.Instance.CallTeamskill_23();
        }
    }

    public void InitSkillTime()
    {
        tempSkillTime1 = RelicAbility.Instance.Get_Main(9);
        tempSkillTime2 = RelicAbility.Instance.Get_Main(10);
        tempSkillTime3 = RelicAbility.Instance.Get_Main(14);
    }
    IEnumerator C_loop1(ObscuredFloat _time)
    {
        // A positive Time1 is a resumed cooldown and is kept; only at 0 or below does a new one
        // start from _time minus the relic reduction, e.g. 900 - 100 = 800 s.
        if(Time1 <= 0)
        {
            Time1 = _time - tempSkillTime1;
        }
        ObscuredInt[] timer = { 0, 0 };
        spriteTimer[0].gameObject.SetActive(true);
        Label_time[0].gameObject.SetActive(true);
        // The check is >= 0, so a timer at exactly 0 runs one more frame, while a start below 0
        // skips the loop and the skill is ready at once.
        while (Time1 >= 0)
        {
            Time1 -= Time.unscaledDeltaTime;
            PlayerData.Instance.TStime1 = (int)Time1;
            timer = itemtimer.itemtimer(Time1);
            // Fill is measured against the full length, so a reduced cooldown starts below full:
            // 800 / 900 ≈ 0.89.
            spriteTimer[0].fillAmount = Time1 / timerTime1;
            // The two values from ItemTimer are padded to two digits and joined by a colon, e.g. 7
            // and 5 give "07:05".
            Label_time[0].text = StringManager.Instance.Concat(timer[0].ToString("00"), ":", timer[1].ToString("00"));
            yield return null;
        }
        imsi[0].SetActive(true);
        Time1 = 0;
        PlayerData.Instance.TStime1 = Time1;
        spriteTimer[0].gameObject.SetActive(false);
        Label_time[0].gameObject.SetActive(false);
    }
    IEnumerator C_loop2(ObscuredFloat _time)
    {
        if (Time2 <= 0)
        {
            Time2 = _time - tempSkillTime2;
        }
        ObscuredInt[] timer = { 0, 0 };

        spriteTimer[1].gameObject.SetActive(true);
        Label_time[1].gameObject.SetActive(true);
        // Resets the label to its cooldown color, since C_loop2_2 tints it yellow during the
        // active phase.
        Label_time[1].color = new Color(1, 0.78f, 0.67f, 1);
        while (Time2 >= 0)
        {
            Time2 -= Time.unscaledDeltaTime;
            PlayerData.Instance.TStime2 = (int)Time2;
            timer = itemtimer.itemtimer(Time2);
            spriteTimer[1].fillAmount = Time2 / timerTime2;
            Label_time[1].text = StringManager.Instance.Concat(timer[0].ToString("00"), ":", timer[1].ToString("00"));
            yield return null;
        }
        imsi[1].SetActive(true);
        Time2 = 0;
        PlayerData.Instance.TStime2 = Time2;
        spriteTimer[1].gameObject.SetActive(false);
        Label_time[1].gameObject.SetActive(false);
    }
    IEnumerator C_loop3(ObscuredFloat _time)
    {
        if (Time3 <= 0)
        {
            Time3 = _time - tempSkillTime3;
        }
        ObscuredInt[] timer = { 0, 0 };
        spriteTimer[2].gameObject.SetActive(true);
        Label_time[2].gameObject.SetActive(true);
        Label_time[2].color = new Color(1, 0.78f, 0.67f, 1);
        while (Time3 >= 0)
        {
            Time3 -= Time.unscaledDeltaTime;
            PlayerData.Instance.TStime3 = (int)Time3;
            timer = itemtimer.itemtimer(Time3);
            spriteTimer[2].fillAmount = Time3 / timerTime3;
            Label_time[2].text = StringManager.Instance.Concat(timer[0].ToString("00"), ":", timer[1].ToString("00"));
            yield return null;
        }
        imsi[2].SetActive(true);
        Time3 = 0;
        PlayerData.Instance.TStime3 = Time3;
        spriteTimer[2].gameObject.SetActive(false);
        Label_time[2].gameObject.SetActive(false);
    }

    IEnumerator C_loop2_2()
    {
        // Puts the full cooldown length in TStime2 while the active phase runs; Time2 itself is
        // left as it is.
        PlayerData.Instance.TStime2 = timerTime2;
        // The flag keeps TeamSkill_2 from starting a second phase until this one ends.
        PlayerData.Instance.TeamSkill2Flag = true;
        // The phase lasts 30 s plus the relic bonus, counted in unscaled time, so a paused
        // timeScale does not stop it.
        ObscuredFloat time = 30 + RelicAbility.Instance.Get_Main(15);
        ObscuredInt[] timer = { 0, 0 };
        Label_time[1].gameObject.SetActive(true);
        Label_time[1].color = new Color(1, 1, 0.2f, 1);
        while (time > 0)
        {
            // Setting m_Init ends the phase early; the flag is still cleared and the cooldown
            // still starts.
            if(PlayerData.Instance.m_Init == true)
            {
                break;
            }
            time -= Time.unscaledDeltaTime;
            timer = itemtimer.itemtimer(time);
            Label_time[1].text = StringManager.Instance.Concat(timer[0].ToString("00"), ":", timer[1].ToString("00"));
            yield return null;
        }
        PlayerData.Instance.TeamSkill2Flag = false;
        // If Time2 is 0 or below here, the cooldown starts at 1800 s less the relic reduction; a
        // positive Time2 is resumed instead.
        StartCoroutine(C_loop2(timerTime2));
    }

    IEnumerator C_loop3_2()
    {
        PlayerData.Instance.TStime3 = timerTime3;
        PlayerData.Instance.TeamSkill3Flag = true;
        ObscuredFloat time = 30 + RelicAbility.Instance.Get_Main(13);
        // Skill 3's effect is switched on here and off through AllTeamskill3Off when the phase
        // ends or m_Init breaks it.
        MemoryPool.Instance.CallTemaskill3(true);
        ObscuredInt[] timer = { 0, 0 };
        Label_time[2].gameObject.SetActive(true);
        Label_time[2].color = new Color(1, 1, 0.2f, 1);
        while (time > 0)
        {
            if (PlayerData.Instance.m_Init == true)
            {
                break;
            }
            time -= Time.unscaledDeltaTime;
            timer = itemtimer.itemtimer(time);
            Label_time[2].text = StringManager.Instance.Concat(timer[0].ToString("00"), ":", timer[1].ToString("00"));
            yield return null;
        }
        MemoryPool.Instance.AllTeamskill3Off();
        PlayerData.Instance.TeamSkill3Flag = false;
        StartCoroutine(C_loop3(timerTime3));
    }
    public void TeamShieldOn(ObscuredBool flag)
    {        
            if (flag == true)
            {
                // Shield indices 0 to 4 follow knight, assassin, archer, wizard and doctor; each
                // shows only while that character's LiveFlag is true.
                Shield[0].SetActive(Enemy.Instance.knight.LiveFlag == true);
                Shield[1].SetActive(Enemy.Instance.assassin.LiveFlag == true);
                Shield[2].SetActive(Enemy.Instance.archer.LiveFlag == true);
                Shield[3].SetActive(Enemy.Instance.wizard.LiveFlag == true);
                Shield[4].SetActive(Enemy.Instance.doctor.LiveFlag == true);
            }
            else
            {
                for (ObscuredByte i = 0; i < Shield.Length; ++i)
                {
                    Shield[i].SetActive(false);
                }
            }
    }
    public void Testimsi()
    {
        // Zeroing the times lets each running loop subtract one more frame, drop below 0 and
        // finish on the next check, so all three skills become ready.
        Time1 = 0;
        Time2 = 0;
        Time3 = 0;
    }
}
