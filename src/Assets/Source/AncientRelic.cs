public struct AncientRelic
{
    private int m_No;
    private string m_Name;
    private string m_Func;
    private float m_Increase;
    private int m_Price;

    public int NO { get { return m_No; } set { m_No = value; } }
    public string NAME { get { return m_Name; } set { m_Name = value; } }
    public string FUNC { get { return m_Func; } set { m_Func = value; } }
    public float INCREASE { get { return m_Increase; } set { m_Increase = value; } }
    public int PRICE { get { return m_Price; } set { m_Price = value; } }
}
