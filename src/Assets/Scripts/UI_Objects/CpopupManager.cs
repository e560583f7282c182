/*
 * Keeps the last awakened instance as Instance. Each Call loads the popup prefab from Resources,
 * adds a new copy under this object and returns its CPopup component.
 */
using UnityEngine;

// 화면마다 쓸 CPopup 을 만들어 준다
public class CpopupManager : MonoBehaviour
{
    private static CpopupManager instance = null;
    public static CpopupManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public CPopup Call()
    {
        GameObject popupObj = NGUITools.AddChild(gameObject, Resources.Load("Prefab/Common/Popup") as GameObject);
        return popupObj.GetComponent<CPopup>();
    }
}
