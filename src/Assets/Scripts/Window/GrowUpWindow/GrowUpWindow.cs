/*
 * Shows a growth-package window: a header with title, totals, duration and buff icon, and ten
 * reward rows cloned from one prefab. Awake builds the rows once under m_grid. OnEnable refills
 * them every time the window is shown, reading GrowUpPack23.Instance.m_2or3 to choose one of four
 * tiers of hard-coded display strings. Row i of each chosen table goes into m_GrowList[i], and
 * Unity runs Awake before the first OnEnable, so the list is filled before it is read.
 */
using UnityEngine;

using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the labels and buff sprite of one reward row; GrowUpWindow looks it up on each prefab
/// clone and writes into these fields directly.
/// </summary>
public class GrowupPan : MonoBehaviour
{
	public UILabel m_Label_stage;
	public UILabel m_Label_dia;
	public UILabel m_Label_honor;
	public UILabel m_Label_powder;
	public UILabel m_Label_buff;
	public UISprite m_BuffImage;
}

public class GrowUpWindow : MonoBehaviour
{
	public GameObject m_grid;
	public UILabel Label_title_name;

	public UILabel m_TotalHonor;

	public UILabel m_TotalDia;
	public UILabel m_TotalPowder;

	public UILabel m_TotalTime;	

	public UILabel m_Label_stage;

	public UISprite m_BuffItemImage;

	public UILabel m_LabelComment;
	
	/// <summary>
	/// Reassigned on every OnEnable, so a tier change between openings also switches the atlas the
	/// buff sprites draw from.
	/// </summary>
	UIAtlas m_Atlas = null;
	/// <summary>
	/// The tables are display text with thousands separators already in place, not numbers. Every
	/// per-row table must hold ten entries, matching the ten rows built in Awake and the fixed loop
	/// in OnEnable.
	/// </summary>
	string[] m_Stage = { "100", "200", "300", "400", "500", "600", "700", "800", "900", "1,000"};
	string[] m_Honor = { "80", "100", "200", "250", "300", "350", "400", "450", "500", "550"},
		m_Dia = { "100", "200", "500", "1,000", "2,000", "3,000", "4,000", "5,000", "6,000", "7,000"},
		m_Powder = { "100", "500", "1,000", "2,000", "3,000", "4,000", "5,000", "6,000", "7,000", "8,000"};

	string[] m_Stage2 = { "1,100", "1,200", "1,300", "1,400", "1,500", "1,600", "1,700", "1,800", "1,900", "2,000" };
	string[] m_Honor2 = { "500", "550", "600", "650", "700", "750", "800", "850", "900", "950" },
		m_Dia2 = { "2,000", "3,000", "4,000", "5,000", "6,000", "7,000", "8,000", "9,000", "10,000", "11,000"},
		m_Powder2 = { "5,000", "6,000", "7,000", "8,000", "9,000", "10,000", "11,000", "12,000", "13,000", "14,000"};

	string[] m_Stage3 = { "2,100", "2,200", "2,300", "2,400", "2,500", "2,600", "2,700", "2,800", "2,900", "3,000"};
	string[] m_Honor3 = { "900", "950", "1,000", "1,050", "1,100", "1,150", "1,200", "1,250", "1,300", "1,350"},
		m_Dia3 = { "6,000", "7,000", "8,000", "9,000", "10,000", "11,000", "12,000", "13,000", "14,000", "15,000"},
		m_Powder3 = { "9,000", "10,000", "11,000", "12,000", "13,000", "14,000", "15,000", "16,000", "17,000", "18,000" };

	string[] m_Stage4 = { "3,100", "3,200", "3,300", "3,400", "3,500", "3,600", "3,700", "3,800", "3,900", "4,000" };
	string[] m_Honor4 = { "1,100", "1,200", "1,400", "1,500", "1,600", "1,700", "1,800", "1,900", "2,000", "2,100" },
		m_Dia4 = { "10,000", "11,000", "12,000", "13,000", "14,000", "15,000", "16,000", "17,000", "18,000", "19,000" },
		m_Powder4 = { "15,000", "16,000", "17,000", "18,000", "19,000", "20,000", "21,000", "22,000", "23,000", "24,000"};

