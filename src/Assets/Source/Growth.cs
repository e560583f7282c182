/*
 * A value record of a player's growth figures: highest stage and four point counters. Each is zero
 * in a default instance.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct Growth
{
    private ObscuredInt m_Stage;
    private ObscuredInt m_Honor;
    private ObscuredInt m_Dia;
    private ObscuredInt m_Powder;
    private ObscuredInt m_Buff;

    public ObscuredInt STAGE { get { return m_Stage; } set { m_Stage = value; } } // 최고 스테이지
    public ObscuredInt HONOR { get { return m_Honor; } set { m_Honor = value; } } // 명예 포인트
    public ObscuredInt DIA { get { return m_Dia; } set { m_Dia = value; } } // 다이아 포인트
    public ObscuredInt POWDER { get { return m_Powder; } set { m_Powder = value; } } // 결정 포인트
    public ObscuredInt BUFF { get { return m_Buff; } set { m_Buff = value; } } // 버프 포인트
}
