/*
 * Holds one relic's data as returned by RelicAbility.Get_RelicInfo. As a struct, it is returned as
 * a copy, so setting a property changes only that copy.
 */
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 유물 정보 (RelicAbility.Get_RelicInfo)
/// </summary>
public struct RelicInfo
{
    private int m_Number;
    private int m_PrintLv;
    private ObscuredInt m_MaxLv;
    private bool m_MaxFlag;
    private string m_RelicName;
    private ObscuredInt m_TotalDia;
    private string m_ImgName;

    public int Number { get { return m_Number; } set { m_Number = value; } }            // 진화 횟수
    /// <summary>
    /// Added to Number to form the relic level that Relic.GetLv and the collection cell use; 0 in
    /// both means the relic is not owned.
    /// </summary>
    public int PrintLv { get { return m_PrintLv; } set { m_PrintLv = value; } }
    public ObscuredInt MaxLv { get { return m_MaxLv; } set { m_MaxLv = value; } }
    public bool MaxFlag { get { return m_MaxFlag; } set { m_MaxFlag = value; } }
    public string RelicName { get { return m_RelicName; } set { m_RelicName = value; } }
    public ObscuredInt TotalDia { get { return m_TotalDia; } set { m_TotalDia = value; } } // 진화에 쓴 다이아
    public string ImgName { get { return m_ImgName; } set { m_ImgName = value; } }
}
