/*
 * A value record for one material: number, name, image, system number, and lists of condition and
 * comment strings.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public struct Materials
{
    private ObscuredInt m_No;
    private ObscuredString m_Name;
    private ObscuredString m_Image;
    private List<ObscuredString> m_Condition;
    private List<ObscuredString> m_Comment;
    private ObscuredInt m_SysNo;

    public ObscuredInt NO { get { return m_No; } set { m_No = value; } }
    public ObscuredString NAME { get { return m_Name; } set { m_Name = value; } }
    public ObscuredString IMAGE { get { return m_Image; } set { m_Image = value; } }
    /// <summary>
    /// The lists are null in a default instance until assigned, and copies of the struct share the
    /// same list objects.
    /// </summary>
    public List<ObscuredString> CONDITION { get { return m_Condition; } set { m_Condition = value; } }
    public List<ObscuredString> COMMENT { get { return m_Comment; } set { m_Comment = value; } }
    public ObscuredInt SYSNO { get { return m_SysNo; } set { m_SysNo = value; } }
}
