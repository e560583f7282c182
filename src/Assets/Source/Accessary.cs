/*
 * Holds one accessory record behind plain get/set properties: numbers, name, parts, ability text
 * and a float value. Only the set number is stored as an anti-cheat ObscuredInt.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Being a struct, a copy read from a collection or passed by value changes alone when set.
/// </summary>
public struct Accessary
{
    private int m_AccNo;
    private ObscuredInt m_SetNo;
    private int m_Price;
    private string m_Name;
    private string m_Parts;
    private float m_Values;
    private string m_Ability;

    public int ACC_NO { get { return m_AccNo; } set { m_AccNo = value; } }
    public ObscuredInt SET_NO { get { return m_SetNo; } set { m_SetNo = value; } }
    public int PRICE { get { return m_Price; } set { m_Price = value; } }
    public string NAME { get { return m_Name; } set { m_Name = value; } }
    public string PARTS { get { return m_Parts; } set { m_Parts = value; } }
    public float VALUES { get { return m_Values; } set { m_Values = value; } }
    public string ABILITY { get { return m_Ability; } set { m_Ability = value; } }
}
