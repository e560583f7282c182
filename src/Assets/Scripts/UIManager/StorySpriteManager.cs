/*
 * Steps through a story one page at a time: SetSprite starts at page 1, each Next click advances
 * until no text exists for the next key, then hides the story object and runs the end callback
 * once.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 스토리 (시놉시스) 보기 : 장면 n 은 그림 Image/Story/{id}_{n} 과 글 {id}_{n}, 다음 글이 없으면 끝.
/// </summary>
public class StorySpriteManager : MonoBehaviour
{
    private static StorySpriteManager m_Instance = null;
    public static StorySpriteManager Instance
    {
        get { return m_Instance; }
    }

    [SerializeField] UI2DSprite m_Sprite;
    [SerializeField] UILabel m_Text;

    ObscuredString m_StoryId = string.Empty;
    ObscuredInt m_Page = 0;
    Action m_OnEnd;

    void Awake()
    {
        m_Instance = this;
    }

    public void SetSprite(ObscuredString storyId, Action onEnd)
    {
        m_StoryId = storyId;
        m_OnEnd = onEnd;
        m_Page = 1;
        ShowPage();
    }

    public void OnClickNextBtn()
    {
        m_Page++;
        if (HasPage(m_Page))
        {
            ShowPage();
            return;
        }

        IdleGameManager.Instance.m_SynopStory.gameObject.SetActive(false);

        Action callback = m_OnEnd;
        // Cleared before calling, so a callback that starts another story keeps its new end
        // action.
        m_OnEnd = null;
        if (callback != null)
            callback();
    }

    string PageKey(ObscuredInt page)
    {
        return CSingleton<StringManager>.Instance.Concat(m_StoryId, "_", page.ToString());
    }

    ObscuredBool HasPage(ObscuredInt page)
    {
        string key = PageKey(page);
        // GetString returns the key itself when it is missing, so an unchanged key means the page
        // does not exist.
        return !CSingleton<StringManager>.Instance.Compare(CSingleton<StringManager>.Instance.GetString(key), key);
    }

    void ShowPage()
    {
        string key = PageKey(m_Page);
        m_Sprite.sprite2D = Resources.Load(CSingleton<StringManager>.Instance.Concat("Image/Story/", key), typeof(Sprite)) as Sprite;
        // For id "a", page 2 uses key "a_2" for both the text and the image under Image/Story/;
        // missing text shows empty.
        m_Text.text = HasPage(m_Page) ? CSingleton<StringManager>.Instance.GetString(key) : string.Empty;
    }
}
