/*
 * Fills one shop cell for a one-time package, chosen by a type code, and passes buy clicks on to a
 * callback. SetData saves the type and index, resets the detail button, hot icon and collider, and
 * then takes one of three branches. The D, H and BI types show one reward. The LP/MP/HP and
 * LT/MT/HT types show three rewards with fixed amounts and lock the buy button when the matching
 * slot of a purchase-flag array on DataManager is positive. Every branch reads the name, price and
 * icon path from the first row of m_OncePackageDict whose "reward" equals the type, and the table
 * is repositioned at the end. OnClickDetailBtn maps the saved type to a group letter and a number
 * from 1 to 3, and OnClickBuyBtn calls the saved action.
 */
using UnityEngine;

public class PackageCellManager : MonoBehaviour
{
    public UISprite         m_IconSprite;
    public UILabel          m_NameLabel;
    public UILabel          m_PriceLabel;
    public UILabel          m_BuyCommentLabel;

    public UISprite         m_Reward1Sprite;
    public UISprite         m_Reward2Sprite;
    public UISprite         m_Reward3Sprite;
    public UILabel          m_Reward1Label;
    public UILabel          m_Reward2Label;
    public UILabel          m_Reward3Label;
    public UIButton         m_BuyBtn;

    public GameObject       m_DetailBtn;
    public GameObject       m_HotIcon;

    /// <summary>
    /// Saved by SetData and read later by both click handlers, so they act on the package the cell
    /// last showed.
    /// </summary>
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredString m_Type = string.Empty;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt    m_Idx = 0;

    /// <summary>
    /// Replaced only when SetData gets a non-null action, so passing null keeps the earlier
    /// callback.
    /// </summary>
    private System.Action<CodeStage.AntiCheat.ObscuredTypes.ObscuredString, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> m_Action;

    private BoxCollider m_Collider;

    /// <summary>
    /// Colour parts given as 0–255 values divided by 255; the diamond colour goes on diamond
    /// amounts and the honor colour on trophy amounts and the BI label.
    /// </summary>
    Color m_DiaColor   = new Color(49f/255f,229f/255f,133f/255f);
    Color m_HonorColor = new Color(221f/255f,174f/255f,52f/255f);

    public GameObject m_Reward1Obj;
    public GameObject m_Reward2Obj;
    public GameObject m_Reward3Obj;

    /// <summary>
    /// Repositioned at the end of SetData so the layout follows the rewards that were shown or
    /// hidden.
    /// </summary>
    public UITable m_Table;
    

