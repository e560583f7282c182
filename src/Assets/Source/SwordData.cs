/*
 * SwordData holds five float stats for a sword. SwordIngredient lists what an upgrade needs: a
 * level cap, a diamond price, and material numbers with their counts.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct SwordData
{
    // 강화 레벨
    private ObscuredFloat m_Lv;
    // 공격력
    private ObscuredFloat m_power;
    // 크리티컬
    private ObscuredFloat m_critical;
    // 세트 아이템 강화
    private ObscuredFloat m_set;
    // 유물 발견 확률
    private ObscuredFloat m_rate;

    public ObscuredFloat Lv { get { return m_Lv; } set { m_Lv = value; } }
    public ObscuredFloat Power { get { return m_power; } set { m_power = value; } }
    public ObscuredFloat Critical { get { return m_critical; } set { m_critical = value; } }
    public ObscuredFloat Set { get { return m_set; } set { m_set = value; } }
    public ObscuredFloat Rate { get { return m_rate; } set { m_rate = value; } }
}

/// <summary>
/// This is a class, unlike the records above, so every holder of a reference sees the same arrays.
/// </summary>
public class SwordIngredient
{
    // 재료 최대 가능 강화 수치
    private ObscuredInt m_lv;
    // 가격
    private ObscuredInt m_dia;
    // 재료 아이템 번호
    private ObscuredInt[] m_number = new ObscuredInt[4];
    // 재료 아이템 갯수
    private ObscuredInt[] m_count = new ObscuredInt[4];

    public ObscuredInt Lv { get { return m_lv; } set { m_lv = value; } }
    public ObscuredInt Dia { get { return m_dia; } set { m_dia = value; } }
    public ObscuredInt[] Number { get { return m_number; } set { m_number = value; } }
    public ObscuredInt[] Count { get { return m_count; } set { m_count = value; } }
}
