/*
 * Sound front end that callers reach through Instance: each Call method passes a fixed clip name
 * to Play or PlayBgm, but both have empty bodies, so the calls have no audible effect. Mute only
 * records a flag, and SoundOFF, CallItem and CallItemOff do nothing.
 */
using UnityEngine;

// 효과음 / 배경음. 소리 엔진이 없으니 아무 소리도 내지 않는다
public class SoundGM : MonoBehaviour
{
    private static SoundGM instance = null;
    public static SoundGM Instance
    {
        get { return instance; }
    }

    public bool m_Mute = false;         // 옵션 "SoundFlag"

    void Awake()
    {
        instance = this;
    }

    private void Play(string clip)
    {
    }

    private void PlayBgm(string clip)
    {
    }

    /// <summary>
    /// Stores the flag only; nothing in this class reads m_Mute.
    /// </summary>
    public void Mute(bool flag) { m_Mute = flag; }

    // 재생 중인 효과음을 멈춘다 (all 이면 배경음도)
    public void SoundOFF(bool all)
    {
    }

    public void CallItemOff() { }
    public void CallItem() { }

    /// <summary>
    /// Background music goes through PlayBgm and effects through Play; the clip name is the only
    /// argument either takes.
    /// </summary>
    public void CallBmgNormal() { PlayBgm("BgmNormal"); }
    public void CallBmgBoss() { PlayBgm("BgmBoss"); }

    public void CallSound_1() { Play("Sound_1"); }
    public void CallSound_2() { Play("Sound_2"); }
    public void CallSound_3() { Play("Sound_3"); }
    public void CallEF8() { Play("EF8"); }
    public void CallFatal() { Play("Fatal"); }
    public void CallPetskill() { Play("Petskill"); }
    public void CallBtn_Skill() { Play("Btn_Skill"); }
    public void CallTeamskill_1() { Play("Teamskill_1"); }
    public void CallTeamskill_23() { Play("Teamskill_23"); }

    /// <summary>
    /// Each letter-suffixed group uses the same five kinds of clip (Attak, Skill, SkillHit,
    /// HitChar, Die), except the A group, which has two SkillHit clips.
    /// </summary>
    public void CallAttak_K() { Play("Attak_K"); }
    public void CallSkill_K() { Play("Skill_K"); }
    public void CallSkillHit_K() { Play("SkillHit_K"); }
    public void CallHitChar_K() { Play("HitChar_K"); }
    public void CallDie_K() { Play("Die_K"); }

    public void CallAttak_S() { Play("Attak_S"); }
    public void CallSkill_S() { Play("Skill_S"); }
    // 스킬 동안 이어지는 소리: true 로 시작, false 로 멈춤
    public void CallSkillHit_S(bool on)
    {
        // With on false the method does nothing, since no stop path exists here.
        if (on) Play("SkillHit_S");
    }
    public void CallHitChar_S() { Play("HitChar_S"); }
    public void CallDie_S() { Play("Die_S"); }

    public void CallAttak_A() { Play("Attak_A"); }
    public void CallSkill_A() { Play("Skill_A"); }
    public void CallSkillHit_Aa() { Play("SkillHit_Aa"); }
    public void CallSkillHit_Ab() { Play("SkillHit_Ab"); }
    public void CallHitChar_A() { Play("HitChar_A"); }
    public void CallDie_A() { Play("Die_A"); }

    public void CallAttak_W() { Play("Attak_W"); }
    public void CallSkill_W() { Play("Skill_W"); }
    public void CallSkillHit_W() { Play("SkillHit_W"); }
    public void CallHitChar_W() { Play("HitChar_W"); }
    public void CallDie_W() { Play("Die_W"); }

    public void CallAttak_D() { Play("Attak_D"); }
    public void CallSkill_D() { Play("Skill_D"); }
    public void CallSkillHit_D() { Play("SkillHit_D"); }
    public void CallHitChar_D() { Play("HitChar_D"); }
    public void CallDie_D() { Play("Die_D"); }
}
