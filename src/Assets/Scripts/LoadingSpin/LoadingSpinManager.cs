/*
 * Keeps one spinner object that survives scene loads and rotates its icon only while shown. Show
 * and Hide set the flag and the GameObject's active state together, and Awake hides it at startup.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class LoadingSpinManager : MonoBehaviour
{
    public UISprite m_SpinIcon = null;
    static LoadingSpinManager m_Instance = null;
    public ObscuredBool m_IsActive = false;
    ObscuredFloat m_Speed = 20;
    public static LoadingSpinManager Instance
    {
        get
        {
            return m_Instance;
        }
    }
    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        DontDestroyOnLoad(this);

        Hide();
    }
    void Update()
    {
        if(m_IsActive)
        {
            // At the speed of 20 the icon turns 200 degrees per second in the negative Z
            // direction, whatever the frame rate.
            m_SpinIcon.transform.Rotate(0, 0, -10 * Time.deltaTime * m_Speed);
        }
    }
    public void Show()
    {
        m_IsActive = true;
        gameObject.SetActive(m_IsActive);       
    }
    public void Hide()
    {
        m_IsActive = false;
        gameObject.SetActive(m_IsActive);
    }
}
