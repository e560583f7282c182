/*
 * A value record for one costume: two numbers, then name, ability, price, path, stand and date,
 * all held as obscured types.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct Costume
{
    private ObscuredInt m_IdxNo;
    private ObscuredInt m_BitNo;
    private ObscuredString m_Name;
    private ObscuredString m_Ability;
    private ObscuredString m_Price;
    private ObscuredString m_Path;
    private ObscuredString m_Stand;
    private ObscuredString m_Date;

    /// <summary>
    /// Because Costume is a struct, setting a property on a copy (for example one read from a list)
    /// leaves the stored original unchanged.
    /// </summary>
    public ObscuredInt NO { get { return m_IdxNo; } set { m_IdxNo = value; } }
    public ObscuredInt BIT_NO { get { return m_BitNo; } set { m_BitNo = value; } }
    public ObscuredString NAME { get { return m_Name; } set { m_Name = value; } }
    public ObscuredString ABILITY { get { return m_Ability; } set { m_Ability = value; } }
    /// <summary>
    /// Price is held as a string rather than a number.
    /// </summary>
    public ObscuredString PRICE { get { return m_Price; } set { m_Price = value; } }
    public ObscuredString PATH { get { return m_Path; } set { m_Path = value; } }
    public ObscuredString STAND { get { return m_Stand; } set { m_Stand = value; } }
    public ObscuredString DATE { get { return m_Date; } set { m_Date = value; } }
}