	/// <summary>
	/// Header totals for tiers 0 to 3, indexed like m_Title_name. They are shown as stored and are
	/// not summed from the row tables.
	/// </summary>
	string[] m_Total_honor = { "3,000", "7,250", "11,250", "16,300" },
		m_Total_dia = { "28,500", "65,000", "105,000", "145,000" },
		m_Total_powder = { "36,000", "95,000", "135,000", "195,000" };

	/// <summary>
	/// Localization keys, not display text; StringManager resolves the chosen key when the window
	/// opens.
	/// </summary>
	string[] m_Title_name = { "str_growup_row", "str_growup_middle", "str_growup_high", "str_growup_best" };
	
	List<GrowupPan> m_GrowList = new List<GrowupPan>();

	/// <summary>
	/// The row count comes from m_Stage.Length, so ten GrowupPan clones are parented under m_grid.
	/// </summary>
	void Awake()
	{
		// The prefab is activated before each AddChild so the clones start active.
		GameObject trans = Resources.Load("Prefab/GrowUp/growuppan") as GameObject;
		trans.SetActive(false);
		for(ObscuredInt i = 0; i < m_Stage.Length; ++i)
		{
			trans.SetActive(true);
			GrowupPan panel = NGUITools.AddChild(m_grid, trans).GetComponent<GrowupPan>();
			m_GrowList.Add(panel);
		}
	}

	/// <summary>
	/// Two objects shown only in the default tier and hidden in every other tier.
	/// </summary>
	public GameObject[] m_Free;

