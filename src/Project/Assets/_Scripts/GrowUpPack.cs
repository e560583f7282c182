/*
 * Drives the grow-up pack panel: Init reads tier bits from PlayerData.Bitflag_growup into m_2or3,
 * and then Set_m_GrowUpPack, Check_State and FreeUse use that value to refresh the panel's
 * visibility, its stage-reward button and its price labels. Check_State finds the lowest pending
 * bit in the tier's GrowUpPack field. Once the player's stage reaches that step, Send_Reward posts
 * the reward, clears the bit and runs Check_State again, so every reachable step is claimed in one
 * chain. After the post, Set_Label shows a confirm popup whose buttons call LastReward. Btn_Click
 * and OpenPriview fill BuyPopup objects with per-tier text.
 */
#pragma warning disable 168
#pragma warning disable 219

using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class GrowUpPack23 : MonoBehaviour {

	/// <summary>
	/// Set in Awake; if several instances wake, Instance returns the last one.
	/// </summary>
	private static GrowUpPack23 instance = null;                                          // 전역 접근시킬 변수

	public GameObject m_GrowUpPack;
	[SerializeField] private UILabel m_Label_Grow;
	/// <summary>
	/// Holds Get_Reward while a claim is pending; Send_Reward acts only when it is non-null and
	/// clears it afterwards.
	/// </summary>
	private Action<int> m_Callback;
	/// <summary>
	/// Number passed to Get_Reward, one below the stage that unlocks the step, e.g. 1300 for stage
	/// 1301.
	/// </summary>
	private ObscuredInt m_RewardNumber;
	/// <summary>
	/// The single bit of the tier's GrowUpPack field that Send_Reward clears with XOR.
	/// </summary>
	private ObscuredInt m_Bit;

	public UILabel m_Label_limite;
	public UILabel m_Label_title;

	public static GrowUpPack23 Instance {
		get {
			return instance;
		}
	}

	//======================================================================================================================//
	//                                                   GrowUp                                                            //
	//======================================================================================================================//

	public GameObject m_Lock;
	public GameObject m_Priview;
	public GameObject m_BuyPopup;
	public GameObject GrowUpWindow;

	/// <summary>
	/// Tier code set by Init: 2, 3 or 4 for the three bit groups, 5 for bit 1024; every method
	/// branches on it.
	/// </summary>
	public ObscuredInt m_2or3;

	void Awake() {
		instance = this;
	}

	void Start() {
		Init();
	}

	/// <summary>
	/// The groups are checked in rising order and each overwrites the one before, so the highest
	/// set group decides; e.g. Bitflag_growup = 9 (bits 1 and 8) ends with m_2or3 = 3. Bit 64 is
	/// not read here, and if no group bit is set, m_2or3 and the title keep their previous values.
	/// </summary>
	public void Init() {

		ObscuredInt flag_tier2 = CSingleton<PlayerData>.Instance.Bitflag_growup & 1;
		ObscuredInt flag_tier2_1 = CSingleton<PlayerData>.Instance.Bitflag_growup & 2;
		ObscuredInt flag_tier2_2 = CSingleton<PlayerData>.Instance.Bitflag_growup & 4;

		if (flag_tier2 == 1 || flag_tier2_1 == 2 || flag_tier2_2 == 4) {
			m_Label_title.text = CSingleton<StringManager>.Instance.GetString("str_growup_middle");
			m_2or3 = 2;
		}

		ObscuredInt flag_tier3 = CSingleton<PlayerData>.Instance.Bitflag_growup & 8;
		ObscuredInt flag_tier3_1 = CSingleton<PlayerData>.Instance.Bitflag_growup & 16;
		ObscuredInt flag_tier3_2 = CSingleton<PlayerData>.Instance.Bitflag_growup & 32;

		if (flag_tier3 == 8 || flag_tier3_1 == 16 || flag_tier3_2 == 32) {
			m_Label_title.text = CSingleton<StringManager>.Instance.GetString("str_growup_high");
			m_2or3 = 3;
		}

		ObscuredInt flag_tier = CSingleton<PlayerData>.Instance.Bitflag_growup & 128;
		ObscuredInt flag_tier_1 = CSingleton<PlayerData>.Instance.Bitflag_growup & 256;
		ObscuredInt flag_tier_2 = CSingleton<PlayerData>.Instance.Bitflag_growup & 512;

		if (flag_tier == 128 || flag_tier_1 == 256 || flag_tier_2 == 512) {
			m_Label_title.text = CSingleton<StringManager>.Instance.GetString("str_growup_best");
			m_2or3 = 4;
		}

		ObscuredInt flag_tier4 = CSingleton<PlayerData>.Instance.Bitflag_growup & 1024;
		
		if(flag_tier4 == 1024) {
			m_Label_title.text = CSingleton<StringManager>.Instance.GetString("str_growup_best");
			m_2or3 = 5;
		}

		// Set_m_GrowUpPack and Check_State need m_2or3 already decided; Check_State may claim
		// rewards before FreeUse rewrites the labels.
		Set_m_GrowUpPack();
		Check_State();
		FreeUse();
	}

	/// <summary>
	/// Shows the same tier texts as Btn_Click, but on the preview object; for any other m_2or3 the
	/// object is shown with whatever labels it already held.
	/// </summary>
	public void OpenPriview() {

		if (m_2or3 == 2) {
			m_Priview.GetComponent<BuyPopup>().SetLabel(CSingleton<StringManager>.Instance.GetString("str_growup_middle"), "7,250", "65,000", "95,000", CSingleton<StringManager>.Instance.Concat("5", CSingleton<StringManager>.Instance.GetString("str_hour")), "660000", "66000", null);
		}
		else if (m_2or3 == 3) {
			m_Priview.GetComponent<BuyPopup>().SetLabel(CSingleton<StringManager>.Instance.GetString("str_growup_high"), "11,250", "105,000", "135,000", CSingleton<StringManager>.Instance.Concat("5", CSingleton<StringManager>.Instance.GetString("str_hour")), "990000", "99000", null);
		}
		else if (m_2or3 == 4 || m_2or3 == 5) {
			m_Priview.GetComponent<BuyPopup>().SetLabel(CSingleton<StringManager>.Instance.GetString("str_growup_best"), "16,300", "145,000", "195,000", CSingleton<StringManager>.Instance.Concat("5", CSingleton<StringManager>.Instance.GetString("str_hour")), "1210000", "121000", null);

		}
		m_Priview.SetActive(true);
	}

	/// <summary>
	/// Scans bits 1 through 512 of the tier's pack field, lowest first, raising the stage threshold
	/// by 100 per bit. Example for tier 2 with GrowUpPack2 = 4: bits 1 and 2 miss, so pack goes
	/// 1101 to 1201 to 1301, and bit 4 hits at 1301. If Stage &gt;= 1301, the button unlocks and
	/// reward 1300 is claimed; otherwise the lock shows with the label 1300.
	/// </summary>
	public void Check_State() {

		ObscuredInt flag = 0;
		ObscuredInt pack = 0;
		ObscuredInt packnum = 0;

		// For any other m_2or3, such as 5, pack and packnum stay 0, so the loop finds no bit.
		if (m_2or3 == 2) {
			pack = 1101;
			packnum = CSingleton<PlayerData>.Instance.GrowUpPack2;
		} else if (m_2or3 == 3) {
			pack = 2101;
			packnum = CSingleton<PlayerData>.Instance.GrowUpPack3;
		} else if (m_2or3 == 4) {
			pack = 3101;
			packnum = CSingleton<PlayerData>.Instance.GrowUpPack4;
		}

		for (ObscuredInt i = 1; i < 1024; i*=2) {
			flag = packnum & i;

			if(flag == i) {

				if(CSingleton<PlayerData>.Instance.Stage >= pack) {
					m_Lock.SetActive(false);

					ObscuredInt reward_num = pack - 1;

					m_RewardNumber = reward_num;
					m_Label_Grow.text = reward_num + CSingleton<StringManager>.Instance.GetString("str_growup_btn_comment");
					m_Callback = new Action<int>(Get_Reward);
					m_Bit = i;
					Send_Reward();
				}
				else {
					m_Lock.SetActive(true);
					ObscuredInt reward_num = pack - 1;

					m_Label_Grow.text = reward_num + CSingleton<StringManager>.Instance.GetString("str_growup_btn_comment");
				}

				// Only the lowest pending step is handled per call; later steps are reached by
				// Send_Reward calling back into this method.
				break;
			}

			pack = pack + 100;
		}

		// Tier 5 has no stage steps and only shows the price text.
		if(m_2or3 == 5) {
			m_Lock.SetActive(false);
			m_Label_Grow.text = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger("121000"));
		}
	}

	/// <summary>
	/// Each pass clears one bit before calling Check_State again, so the recursion claims at most
	/// ten steps. FreeUse and Set_m_GrowUpPack run again as each nested call returns.
	/// </summary>
	void Send_Reward(){
		ObscuredInt flag = 0;

		if (m_Callback != null) {
			m_Callback(m_RewardNumber);

			if(m_2or3 == 2) {
				// XOR clears the bit, because Check_State chose m_Bit only when that bit was set.
				CSingleton<PlayerData>.Instance.GrowUpPack2 = CSingleton<PlayerData>.Instance.GrowUpPack2 ^ m_Bit;

				flag = CSingleton<PlayerData>.Instance.GrowUpPack2;
			}
			else if (m_2or3 == 3) {
				CSingleton<PlayerData>.Instance.GrowUpPack3 = CSingleton<PlayerData>.Instance.GrowUpPack3 ^ m_Bit;

				flag = CSingleton<PlayerData>.Instance.GrowUpPack3;
			}
			else if (m_2or3 == 4) {
				CSingleton<PlayerData>.Instance.GrowUpPack4 = CSingleton<PlayerData>.Instance.GrowUpPack4 ^ m_Bit;

				flag = CSingleton<PlayerData>.Instance.GrowUpPack4;
			}

			// Cleared before Check_State, so a pass that finds no claimable step leaves no stale
			// callback behind.
			m_Callback = null;
			Check_State();
			FreeUse();
			Set_m_GrowUpPack();
		}

	}

	public void Btn_Click() {
		if (m_2or3 == 2) {
			m_BuyPopup.GetComponent<BuyPopup>().SetLabel(CSingleton<StringManager>.Instance.GetString("str_growup_middle"), "7,250", "65,000", "95,000", CSingleton<StringManager>.Instance.Concat("5", CSingleton<StringManager>.Instance.GetString("str_hour")), "660000", "66000", null);
		}
		else if (m_2or3 == 3) {
			m_BuyPopup.GetComponent<BuyPopup>().SetLabel(CSingleton<StringManager>.Instance.GetString("str_growup_high"), "11,250", "105,000", "135,000", CSingleton<StringManager>.Instance.Concat("5", CSingleton<StringManager>.Instance.GetString("str_hour")), "990000", "99000", null);
		}
		else if (m_2or3 == 4 || m_2or3 == 5) {
			m_BuyPopup.GetComponent<BuyPopup>().SetLabel(CSingleton<StringManager>.Instance.GetString("str_growup_best"), "16,300", "145,000", "195,000", CSingleton<StringManager>.Instance.Concat("5", CSingleton<StringManager>.Instance.GetString("str_hour")), "1210000", "121000", null);

		}
		m_BuyPopup.SetActive(true);
	}

	/// <summary>
	/// Compares the whole field to 1024, not just one bit: the end popup appears only when every
	/// lower step bit is cleared and bit 1024 remains. For any other m_2or3, such as 5, flag stays
	/// 0 and nothing is shown.
	/// </summary>
	public void LastReward() {

		ObscuredInt flag = 0;

		if (m_2or3 == 2) {
			flag = CSingleton<PlayerData>.Instance.GrowUpPack2;
		}
		else if( m_2or3 == 3) {
			flag = CSingleton<PlayerData>.Instance.GrowUpPack3;
		}
		else if( m_2or3 == 4) {
			flag = CSingleton<PlayerData>.Instance.GrowUpPack4;
		}


		if (flag == 1024) {
			IdleGameManager.Instance.cpopup.SetWidget(570, 380);
			IdleGameManager.Instance.cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
			IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_growup_end"),
				null,
				null,
				delegate
			{
				IdleGameManager.Instance.cpopup.Hide();
			},
			delegate
			{
				IdleGameManager.Instance.cpopup.Hide();
			});
		}
	}

	/// <summary>
	/// Purchase itself is handled by Shop; this panel only forwards the confirm.
	/// </summary>
	public void Btn_BuyOK() {
		Shop.Instance.Btn_Buy_Grow();
	}

	/// <summary>
	/// A field of 0 means no step bits are pending, so the button shows the tier price instead of a
	/// stage reward, overwriting the text Check_State wrote. Tiers 2 and 3 also fill the limit
	/// text, while tiers 4 and 5 blank it.
	/// </summary>
	private void FreeUse() {

		string str_limite = string.Empty;
		string str_title = string.Empty;
		string str_price = string.Empty;
		int bit = 0;
		int flag = 0;



		if(m_2or3 == 2) { 
			str_title = CSingleton<StringManager>.Instance.GetString("str_growup_middle");
			flag = CSingleton<PlayerData>.Instance.GrowUpPack2;

			if (CSingleton<PlayerData>.Instance.GrowUpPack2 == 0) {
				str_limite = CSingleton<StringManager>.Instance.Concat("2100", CSingleton<StringManager>.Instance.GetString("str_can_not_buy"));
				str_price = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger("66000"));
				m_Label_limite.text = str_limite;
				m_Label_Grow.text = str_price;
			}
		} 
		else if (m_2or3 == 3) {
			str_title = CSingleton<StringManager>.Instance.GetString("str_growup_high");
			flag = CSingleton<PlayerData>.Instance.GrowUpPack3;

			if (CSingleton<PlayerData>.Instance.GrowUpPack3 == 0) {
				str_limite = CSingleton<StringManager>.Instance.Concat("3100", CSingleton<StringManager>.Instance.GetString("str_can_not_buy"));
				str_price = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger("99000"));
				m_Label_limite.text = str_limite;
				m_Label_Grow.text = str_price;
			}
		}
		else if (m_2or3 == 4) {
			str_title = CSingleton<StringManager>.Instance.GetString("str_growup_best");
			flag = CSingleton<PlayerData>.Instance.GrowUpPack4;

			if(CSingleton<PlayerData>.Instance.GrowUpPack4 == 0) {
				str_price = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger("121000"));
				m_Label_limite.text = string.Empty;
				m_Label_Grow.text = str_price;
			}
		}
		else if(m_2or3 == 5) {
			str_title = CSingleton<StringManager>.Instance.GetString("str_growup_best");
			flag = CSingleton<PlayerData>.Instance.GrowUpPack4;

			if (CSingleton<PlayerData>.Instance.GrowUpPack4 == 0) {
				str_limite = string.Empty;
				str_price = CSingleton<ConvertCashManager>.Instance.GetGlobalCash(CSingleton<StringManager>.Instance.StringToInteger("121000"));
				m_Label_limite.text = str_limite;
				m_Label_Grow.text = str_price;
			}
		}

		// Runs for every tier, so with an m_2or3 outside 2 to 5 the title becomes empty,
		// overriding Init.
		m_Label_title.text = str_title;

		bit = flag & 1024;

		// Hides the limit label once bit 1024 is set in the field, or for tier 5; nothing in this
		// class shows it again.
		if(bit == 1024 || m_2or3 == 5)
			m_Label_limite.gameObject.SetActive(false);
	}

	/// <summary>
	/// Posts reward number num through IdleGameManager and passes Set_Label as the callback.
	/// </summary>
	private void Get_Reward(int num) {

		IdleGameManager.Instance.SendPost_GrowPack(num, delegate {
			Set_Label();
		});
	}

	/// <summary>
	/// Both popup buttons hide the popup and call LastReward, so the end notice can follow the
	/// reward notice.
	/// </summary>
	private void Set_Label() {
		IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
		IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_growup_reward_to_post"),
			null,
			null,
			delegate {
				IdleGameManager.Instance.cpopup.Hide();
				LastReward();
			},
			delegate {
				IdleGameManager.Instance.cpopup.Hide();
				LastReward();
			});
	}

	/// <summary>
	/// Starts hidden, then each matching tier group in Bitflag_growup overwrites the visibility,
	/// and the last match wins. A field of 1024 (only the end bit left) hides the pack in the first
	/// three groups. In the second group with bit 64 set, a field of 0 hides it too. Bit 1024 of
	/// Bitflag_growup shows it regardless of the field.
	/// </summary>
	public void Set_m_GrowUpPack() {
		m_GrowUpPack.SetActive(false);

		ObscuredInt flag = 0;

		if( m_2or3 == 2 ) {
			flag = CSingleton<PlayerData>.Instance.GrowUpPack2;
		}
		else if( m_2or3 == 3) {
			flag = CSingleton<PlayerData>.Instance.GrowUpPack3;
		}
		else if( m_2or3 == 4) {
			flag = CSingleton<PlayerData>.Instance.GrowUpPack4;
		}


		ObscuredInt flag_tier2 = CSingleton<PlayerData>.Instance.Bitflag_growup & 1;
		ObscuredInt flag_tier2_1 = CSingleton<PlayerData>.Instance.Bitflag_growup & 2;
		ObscuredInt flag_tier2_2 = CSingleton<PlayerData>.Instance.Bitflag_growup & 4;

		if (flag_tier2 == 1 || flag_tier2_1 == 2 || flag_tier2_2 == 4) {
			m_GrowUpPack.SetActive(flag == 1024 ? false : true);
		}

		ObscuredInt flag_tier3 = CSingleton<PlayerData>.Instance.Bitflag_growup & 8;
		ObscuredInt flag_tier3_1 = CSingleton<PlayerData>.Instance.Bitflag_growup & 16;
		ObscuredInt flag_tier3_2 = CSingleton<PlayerData>.Instance.Bitflag_growup & 32;

		ObscuredInt flag_packaged = CSingleton<PlayerData>.Instance.Bitflag_growup & 64;

		if (flag_tier3 == 8 || flag_tier3_1 == 16 || flag_tier3_2 == 32) {
			if( flag_packaged == 64) {
				if( flag == 1024 || flag == 0 ) {
					m_GrowUpPack.SetActive(false);
				}
				else {
					m_GrowUpPack.SetActive(true);
				}
			}
			else {
				if( flag == 1024 ) {
					m_GrowUpPack.SetActive(false);
				}
				else if( flag == 0 ){
					m_GrowUpPack.SetActive(true);
				}
				else {
					m_GrowUpPack.SetActive(true);
				}
			}
		}

		ObscuredInt flag_tier = CSingleton<PlayerData>.Instance.Bitflag_growup & 128;
		ObscuredInt flag_tier_1 = CSingleton<PlayerData>.Instance.Bitflag_growup & 256;
		ObscuredInt flag_tier_2 = CSingleton<PlayerData>.Instance.Bitflag_growup & 512;

		if (flag_tier == 128 || flag_tier_1 == 256 || flag_tier_2 == 512) {
			if(flag == 1024) {
				m_GrowUpPack.SetActive(false);
			}
			else {
				m_GrowUpPack.SetActive(true);
			}
		}

		ObscuredInt flag_tier4 = CSingleton<PlayerData>.Instance.Bitflag_growup & 1024;

		if(flag_tier4 == 1024) {
			m_GrowUpPack.SetActive(true);
		}
	}

	/// <summary>
	/// Plays a sound before opening the grow-up window.
	/// </summary>
	public void Btn_GrowUpWindow(){
		SoundGM.Instance.CallSound_1();
		GrowUpWindow.SetActive(true);
	}

}
