/*
 * Holds an armor record's level, power and set as ObscuredFloat values, plus one plain string,
 * each behind a get/set property.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct ArmorData
{
    private ObscuredFloat m_Lv;
    private ObscuredFloat m_Power;
    private ObscuredFloat m_Set;
    private string m_Free;

    public ObscuredFloat Lv { get { return m_Lv; } set { m_Lv = value; } }
    public ObscuredFloat Power { get { return m_Power; } set { m_Power = value; } }
    public ObscuredFloat Set { get { return m_Set; } set { m_Set = value; } }
    public string Free { get { return m_Free; } set { m_Free = value; } }
}
