/*
 * Drives a scrolling package shop list. OnEnable builds a list of type codes, points the list
 * view's item-count and item-update delegates at it, and initialises the view. OnDisable resets
 * the view, empties the list and clears both delegates. Each cell receives its type code, its row
 * index and Callback; Callback stores the index and opens a yes/no popup whose yes branch chooses
 * an InAppPurchaser call by type code. OnFinishedPurchase later removes that row for
 * non-tournament purchases and resets the view.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackageManager : MonoBehaviour
{
    private static PackageManager instance = null;
    public static PackageManager Instance
    {
        get
        {
            return instance;
        }
    }

    public CUIListView m_ListView;
    List<int> m_List = new List<int>();
    List<CodeStage.AntiCheat.ObscuredTypes.ObscuredString> m_TypeList = new List<CodeStage.AntiCheat.ObscuredTypes.ObscuredString>();

    public UnityEngine.GameObject[] m_GrowUpPack;
    public UnityEngine.GameObject m_Scrollview;
    UIPanel m_Scroll;

    /// <summary>
    /// -1 means no purchase is pending. Callback sets it, and OnFinishedPurchase uses it and puts
    /// -1 back.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_PurchasedIdx = -1;

    void Awake()
    {
        if (instance == null)  instance = this;

        m_Scroll = m_ListView.m_scItemList.GetComponent<UIPanel>();
    }

    /// <summary>
    /// Each Insert(0, ...) pushes to the front, so the final order is D, H, BI, LP, MP, HP, LT, MT,
    /// HT. Any of D, H or BI is left out when its purchase flag is already 1 or more.
    /// GetShopOncePackage runs before the D and H flags are read.
    /// </summary>
    void OnEnable ()
    {
        m_TypeList.Insert(0, "HT");
        m_TypeList.Insert(0, "MT");
        m_TypeList.Insert(0, "LT");
        m_TypeList.Insert(0, "HP");
        m_TypeList.Insert(0, "MP");
        m_TypeList.Insert(0, "LP");
        if (CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag2 < 1)
            m_TypeList.Insert(0, "BI");

        GameDataManager.GetShopOncePackage();

        if (CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag [1] < 1)
            m_TypeList.Insert (0, "H");
        if (CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag [0] < 1)
            m_TypeList.Insert (0, "D");

        for (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt i = 0; i < m_TypeList.Count; ++i)
            m_List.Add(i);

        // OnDisable clears both delegates, so enabling again does not stack duplicate handlers.
        m_ListView.OnUpdateItem += OnUpdateItem;
        m_ListView.OnGetItemCount += OnGetItemCount;

        m_ListView.Init();
    }

    void OnDisable ()
    {
        m_ListView.Reset ();

        if (m_TypeList.Count > 0)
        {
            m_TypeList.Clear ();
        }

        m_ListView.OnUpdateItem = null;
        m_ListView.OnGetItemCount = null;
    }

    int OnGetItemCount ()
    {
        return m_TypeList.Count;
    }

    public void Set_PanelSize()
    {
        if (instance == null)
            instance = this;

        // Needs at least two entries in m_GrowUpPack. If either is active, the panel is 250 high
        // and its parent moves down 65. Otherwise the panel is 370 high with the parent at the
        // origin. The clip offset and local position are the same in both cases.
        if (m_GrowUpPack[0].activeSelf || m_GrowUpPack[1].activeSelf)
        {
            m_Scrollview.GetComponent<UIPanel>().SetRect(0, 0, 720, 250);
            m_Scrollview.transform.parent.gameObject.transform.localPosition = new Vector3(0, -65, 0);
            m_Scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0, 2);
            m_Scrollview.transform.localPosition = new Vector2(0, -392f - 40);
        }
        else
        {
            m_Scrollview.GetComponent<UIPanel>().SetRect(0, 0, 720, 370);
            m_Scrollview.transform.parent.gameObject.transform.localPosition = new Vector3(0, 0, 0);
            m_Scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0, 2);
            m_Scrollview.transform.localPosition = new Vector2(0, -392f - 40);
        }
    }

    void OnUpdateItem (int idx, GameObject obj)
    {
        PackageCellManager temp = obj.GetComponent<PackageCellManager> ();

        temp.SetData(m_TypeList[idx], idx, Callback);
    }

    void Callback (CodeStage.AntiCheat.ObscuredTypes.ObscuredString type, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt idx)
    {
        // The index is stored before the popup opens so OnFinishedPurchase can remove that row.
        // Declining or closing the popup only hides it and leaves the index set.
        m_PurchasedIdx = idx;

        IdleGameManager.Instance.cpopup.SetBtnLabel (CSingleton<StringManager>.Instance.GetString ("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString ("popup_btn_no"), string.Empty);
        IdleGameManager.Instance.cpopup.Init (CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString ("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_purchase"), () => {
            IdleGameManager.Instance.cpopup.Hide ();

            SoundGM.Instance.CallSound_1 ();

            // The three tournament codes share one purchase call that receives the code itself. A
            // code that matches no branch starts no purchase.
            if (CSingleton<StringManager>.Instance.Compare(type, "D"))
                InAppPurchaser.Instance.PurchaseOnPackageDia ();
            else if (CSingleton<StringManager>.Instance.Compare(type, "H"))
                InAppPurchaser.Instance.PurchaseOnPackageHonor ();
            else if (CSingleton<StringManager>.Instance.Compare(type, "BI"))
                InAppPurchaser.Instance.PurchaseOnPackageItem ();
            else if (CSingleton<StringManager>.Instance.Compare(type, "LP"))
                InAppPurchaser.Instance.PurchaseOnEventPackageLow();
            else if (CSingleton<StringManager>.Instance.Compare(type, "MP"))
                InAppPurchaser.Instance.PurchaseOnEventPackageMiddle();
            else if (CSingleton<StringManager>.Instance.Compare(type, "HP"))
                InAppPurchaser.Instance.PurchaseOnEventPackageHigh();
            else if (CSingleton<StringManager>.Instance.Compare(type, "LT"))
                InAppPurchaser.Instance.PurchaseOnTournamentPackage(type);
            else if (CSingleton<StringManager>.Instance.Compare(type, "MT"))
                InAppPurchaser.Instance.PurchaseOnTournamentPackage(type);
            else if (CSingleton<StringManager>.Instance.Compare(type, "HT"))
                InAppPurchaser.Instance.PurchaseOnTournamentPackage(type);

            return;
        }, () => {
            IdleGameManager.Instance.cpopup.Hide ();

            return;
        }, null, () => {
            IdleGameManager.Instance.cpopup.Hide ();

            return;
        });
    }

    public void OnFinishedPurchase (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool tournament)
    {
        if (instance == null)
            instance = this;

        // Tournament purchases keep their row and only rebuild the view. Other purchases drop the
        // row at the stored index, which must still be within m_TypeList.
        if (tournament)
        {
            m_ListView.Reset();

            m_PurchasedIdx = -1;
        }
        else
        {
            if (m_PurchasedIdx > -1)
            {
                m_TypeList.RemoveAt(m_PurchasedIdx);

                m_ListView.Reset();

                m_PurchasedIdx = -1;
            }
        }
    }

    public void OnFinishedPackageShop()
    {
        // Redraws the list view without changing m_TypeList.
        m_ListView.Refresh();
    }
}
