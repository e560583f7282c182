using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that builds the character's main score from relic levels, ability bonuses, class
/// passives and a percentage multiplier.
/// </summary>
public class CharInfo : CSingleton<CharInfo>
{
    //캐릭터 메인 점수
    private ObscuredFloat m_MainValue = 0.0f;
    //더쉬운방법 옵션 1번 계산점수
    private ObscuredFloat m_Relic1Value = 0.0f;
    //더쉬운방법 옵션 4번 계산점수
    private ObscuredFloat m_Relic4Value = 0.0f;
    /// <summary>
    /// Recomputes everything from zero on each call. The result is the score times 100, rounded, so
    /// 1.2345 returns 123. Passives are added before the level-5 multiplier, so it scales them too.
    /// </summary>
    public ObscuredFloat KeyPlus()
    {
        //캐릭터 메인 점수
        m_MainValue = 0.0f;
        //더쉬운방법 옵션 1번 계산점수
        m_Relic1Value = CSingleton<PlayerData>.Instance.Relic1 * 0.1f;

        //더쉬운방법 1레벨이상 보너스 (50레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic1 >= 50)
        {
            // The level checks are separate ifs, not else-if, so bonuses stack: level 50 gets all
            // five, and level 12 gets "S" and "K".
            m_Relic1Value += CSingleton<AccAbility>.Instance.Get_Ability("D", 50);
        }
        //더쉬운방법 1레벨이상 보너스 (40레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic1 >= 40)
        {
            m_Relic1Value += CSingleton<AccAbility>.Instance.Get_Ability("W", 50);
        }
        //더쉬운방법 1레벨이상 보너스 (25레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic1 >= 25)
        {
            m_Relic1Value += CSingleton<AccAbility>.Instance.Get_Ability("A", 50);
        }
        //더쉬운방법 1레벨이상 보너스 (10레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic1 >= 10)
        {
            m_Relic1Value += CSingleton<AccAbility>.Instance.Get_Ability("S", 50);
        }
        //더쉬운방법 1레벨이상 보너스 (5레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic1 >= 5)
        {
            m_Relic1Value += CSingleton<AccAbility>.Instance.Get_Ability("K", 50);
        }
        //기본점수 1번 점수 계산
        m_MainValue += m_Relic1Value;

        //승리의 외침 점수 계산
        m_Relic4Value = CSingleton<PlayerData>.Instance.Relic4 * 0.05f;

        //승리의 외침 보너스점수 (20레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic4 >= 20)
        {
            m_Relic4Value += CSingleton<AccAbility>.Instance.Get_Ability("D", 48);
        }
        //승리의 외침 보너스점수 (15레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic4 >= 15)
        {
            m_Relic4Value += CSingleton<AccAbility>.Instance.Get_Ability("W", 48);
        }
        //승리의 외침 보너스점수 (10레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic4 >= 10)
        {
            m_Relic4Value += CSingleton<AccAbility>.Instance.Get_Ability("A", 48);
        }
        //승리의 외침 보너스점수 (7레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic4 >= 7)
        {
            m_Relic4Value += CSingleton<AccAbility>.Instance.Get_Ability("S", 48);
        }
        //승리의 외침 보너스점수 (3레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic4 >= 3)
        {
            // After these bonuses, the Relic1 total is multiplied by this total and added again,
            // so the main score gains r1 * (1 + r4). For example, r1 = 2 and r4 = 0.5 give 3.
            m_Relic4Value += CSingleton<AccAbility>.Instance.Get_Ability("K", 48);
        }
        //승리의 외침 계산수치 계산
        m_Relic1Value *= m_Relic4Value;
        //기본점수 1번 점수 + 승리의 외침 점수 합
        m_MainValue += m_Relic1Value;

        //전설의 야성 점수 계산 = (스테이지/100) * 전설의 야성레벨 * 0.01
        ObscuredFloat m_Relic5Value = (int)(CSingleton<PlayerData>.Instance.Stage / 100);
        // The stage count is cut to whole hundreds first. Stage 250 with Relic5 at 10 gives 2 * 10
        // * 0.01 = 0.2, and any stage below 100 gives 0.
        m_Relic5Value = CSingleton<PlayerData>.Instance.Relic5 * m_Relic5Value;
        m_Relic5Value *= 0.01f;
        //전설의 야성 보너스점수 (20레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic5 >= 20)
        {
            m_Relic5Value += CSingleton<AccAbility>.Instance.Get_Ability("D", 49);
        }
        //전설의 야성 보너스점수 (15레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic5 >= 15)
        {
            m_Relic5Value += CSingleton<AccAbility>.Instance.Get_Ability("W", 49);
        }
        //전설의 야성 보너스점수 (10레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic5 >= 10)
        {
            m_Relic5Value += CSingleton<AccAbility>.Instance.Get_Ability("A", 49);
        }
        //전설의 야성 보너스점수 (7레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic5 >= 7)
        {
            m_Relic5Value += CSingleton<AccAbility>.Instance.Get_Ability("S", 49);
        }
        //전설의 야성 보너스점수 (3레벨 전)계산
        if (CSingleton<PlayerData>.Instance.Relic5 >= 3)
        {
            m_Relic5Value += CSingleton<AccAbility>.Instance.Get_Ability("K", 49);
        }

        //캐릭터 메인 점수 + 전설의 야성 점수 합
        m_MainValue += m_Relic5Value;

        // 전사 패시브 점수 합
        m_MainValue += Enemy.Instance.knight.PassiveK3();
        // 암살자 패시브 점수 합
        m_MainValue += Enemy.Instance.assassin.PassiveS4();
        // 궁수 패시브 점수 합
        m_MainValue += Enemy.Instance.archer.PassiveA2();
        // 법사 패시브 점수 합
        m_MainValue += Enemy.Instance.wizard.PassiveW5();
        // 의사 패시브 점수 합
        m_MainValue += Enemy.Instance.doctor.PassiveD5();

        //영혼석 계산
        if (CSingleton<DataManager>.Instance.m_AncientLvList[5] > 0) m_MainValue += m_MainValue * ((int)CSingleton<DataManager>.Instance.m_AncientLvList[5] * 0.02f);

        //최종 계산 후 소수점 없애는 반올림 작업
        m_MainValue *= 100;
        // Mathf.Round sends exact halves to the even integer, so 0.5 becomes 0 and 1.5 becomes 2.
        m_MainValue = Mathf.Round(m_MainValue);
        
        return m_MainValue;
    }
}
