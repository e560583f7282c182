/*
 * Holds a character's job, level and a sprite table keyed by string; Eff numbers three states from
 * 0 to 2.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public struct Character
{
    // HomeTeam.ALLOFF 번호
    public enum Eff { DIE = 0, HEAL_IDLE = 1, ATTACK_IDLE = 2 }

    private ObscuredString m_Job;
    private ObscuredInt m_Lv;
    private Dictionary<string, Sprite> m_Parts;

    public ObscuredString JOB { get { return m_Job; } set { m_Job = value; } }
    public ObscuredInt LV { get { return m_Lv; } set { m_Lv = value; } }
    /// <summary>
    /// Copies of this struct share the same Dictionary instance, so changing PARTS entries through
    /// one copy shows in every copy.
    /// </summary>
    public Dictionary<string, Sprite> PARTS { get { return m_Parts; } set { m_Parts = value; } }
}
