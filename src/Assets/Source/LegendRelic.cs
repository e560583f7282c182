/*
 * A value record for one legend relic: number, name, function text and two prices. The key price
 * is a double, while the diamond price is an int.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public struct LegendRelic
{
    private ObscuredInt m_No;
    private ObscuredString m_Name;
    private ObscuredString m_Func;
    private ObscuredDouble m_PriceKey;
    private ObscuredInt m_PriceDia;

    public ObscuredInt NO { get { return m_No; } set { m_No = value; } }
    public ObscuredString NAME { get { return m_Name; } set { m_Name = value; } }
    public ObscuredString FUNC { get { return m_Func; } set { m_Func = value; } }
    public ObscuredDouble PRICEKEY { get { return m_PriceKey; } set { m_PriceKey = value; } }
    public ObscuredInt PRICEDIA { get { return m_PriceDia; } set { m_PriceDia = value; } }
}
