/*
 * Loads the player's mail from the server and shows it as a list whose rows are PostItemManager
 * components. On enable, when DataManager.m_PostActive is set, the list is cleared, refilled from
 * the post_list JSON array, and bound to the list view. When a row reports a receive, its POST_NO
 * is sent as an open request. On success, a confirm popup appears, and both of its buttons mark
 * that entry's OPEN_FLAG "Y" and reset the list view. Disabling clears m_PostActive and unhooks
 * the list view delegates.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One mail entry as parsed from the server, with every field held as an anti-cheat obscured value.
/// Because this is a struct, list elements must be copied out, changed and written back.
/// </summary>
public struct PostStruct
{
    public ObscuredInt POST_NO
    {
        get { return m_PostNo; }
        set { m_PostNo = value; }
    }

    public ObscuredInt ITEM_CODE
    {
        get { return m_ItemCode; }
        set { m_ItemCode = value; }
    }

    public ObscuredDouble COUNT
    {
        get { return m_Count; }
        set { m_Count = value; }
    }

    public ObscuredString OPEN_FLAG
    {
        get { return m_OpenFlag; }
        set { m_OpenFlag = value; }
    }
    public ObscuredString GET_TIME
    {
        get { return m_GetTime; }
        set { m_GetTime = value; }
    }
    public ObscuredInt DIFF_DAY
    {
        get { return m_DiffDay; }
        set { m_DiffDay = value; }
    }

    private ObscuredInt     m_PostNo;
    private ObscuredInt     m_ItemCode;
    private ObscuredDouble  m_Count;
    private ObscuredString  m_OpenFlag;
    private ObscuredString  m_GetTime;
    private ObscuredInt     m_DiffDay;
}

public class PostManager : MonoBehaviour
{
    public CUIListView m_ListView;
    [SerializeField]GameObject m_MainObj = null;

    /// <summary>
    /// Filled only by appending in SetNetwork, so OnEnable clears it first to avoid duplicate
    /// entries when the window reopens.
    /// </summary>
    private List<PostStruct> m_PostList = new List<PostStruct>();

    /// <summary>
    /// The main content stays hidden until data arrives. If m_PostActive is false, nothing is
    /// requested and it stays hidden.
    /// </summary>
    private void OnEnable()
    {
        m_MainObj.SetActive(false);
        if (CSingleton<DataManager>.Instance.m_PostActive)
        {
            if(m_PostList.Count > 0)
            {
                m_PostList.Clear();
            }
            SetNetwork();
            IdleGameManager.Instance.InActivePostIcon();
        }
    }

    /// <summary>
    /// The delegates are nulled because SetListView adds handlers with +=; otherwise each enable
    /// would stack another update handler.
    /// </summary>
    private void OnDisable()
    {
        if (CSingleton<DataManager>.Instance.m_PostActive)
        {
            CSingleton<DataManager>.Instance.m_PostActive = false;
        }

        m_ListView.OnUpdateItem = null;
        m_ListView.OnGetItemCount = null;
    }

    private void SetNetwork()
    {
        WWWForm postDate = new WWWForm();
        postDate.AddField("user_id", CSingleton<PlayerData>.Instance.id);
        // A null response or an error adds nothing and never reaches SetListView, so m_MainObj
        // stays hidden.
        CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/post/get_user_post.php", postDate, (WWW www) =>
        {
            if (www != null && www.error == null)
            {
                SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(www.text);
                
                // Each post_list element becomes one entry; the JSON field open_update feeds
                // GET_TIME and day feeds DIFF_DAY.
                for (int i = 0; i < n["post_list"].Count; ++i)
                {
                    PostStruct temp = new PostStruct();
                    temp.POST_NO = n["post_list"][i]["post_id"].AsInt;
                    temp.ITEM_CODE = n["post_list"][i]["item_code"].AsInt;
                    temp.COUNT = n["post_list"][i]["cnt"].AsDouble;
                    temp.OPEN_FLAG = n["post_list"][i]["open_flag"].Value;
                    temp.GET_TIME = n["post_list"][i]["open_update"].Value;
                    temp.DIFF_DAY = n["post_list"][i]["day"].AsInt;
                    m_PostList.Add(temp);
                }
                SetListView();
            }
        },IdleGameManager.Instance.cpopup, true, true);
    }

    private void SetListView()
    {
        m_MainObj.SetActive(true);
        // Called by the list view for a row with its index; idx is captured so the server reply
        // updates the matching list entry.
        System.Action<int, UnityEngine.GameObject> callback = (idx, obj) =>
        {
            PostItemManager item = obj.GetComponent<PostItemManager>();
            // Despite its name, item_index receives POST_NO from PostItemManager.
            item.SetData(m_PostList[idx], idx, (item_index) =>
            {
                WWWForm openPost = new WWWForm();
                openPost.AddField("user_id", CSingleton<PlayerData>.Instance.id);
                openPost.AddField("post_id", (int)item_index);
                CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/post/open_post.php", openPost, (WWW www) =>
                {
                    if (www != null && www.error == null)
                    {
                        IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
                        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert")
                            , CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.GetString("str_get_reward")), null, null
                            , ()=>{
                                IdleGameManager.Instance.cpopup.Hide();
                                // The indexer returns a copy of the struct, so OPEN_FLAG is
                                // changed on a local and written back. Reset then rebinds the
                                // rows, which shows the lock object for this entry.
                                PostStruct temp = m_PostList[idx];
                                temp.OPEN_FLAG = "Y";
                                m_PostList[idx] = temp;
                                m_ListView.Reset();
                            }, () => {
                                IdleGameManager.Instance.cpopup.Hide();
                                PostStruct temp = m_PostList[idx];
                                temp.OPEN_FLAG = "Y";
                                m_PostList[idx] = temp;
                                m_ListView.Reset();
                            });
                    }
                },null ,true, true);
            });
        };

        m_ListView.OnUpdateItem += callback;

        m_ListView.OnGetItemCount += () => { return m_PostList.Count; };
        m_ListView.Init();
    }
}
