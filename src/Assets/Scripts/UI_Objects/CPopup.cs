/*
 * A single dialog reused for every alert: callers set button labels with SetBtnLabel, then Init
 * fills title and message, stores the callbacks and shows the buttons for the type. Every button
 * click hides the dialog before its stored callback runs.
 */
using System;
using UnityEngine;

// 공용 팝업: SELECT(예/아니오) 또는 CONFIRM(확인)
public class CPopup : MonoBehaviour
{
    public enum TYPE { SELECT, CONFIRM }

    [SerializeField] private UISprite m_Window = null;
    [SerializeField] private UILabel m_Title = null;
    public UILabel _msg = null;

    [SerializeField] private GameObject m_YesBtn = null;
    [SerializeField] private GameObject m_NoBtn = null;
    [SerializeField] private GameObject m_OkBtn = null;
    [SerializeField] private GameObject m_CloseBtn = null;
    [SerializeField] private UILabel m_YesLabel = null;
    [SerializeField] private UILabel m_NoLabel = null;
    [SerializeField] private UILabel m_OkLabel = null;

    public bool _isActive = false;

    private Action m_OnYes;
    private Action m_OnNo;
    private Action m_OnOk;
    private Action m_OnClose;

    void Awake()
    {
        // Hidden from the start, so the dialog appears only through Init.
        Hide();
    }

    public void SetWidget(int width, int height)
    {
        m_Window.width = width;
        m_Window.height = height;
    }

    /// <summary>
    /// Labels persist across Init calls, so a caller that skips this shows the previous caller's
    /// text.
    /// </summary>
    public void SetBtnLabel(string yes, string no, string ok = null)
    {
        m_YesLabel.text = yes;
        m_NoLabel.text = no;
        m_OkLabel.text = ok;
    }

    public void Init(TYPE type, string title, string msg, Action onYes, Action onNo, Action onOk, Action onClose = null)
    {
        m_Title.text = title;
        _msg.text = msg;
        m_OnYes = onYes;
        m_OnNo = onNo;
        m_OnOk = onOk;
        m_OnClose = onClose;

        m_YesBtn.SetActive(type == TYPE.SELECT);
        m_NoBtn.SetActive(type == TYPE.SELECT);
        m_OkBtn.SetActive(type == TYPE.CONFIRM);
        // The close button appears only when an onClose action is given.
        m_CloseBtn.SetActive(onClose != null);

        // _isActive tracks visibility: Init sets it, Hide clears it.
        _isActive = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        _isActive = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A button with no stored action just hides the popup.
    /// </summary>
    public void OnClickYesBtn() { Click(m_OnYes); }
    public void OnClickNoBtn() { Click(m_OnNo); }
    public void OnClickOkBtn() { Click(m_OnOk); }
    public void OnClickCloseBtn() { Click(m_OnClose); }

    // 먼저 닫고 콜백 호출 (콜백이 팝업을 다시 열 수 있음)
    private void Click(Action action)
    {
        Hide();
        if (action != null)
        {
            action();
        }
    }
}
