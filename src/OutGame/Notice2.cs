/*
 * Keeps a scene-wide instance whose methods activate windows and the relic detail panel when
 * called from UI events.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Notice2 : MonoBehaviour
{

    static Notice2 instance = null;
    public static Notice2 Instance { get { return instance; } }

    private void Awake()
    {
        instance = this;
    }

    [SerializeField] GameObject Window_1;
    [SerializeField] GameObject Window_2;
    [SerializeField] GameObject ReBuy1;
    [SerializeField] GameObject ReBuy2;
    public GameObject m_DetailRelic;

    public void Window_1_Open() { Window_1.SetActive(true); }
    public void Window_2_Open() { Window_2.SetActive(true); }
    /// <summary>
    /// Shows ReBuy1 and leaves Window_1 as it is; Window_2_Off does the same with ReBuy2.
    /// </summary>
    public void Window_1_Off() { ReBuy1.SetActive(true); }
    public void Window_2_Off() { ReBuy2.SetActive(true); }

    public void OnClickDetailRelic()
    {
        m_DetailRelic.SetActive(true);
    }
}
