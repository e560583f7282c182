/*
 * A value record for one monster: number, name, image path, place, reward, dropped material number
 * and drop count. Unlike the other records, it uses plain int and string.
 */
using UnityEngine;

public struct Monster 
{
    private int m_No;
    private string m_Name;
    private string m_ImgPath;
    private string m_Place;
    private int m_Reward;
    private int m_Material;
    private string m_Material_Cnt;

    public int NO { get { return m_No; } set { m_No = value; } }
    public string NAME { get { return m_Name; } set { m_Name = value; } }
    /// <summary>
    /// PATH reads and writes the image-path field.
    /// </summary>
    public string PATH { get { return m_ImgPath; } set { m_ImgPath = value; } }
    public string PLACE { get { return m_Place; } set { m_Place = value; } }
    public int REWARD { get { return m_Reward; } set { m_Reward = value; } }
    public int DROP_MATERIAL { get { return m_Material; } set { m_Material = value; } }
    /// <summary>
    /// The drop count is stored as a string, not an int.
    /// </summary>
    public string DROP_MATERIAL_CNT { get { return m_Material_Cnt; } set { m_Material_Cnt = value; } }
}
