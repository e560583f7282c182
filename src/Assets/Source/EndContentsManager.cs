/*
 * Shows the end-of-content panel and sets its title logo from the current Localization language.
 * Awake publishes the component as a static instance, and Hide closes the panel and moves the
 * story on.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class EndContentsManager : MonoBehaviour
{
    private static EndContentsManager instance = null;
    [SerializeField] private UI2DSprite m_LogoImage;

    /// <summary>
    /// Null until some instance's Awake has run. If more than one instance exists, the last one to
    /// wake replaces the earlier ones.
    /// </summary>
    public static EndContentsManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        ObscuredString language = Localization.language;

        // These ten languages have no title image of their own and use the English one.
        if (CSingleton<StringManager>.Instance.Compare(language, "French") ||
            CSingleton<StringManager>.Instance.Compare(language, "German") ||
            CSingleton<StringManager>.Instance.Compare(language, "Indonesian") ||
            CSingleton<StringManager>.Instance.Compare(language, "Italian") ||
            CSingleton<StringManager>.Instance.Compare(language, "Portuguese") ||
            CSingleton<StringManager>.Instance.Compare(language, "Russian") ||
            CSingleton<StringManager>.Instance.Compare(language, "Spanish") ||
            CSingleton<StringManager>.Instance.Compare(language, "Thai") ||
            CSingleton<StringManager>.Instance.Compare(language, "Turkish") ||
            CSingleton<StringManager>.Instance.Compare(language, "Vietnamese"))
        {
            language = "English";
        }

        // The path is "Image/title_" plus the language, e.g. "Image/title_English". Resources.Load
        // returns null if no such sprite exists, and the logo is then left empty.
        Sprite logo = (Sprite)Resources.Load(CSingleton<StringManager>.Instance.Concat("Image/", CSingleton<StringManager>.Instance.Concat("title_",language)), typeof(Sprite));
        m_LogoImage.sprite2D = logo;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // The panel is deactivated first, then the story advances as if its next button had been
        // clicked.
        StorySpriteManager.Instance.OnClickNextBtn();
    }
}
