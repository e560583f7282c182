/*
 * Fills a purchase popup from string inputs and routes its buy button by price. SetLabel parses
 * the after-price into m_APrice, writes the labels and picks the icon's atlas and sprite. Btn_Buy
 * later reuses that stored price to choose a Shop purchase method, so SetLabel has to run before
 * the button is pressed.
 */
using UnityEngine;

public class BuyPopup : MonoBehaviour
{
    public UILabel m_Title_name;
    public UILabel m_Honor;
    public UILabel m_Dia;
    public UILabel m_Powder;
    public UILabel m_Time;
    public UILabel m_Before_Price;
    public UILabel m_After_price;
    public UILabel m_limit;
    public UILabel m_BtnPrice;
    public UISprite m_BuffItemImage;

    /// <summary>
    /// Zero until SetLabel runs, so Btn_Buy matches no price and does nothing before then.
    /// </summary>
    private int m_APrice;
    public void SetLabel(string title, string honor, string dia, string powder, string time, string bprice, string aprice, string limit)
    {
        m_APrice = CSingleton<StringManager>.Instance.StringToInteger(aprice);

        m_Title_name.text = title;
        m_Honor.text = honor;
        m_Dia.text = dia;
        m_Powder.text = powder;
        m_Time.text = time;
        m_Before_Price.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger(bprice));
        m_After_price.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger(aprice));
        // The limit and button labels are optional and null-checked; the other labels are used
        // without a check.
        if(m_limit != null)
        {
            m_limit.text = limit;
        }

        if(m_BtnPrice != null)
        {
            m_BtnPrice.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger(aprice));
        }

		UIAtlas atlas = Resources.Load("Atlas/UIAtlas", typeof(UIAtlas)) as UIAtlas;

		// Prices above 33000 take their sprite from the second atlas. For example, 66000 loads
		// Atlas/P and then gets buff_elementary, while 33000 keeps UIAtlas and icon25.
		if (m_APrice > 33000)
        {
			atlas = Resources.Load("Atlas/P", typeof(UIAtlas)) as UIAtlas;
        }
		m_BuffItemImage.atlas = atlas;

		m_BuffItemImage.spriteName = "icon25";
		if (m_APrice == 66000)
        {
			m_BuffItemImage.spriteName = "buff_elementary";
        }
        else if(m_APrice == 99000)
        {
			m_BuffItemImage.spriteName = "buff_intermediate";
		}
        else if(m_APrice == 121000)
        {
			m_BuffItemImage.spriteName = "buff_advanced";
		}
	}

    public void Btn_Buy()
    {
		if (m_APrice == 33000)
		{
			Shop.Instance.Btn_Buy_GrowUP();
		}
        else if (m_APrice == 66000)
        {
			Shop.Instance.Btn_Buy_GrowUP2();
		}
		else if (m_APrice == 99000)
		{
			Shop.Instance.Btn_Buy_GrowUP3();
		}
		else if (m_APrice == 121000)
		{
			Shop.Instance.Btn_Buy_GrowUP4();
		}


	}

    public void OnClickDetail()
    {
        SoundGM.Instance.CallSound_1();
        GrowUpPack23.Instance.Btn_GrowUpWindow();
    }

}