    public void SetData(CodeStage.AntiCheat.ObscuredTypes.ObscuredString type, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt idx,System.Action<CodeStage.AntiCheat.ObscuredTypes.ObscuredString, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> action)
    {
        // A null action leaves m_Action unchanged, so a reused cell keeps its earlier callback.
        if(action != null)
        {
            m_Action = action;
        }
        // The collider is fetched from the buy button on each call; it is switched on and off
        // together with the UIButton to block clicks on bought packages.
        m_Collider = m_BuyBtn.GetComponent<BoxCollider>();

        m_Type = type;
        m_Idx = idx;

        // Cells are reused, so each call first resets these defaults. A type that matches no
        // branch, or no matching row, keeps them and also keeps the labels from the previous
        // SetData.
        m_DetailBtn.SetActive(false);
        m_HotIcon.SetActive(true);
        m_Collider.enabled = true;

        // D, H and BI are packages with a single reward whose buy button is always on.
        if(CSingleton<StringManager>.Instance.Compare(type, "D") ||  CSingleton<StringManager>.Instance.Compare(type, "H") || CSingleton<StringManager>.Instance.Compare(type, "BI"))
        {
            m_BuyBtn.GetComponent<UIButton>().enabled = true;
            m_Collider.enabled = true;

            for(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt i = 0;i<CSingleton<DataManager>.Instance.m_OncePackageDict.Count;i++)
            {
                System.Collections.Generic.Dictionary<string,string> dict = CSingleton<DataManager>.Instance.m_OncePackageDict[i];
                // Only the first row whose "reward" equals the type is used; the break after
                // filling stops the scan. No match leaves the labels unchanged.
                if(CSingleton<StringManager>.Instance.Compare(dict["reward"],type))
                {
					m_NameLabel.text = dict["name"].ToString();
                    // The price is stored as a string in the row, turned into an integer, then
                    // formatted by GetGlobalCash.
                    m_PriceLabel.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger(dict["price"].ToString()));

                    m_BuyCommentLabel.text = CSingleton<StringManager>.Instance.GetString("str_package_buff_item_once");

                   // In each case MakePixelPerfect runs first and the width, height and scale then
                   // override it, so the final size comes from these numbers and not from the
                   // sprite.
                   if(CSingleton<StringManager>.Instance.Compare(type, "D"))
                   {
                       m_Reward1Sprite.spriteName  = "jewel";
                       m_Reward1Label.text         = CSingleton<StringManager>.Instance.AddComma(CSingleton<StringManager>.Instance.StringToInteger(dict["reward_cnt"].ToString()));
                       m_Reward1Label.color        = m_DiaColor;
                       m_Reward1Sprite.MakePixelPerfect();
                       m_Reward1Sprite.width           = 82;
                       m_Reward1Sprite.height          = 84;
                       m_Reward1Sprite.transform.localScale = new Vector2(0.35f,0.35f);
                   }
                   else if(CSingleton<StringManager>.Instance.Compare(type, "H"))
                   {
                       m_Reward1Sprite.spriteName = "trophy_icon";
                       m_Reward1Label.text         = CSingleton<StringManager>.Instance.AddComma(CSingleton<StringManager>.Instance.StringToInteger(dict["reward_cnt"].ToString()));
                       m_Reward1Label.color        = m_HonorColor;
                       m_Reward1Sprite.MakePixelPerfect();
                       m_Reward1Sprite.width           = 36;
                       m_Reward1Sprite.height          = 48;
                       m_Reward1Sprite.transform.localScale = new Vector2(0.6f,0.6f);
                   }
                   else if(CSingleton<StringManager>.Instance.Compare(type, "BI"))
                   {
                       m_Reward1Sprite.spriteName = "buff_elementary";
                       // BI shows a text string in place of a count, so dict["reward_cnt"] is not
                       // read for it.
                       m_Reward1Label.text         = CSingleton<StringManager>.Instance.GetString("str_shop_package_happy_item");
                       m_Reward1Label.color        = m_HonorColor;
                       m_Reward1Sprite.MakePixelPerfect();
                       m_Reward1Sprite.width           = 82;
                       m_Reward1Sprite.height          = 84;
                       m_Reward1Sprite.transform.localScale = new Vector2(0.35f,0.35f);
                   }
                   // Rewards 2 and 3 are hidden because a reused cell may still show them from a
                   // three-reward package.
                   m_Reward2Sprite.gameObject.SetActive(false);
                   m_Reward2Label.gameObject.SetActive(false);
                   m_Reward2Obj.SetActive(false);

                   m_Reward3Sprite.gameObject.SetActive(false);
                   m_Reward3Label.gameObject.SetActive(false);
                   m_Reward3Obj.SetActive(false);
                    // The Quest atlas is loaded on every call before the icon named by the row's
                    // "path" is set.
                    m_IconSprite.atlas = Resources.Load("Atlas/Quest", typeof(UIAtlas)) as UIAtlas; 
					m_IconSprite.spriteName = dict["path"].ToString();
                    m_IconSprite.MakePixelPerfect();

                    break;
                }
            }
        }
        else if(CSingleton<StringManager>.Instance.Compare(type, "LP") || CSingleton<StringManager>.Instance.Compare(type, "MP") || CSingleton<StringManager>.Instance.Compare(type, "HP"))
        {
            // LP, MP and HP turn the button on first, and a past purchase can then turn it off
            // below.
            m_BuyBtn.GetComponent<UIButton>().enabled = true;
            m_Collider.enabled = true;

            m_DetailBtn.SetActive(true);

            for(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt i = 0;i<CSingleton<DataManager>.Instance.m_OncePackageDict.Count;i++)
            {
                System.Collections.Generic.Dictionary<string,string> dict = CSingleton<DataManager>.Instance.m_OncePackageDict[i];
                if(CSingleton<StringManager>.Instance.Compare(dict["reward"],type))
                {
					m_NameLabel.text = dict["name"].ToString();
                    m_PriceLabel.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger(dict["price"].ToString()));
                    m_BuyCommentLabel.text = CSingleton<StringManager>.Instance.GetString("str_package_tournament_once");
                    m_DetailBtn.SetActive(true);

                    // The bought state comes from m_OncePackagePurchaseFlag3: LP reads slot 0, MP
                    // slot 1 and HP slot 2, and any value above 0 counts as bought.
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool purchaseFlag = false;

                    if(CSingleton<StringManager>.Instance.Compare(type, "LP"))
                    {
                        if(CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3[0] > 0)
                        {
                            purchaseFlag = true;                            
                        }
                    }
                    else if(CSingleton<StringManager>.Instance.Compare(type, "MP"))
                    {
                        if(CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3[1] > 0)
                        {
                            purchaseFlag = true;
                        }
                    }
                    else
                    {
                        if(CSingleton<DataManager>.Instance.m_OncePackagePurchaseFlag3[2] > 0)
                        {
                            purchaseFlag = true;
                        }
                    }

                    // A bought package locks the button and collider and shows the remaining days
                    // in place of the price; otherwise both are on and the price is shown again,
                    // which undoes an earlier lock on a reused cell.
                    if(purchaseFlag)
                    {
                        m_BuyBtn.GetComponent<UIButton>().enabled = false;
                        m_Collider.enabled = false;
                        m_PriceLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_package_buff_item"),CSingleton<DataManager>.Instance.m_RemainDayForPackage.ToString());
                    }
                    else
                    {
                        m_BuyBtn.GetComponent<UIButton>().enabled = true;
                        m_Collider.enabled = true;
                        m_PriceLabel.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger(dict["price"].ToString()));
                    }

                    // Shows again the reward labels and sprites that a single-reward package hid;
                    // the reward containers are turned on further down.
                    SetOn();

                    // Amounts are fixed here and not read from the row: LP 2000 and 200, MP 4000
                    // and 400, HP 6000 and 600, so reward 2 is always a tenth of reward 1.
                    if(CSingleton<StringManager>.Instance.Compare(type, "LP"))
                    {
                        m_Reward1Label.text = CSingleton<StringManager>.Instance.AddComma(2000);
                        m_Reward2Label.text = CSingleton<StringManager>.Instance.AddComma(200);
                        
                    }
                    else if(CSingleton<StringManager>.Instance.Compare(type, "MP"))
                    {
                        m_Reward1Label.text = CSingleton<StringManager>.Instance.AddComma(4000);
                        m_Reward2Label.text = CSingleton<StringManager>.Instance.AddComma(400);
                    }
                    else if(CSingleton<StringManager>.Instance.Compare(type, "HP"))
                    {
                        m_Reward1Label.text = CSingleton<StringManager>.Instance.AddComma(6000);
                        m_Reward2Label.text = CSingleton<StringManager>.Instance.AddComma(600);
                    }
                    m_Reward1Sprite.spriteName  = "jewel";
                    m_Reward1Label.color        = m_DiaColor;
                    m_Reward1Sprite.MakePixelPerfect();
                    m_Reward1Sprite.width           = 82;
                    m_Reward1Sprite.height          = 84;
                    m_Reward1Sprite.transform.localScale = new Vector2(0.35f,0.35f);
                    // Reward 2 gets only a sprite name and colour, with no size or scale, so it
                    // keeps whatever it had before.
                    m_Reward2Sprite.spriteName  = "trophy_icon";
                    m_Reward2Label.color        = m_HonorColor;

                    // Reward 3 is made pixel perfect and scaled, with no fixed width or height as
                    // reward 1 has.
                    m_Reward3Sprite.spriteName  = "rebirth copy";
                    m_Reward3Sprite.MakePixelPerfect();
                    m_Reward3Sprite.transform.localScale = new Vector3(0.35f,0.35f,0);
                    m_Reward3Label.text = CSingleton<StringManager>.Instance.GetString("str_item_name");
                    m_Reward3Label.color = new Color(58f/255f,177f/255f,1f);
                    m_IconSprite.atlas = Resources.Load("Atlas/Quest", typeof(UIAtlas)) as UIAtlas; 
					m_IconSprite.spriteName = dict["path"].ToString();
                    m_IconSprite.MakePixelPerfect();

                    // The reward containers must be on as well, because the single-reward branch
                    // turns them off.
                    m_Reward1Obj.SetActive(true);
                    m_Reward2Obj.SetActive(true);
                    m_Reward3Obj.SetActive(true);                    
                    break;
                }
            }
        }
        else if(CSingleton<StringManager>.Instance.Compare(type, "LT") || CSingleton<StringManager>.Instance.Compare(type, "MT") || CSingleton<StringManager>.Instance.Compare(type, "HT"))
        {
            // This branch sets the button and collider only inside a matched row, based on the
            // purchase flags; it does not turn them on before the loop as the other two branches
            // do.
            for(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt i = 0;i<CSingleton<DataManager>.Instance.m_OncePackageDict.Count;i++)
            {
                System.Collections.Generic.Dictionary<string,string> dict = CSingleton<DataManager>.Instance.m_OncePackageDict[i];
                if(CSingleton<StringManager>.Instance.Compare(dict["reward"],type))
                {
					m_NameLabel.text = dict["name"].ToString();
                    m_BuyCommentLabel.text = CSingleton<StringManager>.Instance.GetString("str_package_tournament_once");
                    m_DetailBtn.SetActive(true);

                    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool purchaseFlag = false;

                    // The bought state comes from m_OncePackageTournamentFlag, with LT at slot 0,
                    // MT at slot 1 and HT at slot 2.
                    if(CSingleton<StringManager>.Instance.Compare(type, "LT"))
                    {
                        if(CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag[0] > 0)
                        {
                            purchaseFlag = true;                            
                        }
                    }
                    else if(CSingleton<StringManager>.Instance.Compare(type, "MT"))
                    {
                        if(CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag[1] > 0)
                        {
                            purchaseFlag = true;
                        }
                    }
                    else
                    {
                        if(CSingleton<DataManager>.Instance.m_OncePackageTournamentFlag[2] > 0)
                        {
                            purchaseFlag = true;
                        }
                    }

                    if(purchaseFlag)
                    {
                        m_BuyBtn.GetComponent<UIButton>().enabled = false;
                        m_Collider.enabled = false;
                        // Same locked display as the LP/MP/HP group, with the same remaining-days
                        // value from DataManager.
                        m_PriceLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_package_buff_item"),CSingleton<DataManager>.Instance.m_RemainDayForPackage.ToString());
                    }
                    else
                    {
                        m_BuyBtn.GetComponent<UIButton>().enabled = true;
                        m_Collider.enabled = true;
                        m_PriceLabel.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger(dict["price"].ToString()));
                    }

              


                    SetOn();

                    // Amounts are three times those of the matching LP/MP/HP package: LT 6000 and
                    // 600, MT 12000 and 1200, HT 18000 and 1800.
                    if(CSingleton<StringManager>.Instance.Compare(type, "LT"))
                    {
                        m_Reward1Label.text = CSingleton<StringManager>.Instance.AddComma(6000);
                        m_Reward2Label.text = CSingleton<StringManager>.Instance.AddComma(600);
                        
                    }
                    else if(CSingleton<StringManager>.Instance.Compare(type, "MT"))
                    {
                        m_Reward1Label.text = CSingleton<StringManager>.Instance.AddComma(12000);
                        m_Reward2Label.text = CSingleton<StringManager>.Instance.AddComma(1200);
                    }
                    else if(CSingleton<StringManager>.Instance.Compare(type, "HT"))
                    {
                        m_Reward1Label.text = CSingleton<StringManager>.Instance.AddComma(18000);
                        m_Reward2Label.text = CSingleton<StringManager>.Instance.AddComma(1800);
                    }
                    m_Reward1Sprite.spriteName  = "jewel";
                    m_Reward1Label.color        = m_DiaColor;
                    m_Reward1Sprite.MakePixelPerfect();
                    m_Reward1Sprite.width           = 82;
                    m_Reward1Sprite.height          = 84;
                    m_Reward1Sprite.transform.localScale = new Vector2(0.35f,0.35f);
                    m_Reward2Sprite.spriteName  = "trophy_icon";
                    m_Reward2Label.color        = m_HonorColor;

                    // Unlike the LP/MP/HP group, reward 3 here gets a fixed 82×84 size after
                    // MakePixelPerfect, along with its own orange colour.
                    m_Reward3Sprite.spriteName      = "buff_advanced";
                    m_Reward3Sprite.MakePixelPerfect();
                    m_Reward3Sprite.width           = 82;
                    m_Reward3Sprite.height          = 84;
                    m_Reward3Sprite.transform.localScale = new Vector3(0.35f,0.35f,0);
                    m_Reward3Label.color        = new Color(227f/255f,113f/255f,10f/255f); 
                    m_Reward3Label.text = CSingleton<StringManager>.Instance.GetString("str_item_name"); 

                    m_IconSprite.atlas = Resources.Load("Atlas/Quest", typeof(UIAtlas)) as UIAtlas; 
					m_IconSprite.spriteName = dict["path"].ToString();
                    m_IconSprite.MakePixelPerfect();

                    m_Reward1Obj.SetActive(true);
                    m_Reward2Obj.SetActive(true);
                    m_Reward3Obj.SetActive(true);  
                
                    break;
                }
            
            }
        }
        // Runs after every branch, even when no branch or row matched.
        m_Table.Reposition();
    }

    /// <summary>
    /// Turns on the label and sprite of all three rewards but not the m_RewardNObj containers;
    /// callers turn those on separately.
    /// </summary>
    void SetOn()
    {
        m_Reward1Label.gameObject.SetActive(true);
        m_Reward2Label.gameObject.SetActive(true);
        m_Reward3Label.gameObject.SetActive(true);
        m_Reward1Sprite.gameObject.SetActive(true);
        m_Reward2Sprite.gameObject.SetActive(true);
        m_Reward3Sprite.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only the LP/MP/HP and LT/MT/HT types open details; all other types do nothing. The P group
    /// sends "R" and the T group sends "B", each with L=1, M=2, H=3, so "MT" becomes
    /// SetDetails("B", 2).
    /// </summary>
    public void OnClickDetailBtn(){
        if(CSingleton<StringManager>.Instance.Compare(m_Type, "LP") || CSingleton<StringManager>.Instance.Compare(m_Type, "MP") || CSingleton<StringManager>.Instance.Compare(m_Type, "HP"))
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredInt tmpVal = 0;
            switch(m_Type)
            {
                case "LP": tmpVal = 1; break;
                case "MP": tmpVal = 2; break;
                case "HP": tmpVal = 3; break;
            }

            PackageDetailManager.Instance.SetDetails("R", tmpVal);
        }
        else if(CSingleton<StringManager>.Instance.Compare(m_Type,"LT") || CSingleton<StringManager>.Instance.Compare(m_Type,"MT") || CSingleton<StringManager>.Instance.Compare(m_Type,"HT"))
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredInt tmpVal = 0;
            switch(m_Type)
            {
                case "LT": tmpVal = 1; break;
                case "MT": tmpVal = 2; break;
                case "HT": tmpVal = 3; break;
            }

            PackageDetailManager.Instance.SetDetails("B", tmpVal);
        }
    }

    /// <summary>
    /// The click sound plays even when no action is set; the action gets the type and index from
    /// the last SetData.
    /// </summary>
    public void OnClickBuyBtn(){
        SoundGM.Instance.CallSound_1();
        if(m_Action != null)
        {
            m_Action(m_Type,m_Idx);
        }
    }
}
