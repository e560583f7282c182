/*
 * Shows one relic's entry in a UI list: a level label, a name-and-level line, an icon and a
 * percentage bonus line, filled from the PlayerData and RelicAbility singletons. OnEnable and Fizz
 * read the saved level for the relic id in Num. A zero level goes to LV0, which dims the entry.
 * Any other level goes to Setting2, which writes the level or "MAX" and then calls Init. Init
 * looks the relic up again, this time through the separate _num index, and fills the icon, name
 * line and bonus line; m_Maxflag, shared across these methods, decides whether it writes "MAX".
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Num and _num are separate inspector values. Num drives the saved-level lookup, while _num (1 to
/// 20) is mapped in Init to the relic id whose icon, name level and bonus are shown.
/// </summary>
public class ReSellItem : MonoBehaviour {

	/// <summary>
	/// Relic id used as the key to RelicAbility.Get_RelicInfo and to pick which PlayerData.Relic
	/// field holds the level; only the 20 ids 3, 7 and 9 to 26 have a branch in OnEnable and Fizz.
	/// </summary>
	[SerializeField] private ObscuredInt Num;
	[SerializeField] public UILabel ReSellLV;

	[SerializeField] private GameObject ReSellRing;

	[SerializeField] private UILabel R_name_lv;
	[SerializeField] private UILabel R_introduce;

	[SerializeField] private UILabel R_Pulspower;

	public string m_RelicName;
	public UISprite m_StarImg;

	public GameObject m_Dark;
	/// <summary>
	/// Position index from 1 to 20 that Init maps to a relic id; with the default 0 or any other
	/// value no case matches, and Init looks up relic 0.
	/// </summary>
	[SerializeField] private ObscuredInt _num		= 0;
	/// <summary>
	/// True when the saved level has reached the relic's MaxLv. LV0 clears it, Setting2 recomputes
	/// it, MaxSet forces it, and Init reads it to choose between "MAX" and "Lv.n".
	/// </summary>
	private ObscuredBool m_Maxflag = false;

	/// <summary>
	/// Runs each time the object is enabled. It shows the icon and hides the ring before filling
	/// the entry, so an entry that is enabled again starts with the ring off.
	/// </summary>
	public void OnEnable()
	{
		m_StarImg.gameObject.SetActive(true);

		m_StarImg.MakePixelPerfect();
		ReSellRing.SetActive(false);
		// Only RelicName and MaxLv of this info are used here; if Num matches none of the branches
		// below, the labels keep whatever they held before.
		RelicInfo info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(Num);

		// The branches differ only in which PlayerData field they read; a level of 0 takes the LV0
		// path, and any other level takes Setting2.
		if(Num == 3)
		{
			if(CSingleton<PlayerData>.Instance.Relic3 == 0)
			{
				LV0(info.RelicName);
			}
			else
			{
				// Setting2 repeats this comparison and overwrites m_Maxflag, so the value Init
				// sees comes from there.
				if (CSingleton<PlayerData>.Instance.Relic3 >= info.MaxLv) m_Maxflag = true;
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic3);
			}
		}
		else if(Num == 11)
		{
			if(CSingleton<PlayerData>.Instance.Relic11 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic11 >= info.MaxLv) m_Maxflag = true;
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic11);
			}
		}
		else if(Num == 7)
		{
			if(CSingleton<PlayerData>.Instance.Relic7 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic7 >= info.MaxLv) m_Maxflag = true;
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic7);
			}
		}
		else if(Num == 17)
		{
			if(CSingleton<PlayerData>.Instance.Relic17 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic17 >= info.MaxLv) m_Maxflag = true;
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic17);
			}
		}
		else if(Num == 18)
		{
			if(CSingleton<PlayerData>.Instance.Relic18 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic18 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic18);
			}
		}
		else if(Num == 19)
		{
			if(CSingleton<PlayerData>.Instance.Relic19 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic19 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic19);
			}
		}
		else if(Num == 20)
		{
			if(CSingleton<PlayerData>.Instance.Relic20 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic20 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic20);
			}
		}
		else if(Num == 21)
		{
			if(CSingleton<PlayerData>.Instance.Relic21 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic21 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic21);
			}
		}
		else if(Num == 16)
		{
			if(CSingleton<PlayerData>.Instance.Relic16 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic16 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic16);
			}
		}
		else if(Num == 22)
		{
			if(CSingleton<PlayerData>.Instance.Relic22 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic22 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic22);
			}
		}
		else if(Num == 23)
		{
			if(CSingleton<PlayerData>.Instance.Relic23 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic23 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic23);
			}
		}
		else if(Num == 12)
		{
			if(CSingleton<PlayerData>.Instance.Relic12 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic12 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic12);
			}
		}
		else if(Num == 9)
		{
			if(CSingleton<PlayerData>.Instance.Relic9 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic9 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic9);
			}
		}
		else if(Num == 15)
		{
			if(CSingleton<PlayerData>.Instance.Relic15 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic15 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic15);
			}
		}
		else if(Num == 10)
		{
			if(CSingleton<PlayerData>.Instance.Relic10 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic10 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic10);
			}
		}
		else if(Num == 13)
		{
			if(CSingleton<PlayerData>.Instance.Relic13 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic13 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic13);
			}
		}
		else if(Num == 14)
		{
			if(CSingleton<PlayerData>.Instance.Relic14 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic14 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic14);
			}
		}
		else if(Num == 24)
		{
			if(CSingleton<PlayerData>.Instance.Relic24 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic24 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic24);
			}
		}
		else if(Num == 25)
		{
			if(CSingleton<PlayerData>.Instance.Relic25 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic25 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic25);
			}
		}
		else if(Num == 26)
		{
			if(CSingleton<PlayerData>.Instance.Relic26 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				if (CSingleton<PlayerData>.Instance.Relic26 >= info.MaxLv) m_Maxflag = true; 
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic26);
			}
		}
	}
	/// <summary>
	/// Refreshes the entry for Num like OnEnable but without touching the star image's visibility
	/// or the ring. It calls Init after either path, so a level-0 relic also gets its name, icon
	/// and bonus lines, and Init replaces the "Lv.0" text with "Lv." plus info.PrintLv. For a
	/// non-zero level Init runs twice, once inside Setting2 and once here.
	/// </summary>
	public void Fizz()
	{
		RelicInfo info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(Num);
		if(Num == 3)
		{
			if(CSingleton<PlayerData>.Instance.Relic3 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic3);
			}
			Init(info.RelicName);
		}
		else if(Num == 11)
		{
			if(CSingleton<PlayerData>.Instance.Relic11 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic11);
			}
			Init(info.RelicName);
		}
		else if(Num == 7)
		{
			if(CSingleton<PlayerData>.Instance.Relic7 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic7);
			}
			Init(info.RelicName);
		}
		else if(Num == 17)
		{
			if(CSingleton<PlayerData>.Instance.Relic17 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic17);
			}
			Init(info.RelicName);
		}
		else if(Num == 18)
		{
			if(CSingleton<PlayerData>.Instance.Relic18 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic18);
			}
			Init(info.RelicName);
		}
		else if(Num == 19)
		{

			if(CSingleton<PlayerData>.Instance.Relic19 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic19);
			}
			Init(info.RelicName);
		}
		else if(Num == 20)
		{
			if(CSingleton<PlayerData>.Instance.Relic20 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic20);
			}
			Init(info.RelicName);
		}
		else if(Num == 21)
		{
			if(CSingleton<PlayerData>.Instance.Relic21 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic21);
			}
			Init(info.RelicName);
		}
		else if(Num == 16)
		{
			if(CSingleton<PlayerData>.Instance.Relic16 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic16);
			}
			Init(info.RelicName);
		}
		else if(Num == 22)
		{
			if(CSingleton<PlayerData>.Instance.Relic22 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic22);
			}
			Init(info.RelicName);
		}
		else if(Num == 23)
		{
			if(CSingleton<PlayerData>.Instance.Relic23 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic23);
			}
			Init(info.RelicName);
		}
		else if(Num == 12)
		{
			if(CSingleton<PlayerData>.Instance.Relic12 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic12);
			}
			Init(info.RelicName);
		}
		else if(Num == 9)
		{
			if(CSingleton<PlayerData>.Instance.Relic9 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic9);
			}
			Init(info.RelicName);
		}
		else if(Num == 15)
		{
			if(CSingleton<PlayerData>.Instance.Relic15 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic15);
			}
			Init(info.RelicName);
		}
		else if(Num == 10)
		{
			if(CSingleton<PlayerData>.Instance.Relic10 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic10);
			}
			Init(info.RelicName);
		}
		else if(Num == 13)
		{
			if(CSingleton<PlayerData>.Instance.Relic13 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic13);
			}
			Init(info.RelicName);
		}
		else if(Num == 14)
		{
			if(CSingleton<PlayerData>.Instance.Relic14 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic14);
			}
			Init(info.RelicName);
		}
		else if(Num == 24)
		{
			if(CSingleton<PlayerData>.Instance.Relic24 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic24);
			}
			Init(info.RelicName);
		}
		else if(Num == 25)
		{
			if(CSingleton<PlayerData>.Instance.Relic25 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic25);
			}
			Init(info.RelicName);
		}
		else if(Num == 26)
		{
			if(CSingleton<PlayerData>.Instance.Relic26 == 0)
			{
				LV0(info.RelicName);
			}
			else{
				Setting2(info.RelicName, CSingleton<PlayerData>.Instance.Relic26);
			}
			Init(info.RelicName);
		}
	}

	/// <summary>
	/// Shows or hides the ReSellRing object; OnEnable hides it again.
	/// </summary>
	public void CallReSellRing(ObscuredBool _flag)
	{
		ReSellRing.SetActive(_flag ? true : false);
	}

	/// <summary>
	/// Sets the zero-level state: clears m_Maxflag, writes "Lv.0", stores the name and shows
	/// m_Dark. It does not call Init, so on the OnEnable path the icon sprite and the name and
	/// bonus lines are not updated.
	/// </summary>
	public void LV0(string _str)
	{
		m_Maxflag = false;
		ReSellLV.text = "Lv.0";
		m_RelicName = _str;
		m_Dark.SetActive(true);
	}

	/// <summary>
	/// Fills the entry for a non-zero level and hides m_Dark; the ReSellLV text written here is
	/// rewritten by Init, which it calls right after.
	/// </summary>
	void Setting2(ObscuredString _str, ObscuredInt _lv)
	{
		// Example: with MaxLv 10, a level of 10 or 12 gives true and "MAX", while a level of 9
		// gives false and "Lv.9".
		m_Maxflag = _lv >= CSingleton<RelicAbility>.Instance.Get_RelicInfo(Num).MaxLv;
		if(m_Maxflag){
			ReSellLV.text = "MAX";
		}
		else{
			ReSellLV.text = CSingleton<StringManager>.Instance.Concat("Lv.", _lv.ToString());
		}
		m_RelicName = _str;
		// Init reads _num rather than Num, so the icon and bonus shown follow _num's mapping.
		Init(_str);
		m_Dark.SetActive(false);
	}

	/// <summary>
	/// Forces the max state from outside without reading PlayerData or changing the name line; a
	/// later OnEnable or Fizz recomputes the flag from the saved level.
	/// </summary>
	public void MaxSet()
	{
		m_Maxflag = true;
		ReSellLV.text = "MAX";
	}

	/// <summary>
	/// Builds the detail lines for the relic chosen by _num; _str is used only as the name text.
	/// The ReSellLV text written here uses info.PrintLv, not the level that was passed to Setting2.
	/// </summary>
	public void Init(ObscuredString _str)
	{
		ObscuredFloat power = 0.0f;
		RelicInfo info = new RelicInfo();
		ObscuredInt tmpNum = 0;
		// Maps the 1-to-20 index to relic ids in the same order as the branches in OnEnable and
		// Fizz; for example, _num 4 gives relic 17 and _num 12 gives relic 12.
		switch(_num)
		{
		case 1:
			tmpNum = 3;
			break;
		case 2:
			tmpNum = 11;
			break;
		case 3:
			tmpNum = 7;
			break;
		case 4:
			tmpNum = 17;
			break;
		case 5:
			tmpNum = 18;
			break;
		case 6:
			tmpNum = 19;
			break;
		case 7:
			tmpNum = 20;
			break;
		case 8:
			tmpNum = 21;
			break;
		case 9:
			tmpNum = 16;
			break;
		case 10:
			tmpNum = 22;
			break;
		case 11:
			tmpNum = 23;
			break;
		case 12:
			tmpNum = 12;
			break;
		case 13:
			tmpNum = 9;
			break;
		case 14:
			tmpNum = 15;
			break;
		case 15:
			tmpNum = 10;
			break;
		case 16:
			tmpNum = 13;
			break;
		case 17:
			tmpNum = 14;
			break;
		case 18:
			tmpNum = 24;
			break;
		case 19:
			tmpNum = 25;
			break;
		case 20:
			tmpNum = 26;
			break;
		}

		// The side value is treated as a fraction: below it is multiplied by 100, rounded and
		// shown with "%".
		power = CSingleton<RelicAbility>.Instance.Get_Side(tmpNum);
		info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(tmpNum);

		m_StarImg.spriteName = info.ImgName;
		m_StarImg.MakePixelPerfect();


		// The name line uses info.MaxFlag from RelicAbility, while the ReSellLV text below uses
		// m_Maxflag from the saved level, so the two can show different states.
		if(info.MaxFlag){
			R_name_lv.text = CSingleton<StringManager>.Instance.Concat((string)_str, "(MAX)");
		}else{
			R_name_lv.text = CSingleton<StringManager>.Instance.Concat((string)_str, "(Lv.", info.PrintLv.ToString(),")");
		}
		if(m_Maxflag)
		{
			ReSellLV.text = "MAX";
		}
		else
		{
			ReSellLV.text = CSingleton<StringManager>.Instance.Concat("Lv.", info.PrintLv.ToString());
		}

		// Example: a side value of 0.157 becomes 15.7, rounds to 16 and is shown as the plus-power
		// string followed by "16%".
		power *= 100.0f;
		power = Mathf.Round(power);

		// A value that rounds to 0, such as 0.004 (0.4 after scaling), shows only the localized
		// string, with no number or "%".
		if(power == 0.0f)
		{
			R_Pulspower.text = CSingleton<StringManager>.Instance.GetString("str_relic_plus_power");
		}
		else
		{
			// The rounded value is cast to int before being passed to AddComma, and "%" is
			// appended after it.
			R_Pulspower.text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.GetString("str_relic_plus_power"), CSingleton<StringManager>.Instance.AddComma((int)power), "%");	
		}
	}

	/// <summary>
	/// Sets only the introduction label; no other method in this class writes R_introduce.
	/// </summary>
	public void init2(ObscuredString str)
	{
		R_introduce.text = str;
	}
}
