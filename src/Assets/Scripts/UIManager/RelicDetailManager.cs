/*
 * Shows a popup describing one of three relic categories, chosen by a two-letter code. Awake
 * stores the scene instance in a static field and hides it at once. Callers then reach it through
 * Instance: Show activates the object and fills its labels, sprite and sections through
 * SetContent, and Hide plays a sound and deactivates it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RelicDetailManager : MonoBehaviour 
{
    /// <summary>
    /// Set only in Awake, so Instance returns null until this component's Awake has run, and a
    /// later Awake on another copy replaces it.
    /// </summary>
    private static RelicDetailManager m_Instance = null;
    public static RelicDetailManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    public UILabel m_NameLabel;
    public UISprite m_IconSprite;

    public UILabel m_TitleLabel;
    public UILabel m_TitleLabel2;

    public GameObject m_AccessoryObj;

    public GameObject m_AncientObj;
    public GameObject m_LegendObj;

    public UILabel m_AncientNameLabel;
    public UILabel m_AncientCommentLabel;

    public UILabel m_LegendNameLabel;
    public UILabel m_LegendCommentLabel;
    public UILabel m_LegendLvUpLabel;

    void Awake()
    {
        m_Instance = this;

        // The popup starts inactive, and because Hide calls SoundGM.Instance, SoundGM must already
        // have an instance when this Awake runs.
        this.Hide();
    }

    /// <summary>
    /// Each branch writes every label and turns on exactly one of the three section objects, so
    /// text left from an earlier type is cleared. A code other than AC, AN or LE matches no case
    /// and leaves whatever the previous call displayed.
    /// </summary>
    void SetContent(ObscuredString type)
    {
        // The cast yields the obscured value as a plain string so it can be switched on.
        switch ((string)type)
        {
            case "AC":
                {
                    m_IconSprite.spriteName = "ACC_in_icon ";
                    m_NameLabel.text = CSingleton<StringManager>.Instance.GetString("popup_title_accessary");

                    m_TitleLabel.text = CSingleton<StringManager>.Instance.GetString("str_acc_intro");
                    m_TitleLabel2.text = CSingleton<StringManager>.Instance.GetString("str_acc_intro2");

                    m_AccessoryObj.SetActive(true);

                    m_AncientObj.SetActive(false);
                    m_LegendObj.SetActive(false);

                    m_AncientNameLabel.text = string.Empty;
                    m_AncientCommentLabel.text = string.Empty;
                    m_LegendNameLabel.text = string.Empty;
                    m_LegendCommentLabel.text = string.Empty;
                    m_LegendLvUpLabel.text = string.Empty;
                }
                break;
            case "AN":
                {
                    m_IconSprite.spriteName = "Origin_in_icon";
                    m_NameLabel.text = CSingleton<StringManager>.Instance.GetString("str_relic_menu_ancient");
                    m_TitleLabel.text = CSingleton<StringManager>.Instance.GetString("str_relic_menu_ancient_title");
                    m_TitleLabel2.text = string.Empty;

                    m_AccessoryObj.SetActive(false);

                    m_AncientObj.SetActive(true);
                    m_LegendObj.SetActive(false);

                    // Always shows entry number 1, using its FUNC as a format string whose {0}
                    // receives 40f.
                    AncientRelic ancientRelic = GameDataManager.GetAncientRelicByNo(1);
                    m_AncientNameLabel.text = ancientRelic.NAME;
                    m_AncientCommentLabel.text = string.Format((string)ancientRelic.FUNC, 40f);

                    m_LegendNameLabel.text = string.Empty;
                    m_LegendCommentLabel.text = string.Empty;
                    m_LegendLvUpLabel.text = string.Empty;
                }
                break;
            case "LE":
                {
                    m_IconSprite.spriteName = "Legend_in_icon";
                    m_NameLabel.text = CSingleton<StringManager>.Instance.GetString("str_relic_menu_legend");

                    m_TitleLabel.text = CSingleton<StringManager>.Instance.GetString("str_relic_menu_legend_title");
                    m_TitleLabel2.text = string.Empty;

                    m_AccessoryObj.SetActive(false);

                    m_AncientObj.SetActive(false);
                    m_LegendObj.SetActive(true);

                    LegendRelic legendRelic = GameDataManager.GetLegendRelicByNo(1);
                    m_AncientNameLabel.text = string.Empty;
                    m_AncientCommentLabel.text = string.Empty;

                    m_LegendNameLabel.text = legendRelic.NAME;
                    // The legend entry is fixed at number 1 as well, and its FUNC gets 1 as {0}.
                    m_LegendCommentLabel.text = string.Format((string)legendRelic.FUNC, 1);
                    // The localized format string receives 9.9f as {0} and 99 as {1}.
                    m_LegendLvUpLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_relic_menu_legend_dia"), 9.9f, 99);
                }
                break;
        }
    }

    /// <summary>
    /// The type is not checked here, so an unknown code still makes the popup visible, showing the
    /// previous content.
    /// </summary>
    public void Show(ObscuredString type)
    {
        this.gameObject.SetActive(true);
        SetContent(type);
    }

    public void Hide()
    {
        // The sound plays on every call, including the one made from Awake.
        SoundGM.Instance.CallSound_1();
        this.gameObject.SetActive(false);
    }
}
