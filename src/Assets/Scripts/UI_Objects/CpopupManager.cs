using UnityEngine;

// 화면마다 쓸 CPopup 을 만들어 준다
public class CpopupManager : MonoBehaviour
{
    public static CpopupManager Instance = null;

    void Awake()
    {
        Instance = this;
    }

    public CPopup Call()
    {
        GameObject popupObj = NGUITools.AddChild(gameObject, Resources.Load("Prefab/Common/Popup") as GameObject);
        return popupObj.GetComponent<CPopup>();
    }
}