	/// <summary>
	/// Tier mapping traced through the branches: m_2or3 of 2 uses index 1 and the second tables, 3
	/// uses index 2, 4 or 5 use index 3, and any other value, including 0, 1 or 6, falls to the
	/// default tier at index 0.
	/// </summary>
	void OnEnable()
	{
		// Any m_2or3 above 1 loads the "Atlas/P" atlas; otherwise the default "Atlas/UIAtlas" is
		// used.
		m_Atlas = Resources.Load("Atlas/UIAtlas", typeof(UIAtlas)) as UIAtlas;
		if(GrowUpPack23.Instance.m_2or3 > 1)
			m_Atlas = Resources.Load("Atlas/P", typeof(UIAtlas)) as UIAtlas;
		
		if(GrowUpPack23.Instance.m_2or3 == 2)
		{
			m_Free[0].SetActive(false);
			m_Free[1].SetActive(false);

			Label_title_name.text = StringManager.Instance.GetString(m_Title_name[1]);

			m_TotalHonor.text = m_Total_honor[1];
			m_TotalDia.text = m_Total_dia[1];
			m_TotalPowder.text = m_Total_powder[1];

			m_TotalTime.text = StringManager.Instance.Concat("5", StringManager.Instance.GetString("str_hour"));

			m_BuffItemImage.atlas = m_Atlas;
			m_BuffItemImage.spriteName = "buff_elementary";
		}
		else if(GrowUpPack23.Instance.m_2or3 == 3)
		{
			m_Free[0].SetActive(false);
			m_Free[1].SetActive(false);

			Label_title_name.text = StringManager.Instance.GetString(m_Title_name[2]);

			m_TotalHonor.text = m_Total_honor[2];
			m_TotalDia.text = m_Total_dia[2];
			m_TotalPowder.text = m_Total_powder[2];

			m_TotalTime.text = StringManager.Instance.Concat("5", StringManager.Instance.GetString("str_hour"));

			m_BuffItemImage.atlas = m_Atlas;
			m_BuffItemImage.spriteName = "buff_intermediate";
		}
		else if(GrowUpPack23.Instance.m_2or3 == 4 || GrowUpPack23.Instance.m_2or3 == 5)
		{
			m_Free[0].SetActive(false);
			m_Free[1].SetActive(false);

			Label_title_name.text = StringManager.Instance.GetString(m_Title_name[3]);

			m_TotalHonor.text = m_Total_honor[3];
			m_TotalDia.text = m_Total_dia[3];
			m_TotalPowder.text = m_Total_powder[3];
			
			m_TotalTime.text = StringManager.Instance.Concat("5", StringManager.Instance.GetString("str_hour"));
			
			m_BuffItemImage.atlas = m_Atlas;
			m_BuffItemImage.spriteName = "buff_advanced";
		}
		else
		{
			// The default tier is the only one that shows m_Free, lists a 4 hour duration instead
			// of 5, and uses the "icon25" sprite.
			m_Free[0].SetActive(true);
			m_Free[1].SetActive(true);

			Label_title_name.text = StringManager.Instance.GetString(m_Title_name[0]);

			m_TotalHonor.text = m_Total_honor[0];
			m_TotalDia.text = m_Total_dia[0];
			m_TotalPowder.text = m_Total_powder[0];

			m_TotalTime.text = StringManager.Instance.Concat("4", StringManager.Instance.GetString("str_hour"));

			m_BuffItemImage.atlas = m_Atlas;
			m_BuffItemImage.spriteName = "icon25";
		}

		// Uses a different threshold from the tier branches: every value above 3, including values
		// that fall to the default tier, gets the second comment key.
		m_LabelComment.text = StringManager.Instance.GetString("str_growup_package_comment");
		if(GrowUpPack23.Instance.m_2or3 > 3)
			m_LabelComment.text = StringManager.Instance.GetString("str_growup_package_comment2");

		// Loops a fixed ten times rather than over m_GrowList.Count, so both the list and the
		// tables must keep exactly ten entries or indexing throws.
		for(int i = 0; i < 10; ++i)
		{
			if(GrowUpPack23.Instance.m_2or3 == 2)
			{
				m_GrowList[i].m_Label_honor.text = m_Honor2[i];
				m_GrowList[i].m_Label_dia.text = m_Dia2[i];
				m_GrowList[i].m_Label_powder.text = m_Powder2[i];
				// The bracketed hex prefix is NGUI color markup that tints the stage number; the
				// other labels keep their default color.
				m_GrowList[i].m_Label_stage.text = "[FBD9AC]" + m_Stage2[i];
				m_GrowList[i].m_Label_buff.text = StringManager.Instance.Concat("30", StringManager.Instance.GetString("str_minute"));

				m_GrowList[i].m_BuffImage.atlas = m_Atlas;
				m_GrowList[i].m_BuffImage.spriteName = "buff_elementary";
			}
			else if(GrowUpPack23.Instance.m_2or3 == 3)
			{
				m_GrowList[i].m_Label_honor.text = m_Honor3[i];
				m_GrowList[i].m_Label_dia.text = m_Dia3[i];
				m_GrowList[i].m_Label_powder.text = m_Powder3[i];
				m_GrowList[i].m_Label_stage.text = "[FBD9AC]" + m_Stage3[i];
				m_GrowList[i].m_Label_buff.text = StringManager.Instance.Concat("30", StringManager.Instance.GetString("str_minute"));

				m_GrowList[i].m_BuffImage.atlas = m_Atlas;
				m_GrowList[i].m_BuffImage.spriteName = "buff_intermediate";
			}
			else if(GrowUpPack23.Instance.m_2or3 == 4 || GrowUpPack23.Instance.m_2or3 == 5)
			{
				m_GrowList[i].m_Label_honor.text = m_Honor4[i];
				m_GrowList[i].m_Label_dia.text = m_Dia4[i];
				m_GrowList[i].m_Label_powder.text = m_Powder4[i];
				m_GrowList[i].m_Label_stage.text = "[FBD9AC]" + m_Stage4[i];
				m_GrowList[i].m_Label_buff.text = StringManager.Instance.Concat("30", StringManager.Instance.GetString("str_minute"));

				m_GrowList[i].m_BuffImage.atlas = m_Atlas;
				m_GrowList[i].m_BuffImage.spriteName = "buff_advanced";
			}
			else
			{
				m_GrowList[i].m_Label_honor.text = m_Honor[i];
				m_GrowList[i].m_Label_dia.text = m_Dia[i];
				m_GrowList[i].m_Label_powder.text = m_Powder[i];
				m_GrowList[i].m_Label_stage.text = "[FBD9AC]" + m_Stage[i];

				// In the default tier only the first two rows give a 5 minute buff; rows 2 to 9
				// and every row in the other tiers give 30 minutes.
				if(i == 0 || i == 1)
					m_GrowList[i].m_Label_buff.text = StringManager.Instance.Concat("5", StringManager.Instance.GetString("str_minute"));
				else
					m_GrowList[i].m_Label_buff.text = StringManager.Instance.Concat("30", StringManager.Instance.GetString("str_minute"));
				
				m_GrowList[i].m_BuffImage.atlas = m_Atlas;
				m_GrowList[i].m_BuffImage.spriteName = "icon25";
			}
		}
	}	
}
