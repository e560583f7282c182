/*
 * Mileage is a value struct holding an info string and three obscured integer amounts. Each amount
 * is exposed through a read-write property without validation.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using SimpleJSON;

/// <summary>
/// As a struct, it is copied on assignment, so setting a property on a copy leaves the original
/// unchanged.
/// </summary>
public struct Mileage
{
    private ObscuredString m_Info;
    private ObscuredInt m_Honor;
    private ObscuredInt m_Dia;
    private ObscuredInt m_Powder;

    public ObscuredString INFO
    {
        get { return m_Info; }
        set { m_Info = value; }
    }

    public ObscuredInt HONOR
    {
        get { return m_Honor; }
        set { m_Honor = value; }
    }

    public ObscuredInt DIA
    {
        get { return m_Dia; }
        set { m_Dia = value; }
    }

    public ObscuredInt POWDER
    {
        get { return m_Powder; }
        set { m_Powder = value; }
    }
}
