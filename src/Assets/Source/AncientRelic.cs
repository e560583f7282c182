/*
 * Holds one relic record behind get/set properties: number, name, function text, increase amount
 * and price. Every field is stored in the anti-cheat library's obscured types.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct AncientRelic
{
    private ObscuredInt m_No;
    private ObscuredString m_Name;
    private ObscuredString m_Func;
    private ObscuredFloat m_Increase;
    private ObscuredInt m_Price;

    public ObscuredInt NO { get { return m_No; } set { m_No = value; } }
    public ObscuredString NAME { get { return m_Name; } set { m_Name = value; } }
    public ObscuredString FUNC { get { return m_Func; } set { m_Func = value; } }
    public ObscuredFloat INCREASE { get { return m_Increase; } set { m_Increase = value; } }
    public ObscuredInt PRICE { get { return m_Price; } set { m_Price = value; } }
}
