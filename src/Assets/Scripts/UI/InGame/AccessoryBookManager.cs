/*
 * Shows an accessory book with five tabs, coded "B", "E", "N", "R" and "H", each backed by a
 * CUIListView. Show sets tab 1 and runs Init, which fills one index list per accessory number 1 to
 * 5 from GameDataManager. Init then wires each list view to take its row count from its index list
 * and to pass the accessory list and row index to AccessoryBookItemManager.SetData. ShowTab
 * activates only the chosen tab's item list and background. Hide clears the lists, cached views
 * and callbacks and deactivates the object so Show can rebuild, and game time is paused while the
 * object is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class AccessoryBookManager : MonoBehaviour
{
    public CUIListView m_BroochListView;
    public CUIListView m_EarringListView;
    public CUIListView m_NecklaceListView;
    public CUIListView m_RingListView;
    public CUIListView m_HankieListView;

    /// <summary>
    /// Backgrounds in the same tab order as m_ListView; ShowTab indexes all five, so this array
    /// needs at least five entries.
    /// </summary>
    public GameObject[] m_Back;

    /// <summary>
    /// Each index list holds 0 to n-1 for the n accessories of its type; only its Count is read, as
    /// the row count of the matching view.
    /// </summary>
    private List<int> m_BroochList = new List<int>();
    private List<int> m_EarringList = new List<int>();
    private List<int> m_NecklaceList = new List<int>();
    private List<int> m_RingList = new List<int>();
    private List<int> m_HankieList = new List<int>();

    /// <summary>
    /// Item list objects of the five views in tab order B, E, N, R, H, filled by SetListView and
    /// set to null by Hide.
    /// </summary>
    private GameObject[] m_ListView = new GameObject[5];

    private ObscuredInt m_AccNo = 0;
    /// <summary>
    /// Current tab, 1-based: tab 1 is the brooch view at m_ListView[0].
    /// </summary>
    private ObscuredInt m_TabNo = 0;

    private static AccessoryBookManager instance = null;
    public static AccessoryBookManager Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // Hide also deactivates the object, so the book stays closed until Show.
        instance = this;

        Hide();
    }

    void OnEnable()
    {
        // Pauses game time while the book is open.
        Time.timeScale = 0f;
    }

    void OnDisable()
    {
        // Time resumes only when this flag is set; otherwise timeScale stays at 0.
        if (CSingleton<DataManager>.Instance.m_AccessoryActive == true)
        {
            Time.timeScale = 1f;
        }
    }

    private void Init()
    {
        // Codes map by position to accessory numbers: index 0 "B" uses number 1, index 4 "H" uses
        // number 5.
        ObscuredString[] accType = new ObscuredString[5] { "B", "E", "N", "R", "H" };

        for (ObscuredInt i = 0; i < accType.Length; i++)
        {
            // SetList runs the callback before returning, so i + 1 inside it still matches this
            // iteration's accessory number.
            SetList(accType[i], GameDataManager.GetAccessaryListByAccNo(i + 1), (ObscuredString type) =>
            {
                SetListView(type, GameDataManager.GetAccessaryListByAccNo(i + 1));
            });
        }

        // Must follow the loop, because ShowTab reads every m_ListView entry.
        ShowTab(m_TabNo);
    }

    /// <summary>
    /// Appends one index per accessory to the list chosen by type, so a list keeps growing unless
    /// Hide cleared it; an unknown type adds nothing. The callback, if given, runs once afterwards.
    /// </summary>
    private void SetList(ObscuredString type, List<Accessary> list, Action<ObscuredString> act)
    {
        for (ObscuredInt i = 0; i < list.Count; i++)
        {
            switch ((string)type)
            {
                case "B":
                    m_BroochList.Add(i);
                    break;
                case "E":
                    m_EarringList.Add(i);
                    break;
                case "N":
                    m_NecklaceList.Add(i);
                    break;
                case "R":
                    m_RingList.Add(i);
                    break;
                case "H":
                    m_HankieList.Add(i);
                    break;
            }
        }

        if (act != null)
        {
            act(type);
        }
    }

    private void SetListView(ObscuredString type, List<Accessary> list)
    {
        // Each row receives the type code, the whole accessory list and its row index, so the item
        // manager selects its accessory by index.
        Action<int, GameObject> func = (int idx, GameObject obj) =>
                {
                    AccessoryBookItemManager item = obj.GetComponent<AccessoryBookItemManager>();
                    item.SetData(type, list, idx);
                };

        switch ((string)type)
        {
            case "B":
                m_BroochListView.OnUpdateItem += func;
                // The count is read from the index list each time the view asks, so it reflects
                // everything SetList added.
                m_BroochListView.OnGetItemCount += () =>
                {
                    return m_BroochList.Count;
                };
                // Init runs after both callbacks are attached; the item list object is cached
                // afterwards for ShowTab.
                m_BroochListView.Init();
                m_ListView[0] = m_BroochListView.m_scItemList;
                break;
            case "E":
                m_EarringListView.OnUpdateItem = func;
                m_EarringListView.OnGetItemCount += () =>
                {
                    return m_EarringList.Count;
                };
                m_EarringListView.Init();
                m_ListView[1] = m_EarringListView.m_scItemList;
                break;
            case "N":
                m_NecklaceListView.OnUpdateItem = func;
                m_NecklaceListView.OnGetItemCount += () =>
                {
                    return m_NecklaceList.Count;
                };
                m_NecklaceListView.Init();
                m_ListView[2] = m_NecklaceListView.m_scItemList;
                break;
            case "R":
                m_RingListView.OnUpdateItem = func;
                m_RingListView.OnGetItemCount += () =>
                {
                    return m_RingList.Count;
                };
                m_RingListView.Init();
                m_ListView[3] = m_RingListView.m_scItemList;
                break;
            case "H":
                m_HankieListView.OnUpdateItem = func;
                m_HankieListView.OnGetItemCount += () =>
                {
                    return m_HankieList.Count;
                };
                m_HankieListView.Init();
                m_ListView[4] = m_HankieListView.m_scItemList;
                break;
        }
    }

    /// <summary>
    /// Returns the size of the index list for the type code, or 0 for an unknown code.
    /// </summary>
    private ObscuredInt GetSlotCount(ObscuredString type)
    {
        ObscuredInt count = 0;
        switch ((string)type)
        {
            case "B":
                count = m_BroochList.Count;
                break;
            case "E":
                count = m_EarringList.Count;
                break;
            case "N":
                count = m_NecklaceList.Count;
                break;
            case "R":
                count = m_RingList.Count;
                break;
            case "H":
                count = m_HankieList.Count;
                break;
        }
        return count;
    }

    /// <summary>
    /// idx is 1-based: idx 3 activates m_ListView[2] and m_Back[2], resets the necklace view and
    /// hides the other four. An idx outside 1 to 5 hides every tab.
    /// </summary>
    private void ShowTab(ObscuredInt idx)
    {
        m_TabNo = idx;

        for (int i = 0; i < m_ListView.Length; i++)
        {
            if (i == (int)idx - 1)
            {
                m_ListView[i].SetActive(true);
                m_Back[i].SetActive(true);

                switch ((int)idx)
                {
                    case 1:
                        m_BroochListView.Reset();
                        break;
                    case 2:
                        m_EarringListView.Reset();
                        break;
                    case 3:
                        m_NecklaceListView.Reset();
                        break;
                    case 4:
                        m_RingListView.Reset();
                        break;
                    case 5:
                        m_HankieListView.Reset();
                        break;
                }
            }
            else
            {
                m_ListView[i].SetActive(false);
                m_Back[i].SetActive(false);
            }
        }
    }

    public void OnClickTab(GameObject obj)
    {
        SoundGM.Instance.CallSound_1();

        // The clicked tab object's name is converted by StringManager into the tab number.
        ShowTab(CSingleton<StringManager>.Instance.StringToInteger(obj.name));
    }

    public void Show()
    {
        this.gameObject.SetActive(true);

        // Set before Init, which ends by showing this tab.
        m_TabNo = 1;

        Init();
    }

    public void Hide()
    {
        // Emptying the index lists lets the next Show refill them from zero instead of appending
        // to old entries.
        if (m_BroochList.Count > 0)
        {
            m_BroochList.Clear();
        }
        if (m_EarringList.Count > 0)
        {
            m_EarringList.Clear();
        }
        if (m_NecklaceList.Count > 0)
        {
            m_NecklaceList.Clear();
        }
        if (m_RingList.Count > 0)
        {
            m_RingList.Clear();
        }
        if (m_HankieList.Count > 0)
        {
            m_HankieList.Clear();
        }

        for (ObscuredInt i = 0; i < m_ListView.Length; i++)
        {
            m_ListView[i] = null;
        }

        // Nulling the callbacks stops the count handlers added with += from piling up across
        // repeated Show calls.
        m_BroochListView.OnUpdateItem = null;
        m_BroochListView.OnGetItemCount = null;
        m_EarringListView.OnUpdateItem = null;
        m_EarringListView.OnGetItemCount = null;
        m_NecklaceListView.OnUpdateItem = null;
        m_NecklaceListView.OnGetItemCount = null;
        m_RingListView.OnUpdateItem = null;
        m_RingListView.OnGetItemCount = null;
        m_HankieListView.OnUpdateItem = null;
        m_HankieListView.OnGetItemCount = null;

        // Deactivating runs OnDisable, which may restore game time.
        this.gameObject.SetActive(false);
    }
}
