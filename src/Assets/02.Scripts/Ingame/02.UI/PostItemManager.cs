/*
 * Fills one mail row in the post list and grants that row's reward when its receive button is
 * pressed. SetData takes a PostStruct and a callback from the owner. From ITEM_CODE it picks the
 * icon atlas, sprite and localized title, and it shows the lock object when OPEN_FLAG is "Y".
 * OnClickReceiveBtn adds the reward for the stored item code to the PlayerData singleton (and to
 * Item or DataManager for some packs), then refreshes the currency labels through IdleGameManager
 * and hands POST_NO to the callback. The callback is cleared after one use, so SetData must run
 * again before another click grants anything.
 */
#define ENABLE_LOG

using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PostItemManager : MonoBehaviour
{
    [SerializeField] private UISprite       m_IconSprite   = null;
    [SerializeField] private GameObject     m_ButtonLockObj = null;
    [SerializeField] private UILabel        m_TitleLabel = null;
    [SerializeField] private UILabel        m_GetTimeLabel = null;

    /// <summary>
    /// Set by SetData and cleared after one receive; while it is null, OnClickReceiveBtn does
    /// nothing at all.
    /// </summary>
    private System.Action<ObscuredInt>      m_Callback = null;
    /// <summary>
    /// Value copy of the bound entry, read by OnClickReceiveBtn; because PostStruct is a struct,
    /// replacing the entry in the owner's list later does not change this copy.
    /// </summary>
    private PostStruct                      m_PostItem;

    /// <summary>
    /// Maps item-code ranges to an atlas loaded from Resources under "Atlas/". Codes 1–4 and 9–17
    /// use Quest, 5–8 and 22 upward use Acc, 18–19 use P, and 20–21 use icon. For example, code 12
    /// loads Atlas/Quest and code 25 loads Atlas/Acc. Codes of zero or below match no branch and
    /// leave the prefix unset.
    /// </summary>
    private UIAtlas GetIconAtlas(int itemCode)
    {
        ObscuredString prefixatlas = string.Empty;

        if (0 < itemCode && itemCode < 5 )
        {
            prefixatlas = "Quest";
        }
        else if(4 < itemCode && itemCode < 9)
        {
            prefixatlas = "Acc";
        }
        else if(8 < itemCode && itemCode < 18)
        {
            prefixatlas = "Quest";
        }
        else if(17 < itemCode && itemCode < 20)
        {
            prefixatlas = "P";
        }
        else if(19 < itemCode && itemCode < 22)
        {
            prefixatlas = "icon";
        }
        else if(21 < itemCode)
        {
            prefixatlas = "Acc";
        }

        // Resources.Load returns null when nothing exists at the path, and the as-cast yields null
        // for a non-UIAtlas asset; the caller assigns the result to the sprite without a check.
        UIAtlas returnAtlas = Resources.Load(CSingleton<StringManager>.Instance.Concat("Atlas/", prefixatlas), typeof(UIAtlas)) as UIAtlas;
        return returnAtlas;
    }

    /// <summary>
    /// Sprite name inside the atlas chosen by GetIconAtlas, so the two mappings must agree: code 18
    /// needs horror_WP to exist in the P atlas. Codes 5–8 share one sprite, 9–17 share another, and
    /// unlisted codes return an empty name.
    /// </summary>
    private ObscuredString GetIconPath(int itemCode)
    {
        ObscuredString returnPrefix = string.Empty;
        switch(itemCode)
        {
            case 1:
                returnPrefix = "jewel150";
                break;
            case 2:
                returnPrefix = "trophy_icon";
                break;
            case 3:
                returnPrefix = "treasure";
                break;
            case 4:
                returnPrefix = "magic_powder";
                break;
            case 5:
                returnPrefix = "pack4";
                break;
            case 6:
                returnPrefix = "pack4";
                break;
            case 7:
                returnPrefix = "pack4";
                break;
            case 8:
                returnPrefix = "pack4";
                break;
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
                returnPrefix = "pack_icon_0";
                break;
            case 18:
                returnPrefix = "horror_WP";
                break;
            case 19:
                returnPrefix = "horror_AP ";
                break;
            case 20:
                returnPrefix = "honor_w_pack";
                break;
            case 21:
                returnPrefix = "honor_a_pack";
                break;
            case 22:
                returnPrefix = "monthly_jewel";
                break;
            case 23:
                returnPrefix = "monthly_trophy";
                break;
        }
        return returnPrefix;
    }

    /// <summary>
    /// Chooses a localization key per item code and returns the translated text from StringManager;
    /// codes outside 1–23 reach the lookup with the key left unset.
    /// </summary>
    private ObscuredString GetItemName(int itemCode)
    {
        ObscuredString returnPrefix = string.Empty;
        switch(itemCode)
        {
            case 1:
                returnPrefix = "str_dia";
                break;
            case 2:
                returnPrefix = "str_honor";
                break;
            case 3:
                returnPrefix = "str_key";
                break;
            case 4:
                returnPrefix = "str_powder";
                break;
            case 5:
                returnPrefix = "str_growup_row";
                break;
            case 6:
                returnPrefix = "str_growup_middle";
                break;
            case 7:
                returnPrefix = "str_growup_high";
                break;
            case 8:
                returnPrefix = "str_growup_best";
                break;
            case 9:
                returnPrefix = "str_once_package_shop_1";
                break;
            case 10:
                returnPrefix = "str_once_package_shop_2";
                break;
            case 11:
                returnPrefix = "str_once_package_shop_3";
                break;
            case 12:
                returnPrefix = "str_once_package_shop_add_1";
                break;
            case 13:
                returnPrefix = "str_once_package_shop_add_2";
                break;
            case 14:
                returnPrefix = "str_once_package_shop_add_3";
                break;
            case 15:
                returnPrefix = "str_once_package_shop_tournament_1";
                break;
            case 16:
                returnPrefix = "str_once_package_shop_tournament_2";
                break;
            case 17:
                returnPrefix = "str_once_package_shop_tournament_3";
                break;
            case 18:
                returnPrefix = "str_shop_dia_sword";
                break;
            case 19:
                returnPrefix = "str_shop_dia_armor";
                break;
            case 20:
                returnPrefix = "str_shop_honor_sword";
                break;
            case 21:
                returnPrefix = "str_shop_honor_armor";
                break;
            case 22:
                returnPrefix = "str_daily_dia";
                break;
            case 23:
                returnPrefix = "str_daily_honor";
                break;
        }
        return CSingleton<StringManager>.Instance.GetString(returnPrefix);
    }
    
    /// <summary>
    /// Binds one row. Every visual property is written on each call, so a row bound earlier to code
    /// 2 or 3 drops back to scale 1 when it is rebound to another code.
    /// </summary>
    public void SetData(PostStruct item, ObscuredInt index, System.Action<ObscuredInt> callback)
    {
        // A null callback leaves any previously stored callback in place instead of clearing it.
        if(callback != null)
        {
            m_Callback = callback;
        }
        m_PostItem = item;

        m_IconSprite.atlas = GetIconAtlas(item.ITEM_CODE);
        m_IconSprite.spriteName = GetIconPath(item.ITEM_CODE);
        // MakePixelPerfect sizes the sprite to its source art; the transform scale below is
        // applied on top of that size.
        m_IconSprite.MakePixelPerfect();

        // Codes 2 and 3 are enlarged to 1.5x; every other code resets to unit scale.
        if (2 == item.ITEM_CODE || 3 == item.ITEM_CODE)
        {
            m_IconSprite.transform.localScale = new Vector3(1.5f, 1.5f, 0.0f);
        }
        else
        {
            m_IconSprite.transform.localScale = Vector3.one;
        }
        
        // Codes below 5 are single currencies, shown as the name, " X " and AddComma's formatting
        // of COUNT. Codes 5 and above are bundles with fixed contents, so only the name appears.
        m_TitleLabel.text = item.ITEM_CODE < 5 ? CSingleton<StringManager>.Instance.Concat(GetItemName(item.ITEM_CODE).ToString(), " X ", CSingleton<StringManager>.Instance.AddComma(item.COUNT).ToString()) : GetItemName(item.ITEM_CODE).ToString();

        // Code 3 replaces the text set just above, formatting COUNT through abcprint.Calcul
        // instead of AddComma.
        if(item.ITEM_CODE == 3)
        {
            m_TitleLabel.text = CSingleton<StringManager>.Instance.Concat(GetItemName(item.ITEM_CODE).ToString(), " X ", IdleGameManager.Instance.abcprint.Calcul(item.COUNT));
        }

        // Date text plus a day counter; for example, DIFF_DAY 3 appends " [D - 3]" after the
        // GET_TIME text.
        m_GetTimeLabel.text = CSingleton<StringManager>.Instance.Concat(item.GET_TIME, " [D - ",item.DIFF_DAY.ToString()  ,"]");

        // set lock
        m_ButtonLockObj.SetActive(CSingleton<StringManager>.Instance.Compare(item.OPEN_FLAG, "Y") ? true : false);

    }

    /// <summary>
    /// Grants the bound entry's reward. Codes 1–4 add COUNT to one currency. Codes 5–23 ignore
    /// COUNT and grant fixed bundles. Any other code grants nothing but still refreshes the labels
    /// and fires the callback. The reward is applied locally before the callback sends the open
    /// request.
    /// </summary>
    public void OnClickReceiveBtn()
    {
        if (m_Callback != null)
        {
            CLogManager.Log("itemCode -> " + m_PostItem.ITEM_CODE);
            switch(m_PostItem.ITEM_CODE)
            {
                case 1: //dia
                    // COUNT is a double, and the int casts drop any fraction (2.9 becomes 2); Key
                    // in case 3 receives the double unchanged.
                    CSingleton<PlayerData>.Instance.SetDia((int)m_PostItem.COUNT);
                    break;
                case 2: //honor
                    CSingleton<PlayerData>.Instance.Honor += (int)m_PostItem.COUNT;
                    break;
                case 3: //key
                    CSingleton<PlayerData>.Instance.Key += m_PostItem.COUNT;
                    break;
                case 4: //powder
                    CSingleton<PlayerData>.Instance.MagicPowder += (int)m_PostItem.COUNT;
                    break;
                case 5: //row pack
                    CSingleton<PlayerData>.Instance.SetDia(28500);
                    CSingleton<PlayerData>.Instance.Honor += 3000;
                    CSingleton<PlayerData>.Instance.MagicPowder += 36000;
                    
                    Item.Instance.Itemx2_power(14400);
                    break;
                case 6: //midlle pack
                    CSingleton<PlayerData>.Instance.SetDia(65000);
                    CSingleton<PlayerData>.Instance.Honor += 7250;
                    CSingleton<PlayerData>.Instance.MagicPowder += 95000;
                    
                    Item.Instance.Pack2(18000);
                    break;
                case 7: //high pack
                    CSingleton<PlayerData>.Instance.SetDia(105000);
                    CSingleton<PlayerData>.Instance.Honor += 11250;
                    CSingleton<PlayerData>.Instance.MagicPowder += 135000;
                    
                    Item.Instance.Pack3(18000);
                    break;
                case 8: //best pack
                    CSingleton<PlayerData>.Instance.SetDia(145000);
                    CSingleton<PlayerData>.Instance.Honor += 16300;
                    CSingleton<PlayerData>.Instance.MagicPowder += 195000;
                    
                    Item.Instance.Pack4(18000);
                    break;
                case 9: //once 1
                    CSingleton<PlayerData>.Instance.SetDia(4000);
                    break;
                case 10: //once 2
                    CSingleton<PlayerData>.Instance.Honor += 400;
                    break;
                case 11: //once 3
                    Item.Instance.Pack2(10800);
                    break;
                case 12: // once add 1
                    CSingleton<PlayerData>.Instance.SetDia(2000);
                    CSingleton<PlayerData>.Instance.Honor += 200;
                    // Cases 12, 13 and 14 raise the package rebirth count by 3, 6 and 9, alongside
                    // diamonds and honor in the same 1:2:3 ratio.
                    CSingleton<DataManager>.Instance.m_PackageRebirthCtn += 3;
                    break;
                case 13: // once add 2
                    CSingleton<PlayerData>.Instance.SetDia(4000);
                    CSingleton<PlayerData>.Instance.Honor += 400;
                    CSingleton<DataManager>.Instance.m_PackageRebirthCtn += 6;
                    break;
                case 14: // once add 3
                    CSingleton<PlayerData>.Instance.SetDia(6000);
                    CSingleton<PlayerData>.Instance.Honor += 600;
                    CSingleton<DataManager>.Instance.m_PackageRebirthCtn += 9;
                    break;
                case 15: // once tournament 1
                    CSingleton<PlayerData>.Instance.SetDia(6000);
                    CSingleton<PlayerData>.Instance.Honor += 600;
                    Item.Instance.Pack4(3600);
                    break;
                case 16: // once tournament 2
                    CSingleton<PlayerData>.Instance.SetDia(12000);
                    CSingleton<PlayerData>.Instance.Honor += 1200;
                    Item.Instance.Pack4(7200);
                    break;
                case 17: // once tournament 3
                    CSingleton<PlayerData>.Instance.SetDia(18000);
                    CSingleton<PlayerData>.Instance.Honor += 1800;
                    Item.Instance.Pack4(10800);
                    break;
                case 18: // shop dia sword
                    CSingleton<PlayerData>.Instance.SetDia(6990);
                    // Each of the five masks keeps one bit per unlocked item. OR-ing sets bit 0
                    // (value 1) and leaves the other bits untouched, so granting the same item
                    // again changes nothing.
                    CSingleton<PlayerData>.Instance.CSwordK |= 1 << 0;
                    CSingleton<PlayerData>.Instance.CSwordS |= 1 << 0;
                    CSingleton<PlayerData>.Instance.CSwordA |= 1 << 0;
                    CSingleton<PlayerData>.Instance.CSwordW |= 1 << 0;
                    CSingleton<PlayerData>.Instance.CSwordD |= 1 << 0;
                    break;
                case 19: // shop dia armor
                    CSingleton<PlayerData>.Instance.SetDia(4990);
                    // 1 << 6 is 64, set in each of the five costume masks in the same way as case
                    // 18.
                    CSingleton<PlayerData>.Instance.CostumeK |= 1 << 6;
                    CSingleton<PlayerData>.Instance.CostumeS |= 1 << 6;
                    CSingleton<PlayerData>.Instance.CostumeA |= 1 << 6;
                    CSingleton<PlayerData>.Instance.CostumeW |= 1 << 6;
                    CSingleton<PlayerData>.Instance.CostumeD |= 1 << 6;
                    break;
                case 20: // shop honor sword
                    CSingleton<PlayerData>.Instance.Honor += 690;
                    // 1 << 11 is 2048, OR-ed into all five sword masks.
                    CSingleton<PlayerData>.Instance.CSwordK |= 1 << 11;
                    CSingleton<PlayerData>.Instance.CSwordS |= 1 << 11;
                    CSingleton<PlayerData>.Instance.CSwordA |= 1 << 11;
                    CSingleton<PlayerData>.Instance.CSwordW |= 1 << 11;
                    CSingleton<PlayerData>.Instance.CSwordD |= 1 << 11;
                    break;
                case 21: // shop honor armor
                    CSingleton<PlayerData>.Instance.Honor += 490;
                    // 1 << 19 is 524288, OR-ed into all five costume masks.
                    CSingleton<PlayerData>.Instance.CostumeK |= 1 << 19;
                    CSingleton<PlayerData>.Instance.CostumeS |= 1 << 19;
                    CSingleton<PlayerData>.Instance.CostumeA |= 1 << 19;
                    CSingleton<PlayerData>.Instance.CostumeW |= 1 << 19;
                    CSingleton<PlayerData>.Instance.CostumeD |= 1 << 19;
                    break;
                case 22: // daily dia
                    CSingleton<PlayerData>.Instance.SetDia(20000);
                    break;
                case 23: // daily honor
                    CSingleton<PlayerData>.Instance.Honor += 4000;
                    break;
            }

            // All four currency displays refresh after every branch, including codes that match no
            // case.
            IdleGameManager.Instance.Label_Dia_Print();
            IdleGameManager.Instance.Print_Honor();
            IdleGameManager.Instance.Label_Key_Print();
            IdleGameManager.Instance.ResetPowderCnt();
            
            // The owner receives POST_NO, not the row index, and sends it as post_id.
            m_Callback(m_PostItem.POST_NO);
            // Clearing turns further clicks into no-ops until SetData supplies a new callback, so
            // repeated taps on one row grant only once.
            m_Callback = null;
        }
    }
}
