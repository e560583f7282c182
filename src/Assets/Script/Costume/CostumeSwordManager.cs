/*
 * Fills a scrolling list with the sword costumes offered in the shop and runs the purchase of one
 * of them. Start puts one index per costume into m_List and hooks the list view's count and update
 * events. Each cell reports a choice through Callback, which saves the index, ownership flag and
 * price in fields and opens either the shared yes/no popup (flag 3) or the custom buy popup (flag
 * 2). Both paths reach BuyItem, which checks diamonds, takes the price, marks the costume as owned
 * for all five classes, swaps the sword on the five previews and refreshes the list. DataManager's
 * m_CostumeBuyFlag is set when a purchase starts and cleared on cancel, on too few diamonds, or
 * when the completion popup closes.
 */
using UnityEngine;

public class CostumeSwordManager : MonoBehaviour
{
    public CUIListView      m_ListView;
    public GameObject       m_KnightCloth;
    public GameObject       m_AssassinCloth;
    public GameObject       m_ArcherCloth;
    public GameObject       m_WizardCloth;
    public GameObject       m_DoctorCloth;
    public GameObject       m_BuyPopup;
    public UILabel          m_BuyPriceLabel;
    /// <summary>
    /// Holds only 0..Count-1 and is filled once in Start, so the list view always shows as many
    /// cells as m_SwordList had at that moment.
    /// </summary>
    private System.Collections.Generic.List<int> m_List = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<Costume> m_SwordList = new System.Collections.Generic.List<Costume>();
    /// <summary>
    /// These three keep the choice between Callback and OnClickOkBtn, because the custom popup's
    /// button handler gets no arguments.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_Index = 0;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_OwnFlag = 0;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_Price = 0;
    void Start()
    {
        m_SwordList = GameDataManager.GetCostumeSwordListForShop();
        for(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt i = 0;i<m_SwordList.Count;i++)
        {
            m_List.Add(i);
        }
        m_ListView.OnUpdateItem += this.OnUpdateItem;
        m_ListView.OnGetItemCount += this.OnGetItemCount; 
        m_ListView.Init();
    }

    int OnGetItemCount()
    {
        return m_List.Count;
    }

    void OnUpdateItem(int idx, GameObject obj)
    {        
        CostumeSwordCellManager cm = obj.GetComponent<CostumeSwordCellManager>();        
        // Every cell gets the full costume list and its own row index, so the cell picks its own
        // entry.
        cm.SetData(m_SwordList,idx,Callback,"S");
    }

    void Callback(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt idx,CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ownFlag, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt price)
    {
        m_Index = idx;
        m_OwnFlag = ownFlag;
        m_Price = price;

        // Flag 3 buys straight from the lambda with the captured arguments, not the saved fields.
        // Any flag other than 2 or 3 does nothing beyond saving the fields.
        if(ownFlag == 3)
        {
            IdleGameManager.Instance.cpopup.SetBtnLabel(CSingleton<StringManager>.Instance.GetString("popup_btn_yes"), CSingleton<StringManager>.Instance.GetString("popup_btn_no"), string.Empty);
            IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_purchase"), 
            ()=>{
                CSingleton<DataManager>.Instance.m_CostumeBuyFlag = true;
                BuyItem(idx, ownFlag, price);
            }, 
            ()=>{
                IdleGameManager.Instance.cpopup.Hide();                
            },
            null,
            ()=>{
                IdleGameManager.Instance.cpopup.Hide();
            });
        }
        else if(ownFlag == 2)
        {
            // Flag 2 only shows the custom popup; the purchase waits for OnClickOkBtn, which buys
            // with the saved fields.
            CSingleton<DataManager>.Instance.m_CostumeBuyFlag = true;

            m_BuyPriceLabel.text = "X " + CSingleton<StringManager>.Instance.AddComma(price);
            m_BuyPopup.SetActive(true);
        }
    }

    public void OnClickOkBtn()
    {
        IdleGameManager.Instance.cpopup.Hide();
        m_BuyPopup.SetActive(false);
        BuyItem(m_Index, m_OwnFlag, m_Price);
    }

    public void OnClickNoBtn()
    {
        IdleGameManager.Instance.cpopup.Hide();
        CSingleton<DataManager>.Instance.m_CostumeBuyFlag = false;
        m_BuyPopup.SetActive(false);
        
        // Clears the saved choice so a later OK click cannot reuse an old selection.
        m_Index = 0;
        m_OwnFlag = 0;
        m_Price = 0;
    }

    void BuyItem(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt idx,CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ownFlag, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt price)
    {
        Costume cos = GameDataManager.GetCostumeSwordForShopByNo(idx);

        /// ** 다이아 체크 
        if(CSingleton<PlayerData>.Instance.Dia < price)
        {            
            IdleGameManager.Instance.cpopup.Hide();
            Menu.Instance.Btn_Nodia_On();
            CSingleton<DataManager>.Instance.m_CostumeBuyFlag = false;
            return;
        }
        
        // The price is passed negated, so SetDia applies it as a change to the balance.
        CSingleton<PlayerData>.Instance.SetDia(-price);
        // The same bit is ORed into all five class masks, so one purchase unlocks the sword for
        // every class and leaves bits already set unchanged.
        CSingleton<PlayerData>.Instance.CSwordK |= cos.BIT_NO;      
        CSingleton<PlayerData>.Instance.CSwordS |= cos.BIT_NO;      
        CSingleton<PlayerData>.Instance.CSwordA |= cos.BIT_NO;      
        CSingleton<PlayerData>.Instance.CSwordW |= cos.BIT_NO;      
        CSingleton<PlayerData>.Instance.CSwordD |= cos.BIT_NO;      

        // The shop number is one above the index ReplaceSword takes, so costume 3 is applied as
        // sword 2.
        idx--;

        m_KnightCloth.GetComponent<CharChange>().ReplaceSword("K",idx,true);
        m_AssassinCloth.GetComponent<CharChange>().ReplaceSword("S",idx, true);
        m_ArcherCloth.GetComponent<CharChange>().ReplaceSword("A",idx,true);
        m_WizardCloth.GetComponent<CharChange>().ReplaceSword("W",idx,true);
        m_DoctorCloth.GetComponent<CharChange>().ReplaceSword("D",idx,true);
        // The list redraws so the cells show the new ownership state.
        m_ListView.Refresh();
        IdleGameManager.Instance.cpopup.Hide();
        // Both close paths of the completion popup clear the buy flag, ending the purchase.
        IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, 
        CSingleton<StringManager>.Instance.GetString("popup_title_alert"), 
        CSingleton<StringManager>.Instance.GetString("str_purchase_complete"), 
        null,
        null,
        ()=>{
            IdleGameManager.Instance.cpopup.Hide();
            CSingleton<DataManager>.Instance.m_CostumeBuyFlag = false;
        },        
        ()=>{
            IdleGameManager.Instance.cpopup.Hide();
            CSingleton<DataManager>.Instance.m_CostumeBuyFlag = false;
        });
    }
}
