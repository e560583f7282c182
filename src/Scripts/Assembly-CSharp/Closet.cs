/*
 * Two cell types for a closet screen, one for armor and one for swords, each filled by one of two
 * Set_cell overloads. A level cell compares the player's owned level for the job letter (K, S, A,
 * W or D) with the cell's level, while a costume cell tests one bit of the player's costume
 * bitmask for that job. Both draw the cell bright when owned and dark gray when locked, and
 * remember the job, index, costume sprite name and lock state. A click sends a name, a description
 * and the lock state to Closet.Instance, taking the costume branch when m_Path does not compare
 * equal to an empty string and the level branch otherwise.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ClosetArmorCell : MonoBehaviour
{
	/// <summary>
	/// Level cell. lv is zero-based and shown one higher, so lv 0 reads LV.1. A job letter outside
	/// the five leaves the owned level at 0, so only lv 0 counts as owned.
	/// </summary>
	public void Set_cell(ObscuredString job, ObscuredInt lv)
	{
		this.m_Job = job;
		this.m_idx = lv;
		ObscuredInt ownedLv = 0;
		if (CSingleton<StringManager>.Instance.Compare(job, "K"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.KWeaponLV;
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "S"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.SWeaponLV;
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "A"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.AWeaponLV;
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "W"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.WWeaponLV;
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "D"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.DWeaponLV;
		}
		this.m_Img.gameObject.SetActive(true);
		this.m_Img.spriteName = CSingleton<ArmorDataManager>.Instance.Get_SpriteName(job, lv);
		this.m_Img.MakePixelPerfect();
		this.m_Img.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		this.m_Lv.text = CSingleton<StringManager>.Instance.Concat(new string[]
		{
			"LV.",
			((int)(lv + 1)).ToString()
		});
		// Owned levels are 0..ownedLv: with KWeaponLV 3, lv 3 is bright and lv 4 is gray and
		// locked.
		if (ownedLv >= lv)
		{
			this.m_Img.color = Color.white;
			this.m_Lockflag = false;
		}
		else
		{
			this.m_Img.color = new Color(0.2f, 0.2f, 0.2f, 1f);
			this.m_Lockflag = true;
		}
	}

	/// <summary>
	/// Costume cell. str is the sprite name and also marks the cell as a costume for Btn_Click; idx
	/// indexes GetCostumeArmorListForCloset, whose BIT_NO is a mask tested against the job's
	/// owned-costume bits.
	/// </summary>
	public void Set_cell(ObscuredString job, ObscuredString str, ObscuredInt idx)
	{
		this.m_Job = job;
		this.m_Path = str;
		this.m_idx = idx;
		ObscuredInt bitNo = GameDataManager.GetCostumeArmorListForCloset()[(int)idx].BIT_NO;
		if (CSingleton<StringManager>.Instance.Compare(job, "K"))
		{
			// E.g. CostumeK 5 (binary 101) with BIT_NO 4 gives 4 and unlocks; with BIT_NO 2 gives
			// 0 and locks. An unknown job letter matches no branch, leaving the color and lock
			// flag from earlier use.
			if (((int)CSingleton<PlayerData>.Instance.CostumeK & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "S"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CostumeS & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "A"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CostumeA & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "W"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CostumeW & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "D"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CostumeD & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		this.m_CostumeImg.gameObject.SetActive(true);
		this.m_CostumeImg.spriteName = str;
		this.m_CostumeImg.MakePixelPerfect();
		this.m_CostumeImg.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		// Costume cells show no level text.
		this.m_Lv.text = string.Empty;
	}

	/// <summary>
	/// Builds the bottom panel text for this cell and passes it to Closet together with the cell's
	/// lock state and a ring effect placed on this cell.
	/// </summary>
	public void Btn_Click()
	{
		string item = string.Empty;
		string desc = string.Empty;
		// A non-empty m_Path means the cell was last filled by the costume overload.
		if (!CSingleton<StringManager>.Instance.Compare(this.m_Path, string.Empty))
		{
			desc = GameDataManager.GetCostumeArmorListForCloset()[(int)this.m_idx].ABILITY;
			item = GameDataManager.GetCostumeArmorListForCloset()[(int)this.m_idx].NAME;
			string bot_RedTxt;
			// Costume indices 0, 1 and 23 get their own bottom text key; every other costume uses
			// the generic buy text.
			if ((int)this.m_idx == 0)
			{
				bot_RedTxt = CSingleton<StringManager>.Instance.GetString("str_shop_buy_dia_armor");
			}
			else if ((int)this.m_idx == 1)
			{
				bot_RedTxt = CSingleton<StringManager>.Instance.GetString("str_shop_buy_honor_armor");
			}
			else if ((int)this.m_idx == 23)
			{
				bot_RedTxt = CSingleton<StringManager>.Instance.GetString("str_closet_special_attend");
			}
			else
			{
				bot_RedTxt = CSingleton<StringManager>.Instance.GetString("str_shop_buy");
			}
			Closet.Instance.Set_Bot(item, desc, bot_RedTxt);
			// The final true marks a costume selection; the level branch passes false.
			Closet.Instance.Set_Button("armor", this.m_Job, this.m_idx, true);
			Closet.Instance.Set_ButtonState(this.m_Lockflag);
			Closet.Instance.Set_RingArmorEf(this.m_Job, base.gameObject);
		}
		else
		{
			item = CSingleton<StringManager>.Instance.GetString((string)CSingleton<ArmorDataManager>.Instance.GetArmorName(this.m_Job, this.m_idx));
			// The int cast truncates toward zero, e.g. 150.7 becomes 150, which is then shown as
			// the localized HP label, ' + ', the value passed through AddComma and '%'.
			ObscuredFloat power = CSingleton<ArmorDataManager>.Instance.ArmorIndex(this.m_idx, "power");
			ObscuredInt num = (int)power;
			desc = CSingleton<StringManager>.Instance.Concat(new string[]
			{
				CSingleton<StringManager>.Instance.GetString("str_hp"),
				" + "
			});
			desc = CSingleton<StringManager>.Instance.Concat(new string[]
			{
				desc,
				CSingleton<StringManager>.Instance.AddComma(num),
				"%"
			});
			Closet.Instance.Set_Bot(item, desc, string.Empty);
			Closet.Instance.Set_Button("armor", this.m_Job, this.m_idx, false);
			Closet.Instance.Set_ButtonState(this.m_Lockflag);
			Closet.Instance.Set_RingArmorEf(this.m_Job, base.gameObject);
		}
	}

	public UISprite m_Img;

	public UISprite m_CostumeImg;

	public UILabel m_Lv;

	private ObscuredString m_Job;

	private ObscuredInt m_idx = 0;

	/// <summary>
	/// Empty by default, so an armor cell never given a costume takes the level branch in
	/// Btn_Click.
	/// </summary>
	private ObscuredString m_Path = string.Empty;

	/// <summary>
	/// True when the player does not own the shown level or costume; forwarded to
	/// Closet.Set_ButtonState.
	/// </summary>
	private ObscuredBool m_Lockflag;
}
/// <summary>
/// Sword counterpart of ClosetArmorCell, reading sword levels and CSword bitmasks and rotating its
/// sprite by the job's sword angle.
/// </summary>
public class ClosetSwordCell : MonoBehaviour
{
	public void Set_cell(ObscuredString job, ObscuredInt lv)
	{
		this.m_Job = job;
		this.m_idx = lv;
		// Cleared so a reused cell last filled as a costume takes the level branch in Btn_Click.
		this.m_Path = string.Empty;
		ObscuredInt ownedLv = 0;
		if (CSingleton<StringManager>.Instance.Compare(job, "K"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.KSwordLV;
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "S"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.SSwordLV;
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "A"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.ASwordLV;
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "W"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.WSwordLV;
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "D"))
		{
			ownedLv = CSingleton<PlayerData>.Instance.DSwordLV;
		}
		this.m_Img.gameObject.SetActive(true);
		this.m_Img.spriteName = CSingleton<SwordDataManager>.Instance.Get_SpriteName(job, lv);
		this.m_Img.MakePixelPerfect();
		this.m_Img.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
		// Rotation depends on the job letter only, so every level of one job shares one angle.
		this.m_Img.transform.rotation = CSingleton<SwordDataManager>.Instance.Get_SwordEngle(job);
		this.m_Lv.text = CSingleton<StringManager>.Instance.Concat(new string[]
		{
			"LV.",
			((int)(lv + 1)).ToString()
		});
		// Same rule as armor: levels 0..ownedLv are bright, higher ones gray and locked.
		if (ownedLv >= lv)
		{
			this.m_Img.color = Color.white;
			this.m_Lockflag = false;
		}
		else
		{
			this.m_Img.color = new Color(0.2f, 0.2f, 0.2f, 1f);
			this.m_Lockflag = true;
		}
	}

	public void Set_cell(ObscuredString job, ObscuredString str, ObscuredInt idx)
	{
		this.m_Job = job;
		this.m_Path = str;
		this.m_idx = idx;
		// BIT_NO from the sword costume list, tested against CSwordK..CSwordD the same way armor
		// costumes test their bitmasks.
		ObscuredInt bitNo = GameDataManager.GetCostumeSwordListForCloset()[(int)idx].BIT_NO;
		if (CSingleton<StringManager>.Instance.Compare(job, "K"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CSwordK & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "S"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CSwordS & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "A"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CSwordA & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "W"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CSwordW & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		else if (CSingleton<StringManager>.Instance.Compare(job, "D"))
		{
			if (((int)CSingleton<PlayerData>.Instance.CSwordD & (int)bitNo) > 0)
			{
				this.m_CostumeImg.color = Color.white;
				this.m_Lockflag = false;
			}
			else
			{
				this.m_CostumeImg.color = new Color(0.2f, 0.2f, 0.2f, 1f);
				this.m_Lockflag = true;
			}
		}
		this.m_CostumeImg.gameObject.SetActive(true);
		this.m_CostumeImg.spriteName = str;
		this.m_CostumeImg.MakePixelPerfect();
		// Costume swords are drawn at 0.55 scale against 0.75 for level swords, with the same job
		// rotation.
		this.m_CostumeImg.transform.localScale = new Vector3(0.55f, 0.55f, 1f);
		this.m_CostumeImg.transform.rotation = CSingleton<SwordDataManager>.Instance.Get_SwordEngle(job);
		this.m_Lv.text = string.Empty;
	}

	public void Btn_Click()
	{
		string item = string.Empty;
		string desc = string.Empty;
		if (!CSingleton<StringManager>.Instance.Compare(this.m_Path, string.Empty))
		{
			desc = GameDataManager.GetCostumeSwordListForCloset()[(int)this.m_idx].ABILITY;
			item = GameDataManager.GetCostumeSwordListForCloset()[(int)this.m_idx].NAME;
			string bot_RedTxt;
			// Indices 0, 1 and 23 select their own texts, as for armor.
			if ((int)this.m_idx == 0)
			{
				bot_RedTxt = CSingleton<StringManager>.Instance.GetString("str_shop_buy_dia_sword");
			}
			else if ((int)this.m_idx == 1)
			{
				bot_RedTxt = CSingleton<StringManager>.Instance.GetString("str_shop_buy_honor_sword");
			}
			else if ((int)this.m_idx == 23)
			{
				bot_RedTxt = CSingleton<StringManager>.Instance.GetString("str_closet_special_attend");
			}
			else
			{
				bot_RedTxt = CSingleton<StringManager>.Instance.GetString("str_shop_buy");
			}
			Closet.Instance.Set_Bot(item, desc, bot_RedTxt);
			Closet.Instance.Set_Button("sword", this.m_Job, this.m_idx, true);
			Closet.Instance.Set_ButtonState(this.m_Lockflag);
			Closet.Instance.Set_RingSwordEf(this.m_Job, base.gameObject);
		}
		else
		{
			item = CSingleton<StringManager>.Instance.GetString((string)CSingleton<SwordDataManager>.Instance.GetSwordName(this.m_Job, this.m_idx));
			// Truncated to int like the armor power, then shown as the attack label, ' + ', the
			// value and '%'.
			ObscuredFloat power = CSingleton<SwordDataManager>.Instance.SwordIndex(this.m_idx, "power");
			ObscuredInt num = (int)power;
			desc = CSingleton<StringManager>.Instance.Concat(new string[]
			{
				CSingleton<StringManager>.Instance.GetString("str_att"),
				" + "
			});
			desc = CSingleton<StringManager>.Instance.Concat(new string[]
			{
				desc,
				CSingleton<StringManager>.Instance.AddComma(num),
				"%"
			});
			Closet.Instance.Set_Bot(item, desc, string.Empty);
			Closet.Instance.Set_Button("sword", this.m_Job, this.m_idx, false);
			Closet.Instance.Set_ButtonState(this.m_Lockflag);
			Closet.Instance.Set_RingSwordEf(this.m_Job, base.gameObject);
		}
	}

	public UISprite m_Img;

	public UISprite m_CostumeImg;

	public UILabel m_Lv;

	private ObscuredString m_Job;

	private ObscuredInt m_idx;

	private ObscuredString m_Path;

	private ObscuredBool m_Lockflag;
}
