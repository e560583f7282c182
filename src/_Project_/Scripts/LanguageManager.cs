/*
 * Lets the player pick one of fifteen display languages, each identified by its Unity
 * SystemLanguage integer code. Show highlights the stored choice. A button click turns the button
 * object's name into a code and, if that code differs from the current one, opens a confirm popup.
 * Confirming updates the highlights, saves the code under "language_idx", sets the localization
 * language to the enum's name and loads the scene "TempScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Highlight images are paired by index with m_Codes, so this array must have no more entries
    /// than m_Codes.
    /// </summary>
    public GameObject[] m_BackImgs = null;

    /// <summary>
    /// Holds a language code, not an array index; it is loaded only in Show, so before that it
    /// stays 0.
    /// </summary>
    ObscuredInt m_SelectedIdx = 0;

    /// <summary>
    /// The order here fixes which highlight image belongs to which language; for example,
    /// m_BackImgs[2] marks English.
    /// </summary>
    ObscuredInt[] m_Codes = new ObscuredInt[]
    {
        (int)SystemLanguage.ChineseSimplified,
        (int)SystemLanguage.ChineseTraditional,
        (int)SystemLanguage.English,
        (int)SystemLanguage.Spanish,
        (int)SystemLanguage.Indonesian,
        (int)SystemLanguage.Russian,
        (int)SystemLanguage.Portuguese,
        (int)SystemLanguage.French,
        (int)SystemLanguage.Japanese,
        (int)SystemLanguage.German,
        (int)SystemLanguage.Korean,
        (int)SystemLanguage.Turkish,
        (int)SystemLanguage.Vietnamese,
        (int)SystemLanguage.Italian,
        (int)SystemLanguage.Thai,
    };

    static LanguageManager m_Instance = null;

    public static LanguageManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    void Awake()
    {
        // Keeps the first instance as the one Instance returns.
        if (m_Instance == null)
        {
            m_Instance = this;
        }

        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        m_SelectedIdx = ObscuredPrefs.GetInt("language_idx");
        for (ObscuredInt i = 0; i < m_BackImgs.Length; i++)
        {
            // Lights only the image whose code equals the stored value; a stored English code
            // lights only index 2.
            m_BackImgs[i].SetActive(m_SelectedIdx == m_Codes[i] ? true : false);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickBtn(GameObject obj)
    {
        // Each button's object name has to be the language's numeric code, which becomes the idx
        // passed on.
        ObscuredInt idx = StringManager.Instance.StringToInteger(obj.name);
        ShowTab(idx);
    }

    void ShowTab(ObscuredInt idx)
    {
        SoundGM.Instance.CallSound_1();

        // Every path through the switch reassigns this, so the device language itself is never
        // used.
        SystemLanguage systemLang = Application.systemLanguage;

        switch (idx)
        {
            case (int)SystemLanguage.Indonesian:
                systemLang = SystemLanguage.Indonesian;
                break;
            case (int)SystemLanguage.English:
                systemLang = SystemLanguage.English;
                break;
            case (int)SystemLanguage.ChineseSimplified:
                systemLang = SystemLanguage.ChineseSimplified;
                break;
            case (int)SystemLanguage.ChineseTraditional:
                systemLang = SystemLanguage.ChineseTraditional;
                break;
            case (int)SystemLanguage.German:
                systemLang = SystemLanguage.German;
                break;
            case (int)SystemLanguage.Spanish:
                systemLang = SystemLanguage.Spanish;
                break;
            case (int)SystemLanguage.French:
                systemLang = SystemLanguage.French;
                break;
            case (int)SystemLanguage.Italian:
                systemLang = SystemLanguage.Italian;
                break;
            case (int)SystemLanguage.Japanese:
                systemLang = SystemLanguage.Japanese;
                break;
            case (int)SystemLanguage.Korean:
                systemLang = SystemLanguage.Korean;
                break;
            case (int)SystemLanguage.Portuguese:
                systemLang = SystemLanguage.Portuguese;
                break;
            case (int)SystemLanguage.Russian:
                systemLang = SystemLanguage.Russian;
                break;
            case (int)SystemLanguage.Thai:
                systemLang = SystemLanguage.Thai;
                break;
            case (int)SystemLanguage.Turkish:
                systemLang = SystemLanguage.Turkish;
                break;
            case (int)SystemLanguage.Vietnamese:
                systemLang = SystemLanguage.Vietnamese;
                break;
            // Any code not listed falls back to English for the displayed language, though the raw
            // code is still what gets saved.
            default:
                systemLang = SystemLanguage.English;
                break;
        }


        // Picking the language that is already selected only plays the sound; no popup appears.
        if (m_SelectedIdx != idx)
        {
            IdleGameManager.Instance.cpopup.SetBtnLabel(
                StringManager.Instance.GetString("popup_btn_yes"),
                StringManager.Instance.GetString("popup_btn_no"),
                string.Empty
            );
            IdleGameManager.Instance.cpopup.Init(
                CPopup.TYPE.SELECT,
                StringManager.Instance.GetString("popup_title_alert"),
                StringManager.Instance.GetString("str_option_language_change"),
                () =>
                {
                    // Yes handler; the lambda captures idx and systemLang from this call.
                    IdleGameManager.Instance.cpopup.Hide();
                    for (ObscuredInt i = 0; i < m_BackImgs.Length; i++)
                    {
                        m_BackImgs[i].SetActive(idx == m_Codes[i] ? true : false);
                    }

                    m_SelectedIdx = idx;
                    // Saves the SystemLanguage code, which Show later compares against m_Codes.
                    ObscuredPrefs.SetInt("language_idx", idx);

                    // Uses the enum name as the localization key, so
                    // SystemLanguage.ChineseSimplified becomes "ChineseSimplified".
                    Localization.language = systemLang.ToString();
                    SceneManager.LoadScene("TempScene");
                },
                () =>
                {
                    // Declining only hides the popup, leaving the selection and saved prefs
                    // unchanged.
                    IdleGameManager.Instance.cpopup.Hide();
                },
                null,
                () =>
                {
                    IdleGameManager.Instance.cpopup.Hide();
                }
            );
        }
    }
}
