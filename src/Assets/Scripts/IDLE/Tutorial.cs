/*
 * Moves the player through the tutorial as stages are reached: it unlocks menus and characters,
 * shows "new" badges and opens growth-pack previews. Progress is stored in PlayerData, chiefly the
 * NewTuto counter, which only ever rises, plus bit flags in SpecialState, GrowUpPack* and
 * Bitflag_growup that make each step fire once. CustomStart must run first, because it turns the
 * legacy Tuto value into NewTuto, sets the three lock overlays from that progress and fetches the
 * popup used by the Btn_*Lock handlers. Half a second later it replays earned mission completions.
 * TutoCheck applies the step for the current Stage, and the Go_/Btn_ methods are menu and button
 * entry points.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Scene-wide access point: Awake stores the instance in a static field, so Instance is null until
/// this component has awakened, and if two exist the later Awake wins.
/// </summary>
public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Each Menu_ object carries a UIToggle; the matching Go_ method turns the toggle on to switch
	/// to that tab.
	/// </summary>
	[SerializeField]
	public GameObject Menu_upgrade;

	[SerializeField]
	public GameObject Menu_Weapon;

	[SerializeField]
	public GameObject Menu_Sword;

	[SerializeField]
	public GameObject Menu_Relic;

	[SerializeField]
	public GameObject Menu_Dunjeon;

	[SerializeField]
	public GameObject Menu_Pet;

	[SerializeField]
	public GameObject Menu_Shop;

	/// <summary>
	/// Overlay objects that block a menu; each is active while its unlock rule fails and inactive
	/// once it passes.
	/// </summary>
	[SerializeField]
	public GameObject _Relic50Lock;

	[SerializeField]
	public GameObject _Dunjeon80Lock;

	[SerializeField]
	public GameObject _Shop10Lock;

	[SerializeField]
	public GameObject m_Tap_Pack;

	[SerializeField]
	public GameObject m_Tap_Item;

	/// <summary>
	/// "New" badge objects: TutoCheck and OpenRelicNew switch them on, and the Btn_Off* handlers
	/// switch them off again.
	/// </summary>
	[SerializeField]
	public GameObject m_DungeonOpenNew;

	[SerializeField]
	public GameObject m_RelicOpenNew;

	[SerializeField]
	public GameObject m_BokgiNew;

	[SerializeField]
	public GameObject m_RelicBtnNew;

	[SerializeField]
	public GameObject m_BuyRelicNew;

	private static Tutorial instance;

	/// <summary>
	/// Assigned only in CustomStart; the Btn_*Lock handlers dereference it, so they need
	/// CustomStart to have run.
	/// </summary>
	private CPopup cpopup;

	public static Tutorial Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		instance = this;
	}

	public void Go_Menu_upgrade()
	{
		Menu_upgrade.GetComponent<UIToggle>().value = true;
		// After switching tabs, the scroll view returns to its start rather than keeping the
		// offset it had before.
		Menu.Instance.Panel_Upgrade.GetComponent<UIScrollView>().ResetPosition();
	}

	public void Go_Menu_Weapon()
	{
		Menu_Weapon.GetComponent<UIToggle>().value = true;
		Menu.Instance.Panel_Weapon.GetComponent<UIScrollView>().ResetPosition();
	}

	public void Go_Menu_Sword()
	{
		Menu_Sword.GetComponent<UIToggle>().value = true;
	}

	public void Go_Menu_Relic()
	{
		Menu_Relic.GetComponent<UIToggle>().value = true;
	}

	public void Go_Menu_Dunjeon()
	{
		Menu_Dunjeon.GetComponent<UIToggle>().value = true;
	}

	public void Go_Menu_Pete()
	{
		Menu_Pet.GetComponent<UIToggle>().value = true;
	}

	public void Go_Menu_Shop()
	{
		Menu_Shop.GetComponent<UIToggle>().value = true;
	}

	public void Go_m_Tap_Pack()
	{
		m_Tap_Pack.GetComponent<UIToggle>().value = true;
	}

	public void Go_m_Tap_Item()
	{
		m_Tap_Item.GetComponent<UIToggle>().value = true;
	}

	/// <summary>
	/// UpdateException comes first so that the lock checks below read the converted NewTuto rather
	/// than a stale value.
	/// </summary>
	public void CustomStart()
	{
		UpdateException();
		cpopup = CpopupManager.Instance.Call();
		Relic50Lock();
		Dunjeon120Lock();
		Shop10Lock();
		// Mission replay is deferred by 0.5 s instead of running inside this call.
		StartCoroutine(C_Delay());
	}

	private IEnumerator C_Delay()
	{
		yield return new WaitForSeconds(0.5f);
		MissionException();
	}

	/// <summary>
	/// Either rule unlocks: tutorial step past 12, or a best stage above 100. For example NewTuto
	/// 13 with BestStage 40 hides the overlay.
	/// </summary>
	private void Relic50Lock()
	{
		if (CSingleton<PlayerData>.Instance.NewTuto > 12 || CSingleton<PlayerData>.Instance.BestStage > 100)
		{
			_Relic50Lock.SetActive(false);
		}
		else
		{
			_Relic50Lock.SetActive(true);
		}
	}

	private void Dunjeon120Lock()
	{
		// Unlocks past step 13 or best stage 200, and reports mission 11 on each call that finds
		// it unlocked, not only the first.
		if (CSingleton<PlayerData>.Instance.NewTuto > 13 || CSingleton<PlayerData>.Instance.BestStage > 200)
		{
			_Dunjeon80Lock.SetActive(false);
			GameDataManager.UpdateMission(11, "S");
		}
		else
		{
			_Dunjeon80Lock.SetActive(true);
		}
	}

	private void Shop10Lock()
	{
		// The shop depends only on BestStage, so tutorial progress cannot open it early.
		if (CSingleton<PlayerData>.Instance.BestStage > 10)
		{
			_Shop10Lock.SetActive(false);
		}
		else
		{
			_Shop10Lock.SetActive(true);
		}
	}

	/// <summary>
	/// Each stage branch is guarded by NewTuto below a target and then raises NewTuto to that
	/// target, so a repeat call on the same stage does nothing. At stage 5 with NewTuto 3, the
	/// archer unlocks and NewTuto becomes 4; a second call at stage 5 finds 4 and skips.
	/// </summary>
	public void TutoCheck()
	{
		// Catch-up for players already at stage 10 or beyond: the ObscuredPrefs flag "CharCheack"
		// makes this run once, and NewTuto is raised to at least 6, the value the stage-9 branch
		// would have left.
		if (CSingleton<PlayerData>.Instance.Stage >= 10 && !CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("CharCheack"))
		{
			Enemy.Instance.UnLockChar2();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("CharCheack", true);
			if (CSingleton<PlayerData>.Instance.NewTuto < 6)
			{
				CSingleton<PlayerData>.Instance.NewTuto = 6;
			}
		}
		// Each branch tests equality with a different stage, so at most one of this chain fires
		// per call.
		if (CSingleton<PlayerData>.Instance.Stage == 2)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto == 0)
			{
				TipGm.Instance.CallTake1_5();
				CSingleton<PlayerData>.Instance.NewTuto = 1;
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 3)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 3)
			{
				Enemy.Instance.assassin.UnLockChar(false);
				SoundGM.Instance.CallEF8();
				CSingleton<PlayerData>.Instance.NewTuto = 3;
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 5)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 4)
			{
				Enemy.Instance.archer.UnLockChar(false);
				SoundGM.Instance.CallEF8();
				CSingleton<PlayerData>.Instance.NewTuto = 4;
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 7)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 5)
			{
				Enemy.Instance.wizard.UnLockChar(false);
				SoundGM.Instance.CallEF8();
				CSingleton<PlayerData>.Instance.NewTuto = 5;
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 9)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 6)
			{
				Enemy.Instance.doctor.UnLockChar(false);
				SoundGM.Instance.CallEF8();
				CSingleton<PlayerData>.Instance.NewTuto = 6;
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 11)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 7)
			{
				CSingleton<PlayerData>.Instance.NewTuto = 7;
				TipGm.Instance.CallTake12();
				Shop10Lock();
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 21)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 8)
			{
				CSingleton<PlayerData>.Instance.NewTuto = 8;
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 51)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 10)
			{
				CSingleton<PlayerData>.Instance.NewTuto = 10;
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 61)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 11)
			{
				CSingleton<PlayerData>.Instance.NewTuto = 11;
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 81)
		{
			// The stage-81 step advances only while KPet is 0; otherwise NewTuto stays below 12
			// here.
			if (CSingleton<PlayerData>.Instance.KPet == 0)
			{
				if (CSingleton<PlayerData>.Instance.NewTuto < 12)
				{
					CSingleton<PlayerData>.Instance.NewTuto = 12;
				}
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 101)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 13)
			{
				CSingleton<PlayerData>.Instance.NewTuto = 13;
				// Sets the two lowest bits of GrowUpPack, then refreshes the pack and its state
				// before the tip and badges are shown.
				CSingleton<PlayerData>.Instance.GrowUpPack |= 3;
				GrowUpPack.Instance.Set_m_GrowUpPack();
				GrowUpPack.Instance.Check_State();
				TipGm.Instance.CallTake101();
				m_RelicOpenNew.SetActive(true);
				m_BokgiNew.SetActive(true);
				CSingleton<DataManager>.Instance.m_RebirthNewIcon = 1;
				Relic50Lock();
				PackageManager.Instance.Set_PanelSize();
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 201)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 14)
			{
				CSingleton<PlayerData>.Instance.NewTuto = 14;
				TipGm.Instance.CallTake81();
				m_DungeonOpenNew.SetActive(true);
				Dunjeon120Lock();
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 501)
		{
			// Stage 501 has no NewTuto step; SpecialState bit 32 is its once-only guard, and the
			// preview opens only if no GrowUpPack bits are set.
			if ((CSingleton<PlayerData>.Instance.SpecialState & 32) == 0)
			{
				CSingleton<PlayerData>.Instance.SpecialState |= 32;
				if (CSingleton<PlayerData>.Instance.GrowUpPack == 0)
				{
					GrowUpPack.Instance.OpenPriview();
				}
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 1001)
		{
			if (CSingleton<PlayerData>.Instance.NewTuto < 15)
			{
				CSingleton<PlayerData>.Instance.NewTuto = 15;
				if (CSingleton<PlayerData>.Instance.GrowUpPack == 0)
				{
					GrowUpPack.Instance.OpenPriview();
				}
			}
		}
		else if (CSingleton<PlayerData>.Instance.Stage == 1101 && CSingleton<PlayerData>.Instance.NewTuto < 16)
		{
			CSingleton<PlayerData>.Instance.NewTuto = 16;
			GrowUpPack.Instance.Set_m_GrowUpPack();
		}
		// Independent of the chain above: stages 201, 301 … 1001 (nine values) re-check
		// GrowUpPack, so at 201 this follows the stage-201 step.
		for (int i = 201; i < 1101; i += 100)
		{
			if (CSingleton<PlayerData>.Instance.Stage == i)
			{
				GrowUpPack.Instance.Check_State();
			}
		}
		// Likewise stages 1101 through 4001 in steps of 100 (thirty values) re-check GrowUpPack23.
		for (int j = 1101; j < 4101; j += 100)
		{
			if (CSingleton<PlayerData>.Instance.Stage == j)
			{
				GrowUpPack23.Instance.Check_State();
			}
		}
		// First preview tier: Bitflag_growup bits 1, 2 and 4 each record that the preview at 1101,
		// 1501 or 2001 was shown. Bit 1024 of GrowUpPack2 stops the whole tier.
		if ((CSingleton<PlayerData>.Instance.GrowUpPack2 & 1024) == 0)
		{
			if (CSingleton<PlayerData>.Instance.Stage == 1101)
			{
				if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 1) == 0)
				{
					CSingleton<PlayerData>.Instance.Bitflag_growup |= 1;
					GrowUpPack23.Instance.Init();
					GrowUpPack23.Instance.OpenPriview();
				}
			}
			else if (CSingleton<PlayerData>.Instance.Stage == 1501)
			{
				if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 2) == 0)
				{
					CSingleton<PlayerData>.Instance.Bitflag_growup |= 2;
					GrowUpPack23.Instance.Init();
					GrowUpPack23.Instance.OpenPriview();
				}
			}
			else if (CSingleton<PlayerData>.Instance.Stage == 2001)
			{
				if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 4) == 0)
				{
					CSingleton<PlayerData>.Instance.Bitflag_growup |= 4;
					GrowUpPack23.Instance.Init();
					GrowUpPack23.Instance.OpenPriview();
				}
			}
		}
		// Second tier requires that at least one Bitflag_growup bit is set and that GrowUpPack2 is
		// either 0 or exactly 1024; bits 8, 16 and 32 guard stages 2101, 2501 and 3001.
		if ((CSingleton<PlayerData>.Instance.GrowUpPack3 & 1024) == 0 && CSingleton<PlayerData>.Instance.Bitflag_growup >= 1)
		{
			if (CSingleton<PlayerData>.Instance.GrowUpPack2 == 0 || CSingleton<PlayerData>.Instance.GrowUpPack2 == 1024)
			{
				if (CSingleton<PlayerData>.Instance.Stage == 2101)
				{
					if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 8) == 0)
					{
						CSingleton<PlayerData>.Instance.Bitflag_growup |= 8;
						GrowUpPack23.Instance.Init();
						GrowUpPack23.Instance.OpenPriview();
					}
				}
				else if (CSingleton<PlayerData>.Instance.Stage == 2501)
				{
					if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 16) == 0)
					{
						CSingleton<PlayerData>.Instance.Bitflag_growup |= 16;
						GrowUpPack23.Instance.Init();
						GrowUpPack23.Instance.OpenPriview();
					}
				}
				else if (CSingleton<PlayerData>.Instance.Stage == 3001)
				{
					if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 32) == 0)
					{
						CSingleton<PlayerData>.Instance.Bitflag_growup |= 32;
						GrowUpPack23.Instance.Init();
						GrowUpPack23.Instance.OpenPriview();
					}
				}
			}
		}
		// At 3101, bit 64 guards a one-time GrowUpPack23 refresh; this runs before the third-tier
		// preview below, which can fire in the same call.
		if (CSingleton<PlayerData>.Instance.Stage == 3101)
		{
			if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 64) == 0)
			{
				CSingleton<PlayerData>.Instance.Bitflag_growup |= 64;
				GrowUpPack23.Instance.Set_m_GrowUpPack();
			}
		}
		// Third tier is gated by bit 1024 of GrowUpPack4; bits 128, 256 and 512 guard stages 3101,
		// 3501 and 4001.
		if ((CSingleton<PlayerData>.Instance.GrowUpPack4 & 1024) == 0)
		{
			if (CSingleton<PlayerData>.Instance.Stage == 3101)
			{
				if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 128) == 0)
				{
					CSingleton<PlayerData>.Instance.Bitflag_growup |= 128;
					GrowUpPack23.Instance.Init();
					GrowUpPack23.Instance.OpenPriview();
				}
			}
			else if (CSingleton<PlayerData>.Instance.Stage == 3501)
			{
				if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 256) == 0)
				{
					CSingleton<PlayerData>.Instance.Bitflag_growup |= 256;
					GrowUpPack23.Instance.Init();
					GrowUpPack23.Instance.OpenPriview();
				}
			}
			else if (CSingleton<PlayerData>.Instance.Stage == 4001)
			{
				if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 512) == 0)
				{
					CSingleton<PlayerData>.Instance.Bitflag_growup |= 512;
					GrowUpPack23.Instance.Init();
					GrowUpPack23.Instance.OpenPriview();
				}
			}
		}
		if (CSingleton<PlayerData>.Instance.Stage == 4101)
		{
			if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 1024) == 0)
			{
				CSingleton<PlayerData>.Instance.Bitflag_growup |= 1024;
				GrowUpPack23.Instance.Set_m_GrowUpPack();
			}
		}
		// Runs at any stage. At 4001 with clear bits, the block above sets 512 and this sets 1024
		// in the same call, so the stage-4101 check later finds 1024 already set and skips its
		// refresh.
		if ((CSingleton<PlayerData>.Instance.Bitflag_growup & 512) == 512 && (CSingleton<PlayerData>.Instance.Bitflag_growup & 1024) == 0)
		{
			CSingleton<PlayerData>.Instance.Bitflag_growup |= 1024;
			GrowUpPack23.Instance.Init();
		}
	}

	/// <summary>
	/// Shows all three relic badges together; each is later hidden on its own by a Btn_Off*
	/// handler.
	/// </summary>
	public void OpenRelicNew()
	{
		m_RelicOpenNew.SetActive(true);
		m_RelicBtnNew.SetActive(true);
		m_BuyRelicNew.SetActive(true);
	}

	public void Btn_OffRelicBtnNew()
	{
		m_RelicBtnNew.SetActive(false);
	}

	public void Btn_OffBuyRelicNew()
	{
		m_BuyRelicNew.SetActive(false);
	}

	/// <summary>
	/// Hides the dungeon and relic-open badges together.
	/// </summary>
	public void Btn_OffNew()
	{
		m_DungeonOpenNew.SetActive(false);
		m_RelicOpenNew.SetActive(false);
	}

	public void Btn_OffBokgiNew()
	{
		m_BokgiNew.SetActive(false);
	}

	/// <summary>
	/// Tapping the relic overlay re-tests only BestStage above 100 and removes the overlay if it
	/// passes; otherwise it shows a confirm popup whose two callbacks both just hide it.
	/// </summary>
	public void Btn_Relic50Lock()
	{
		if (CSingleton<PlayerData>.Instance.BestStage > 100)
		{
			_Relic50Lock.SetActive(false);
			return;
		}
		// Only the third button label is set, which matches the CONFIRM popup type used below.
		cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
		cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_msg_lock_relic"), null, null, delegate
		{
			cpopup.Hide();
		}, delegate
		{
			cpopup.Hide();
		});
	}

	/// <summary>
	/// Same pattern as the relic handler, with a threshold of best stage above 200 and the dungeon
	/// message.
	/// </summary>
	public void Btn_Dunjeon80Lock()
	{
		if (CSingleton<PlayerData>.Instance.BestStage > 200)
		{
			_Dunjeon80Lock.SetActive(false);
			return;
		}
		cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
		cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_msg_lock_dungeon"), null, null, delegate
		{
			cpopup.Hide();
		}, delegate
		{
			cpopup.Hide();
		});
	}

	/// <summary>
	/// Same pattern, with a threshold of best stage above 10 and the shop message.
	/// </summary>
	public void Btn_Shop10Lock()
	{
		if (CSingleton<PlayerData>.Instance.BestStage > 10)
		{
			_Shop10Lock.SetActive(false);
			return;
		}
		cpopup.SetBtnLabel(null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
		cpopup.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("str_msg_lock_shop"), null, null, delegate
		{
			cpopup.Hide();
		}, delegate
		{
			cpopup.Hide();
		});
	}

	public void MissionTabChange()
	{
		IdleGameManager.Instance.OpenMission();
	}

	/// <summary>
	/// Converts the legacy Tuto value into NewTuto once, then zeroes Tuto. Tuto 1 gives NewTuto 1,
	/// Tuto 3 gives NewTuto 4, and Tuto 5 with best stage above 10 jumps straight to 12 and reports
	/// mission 1.
	/// </summary>
	private void UpdateException()
	{
		if (CSingleton<PlayerData>.Instance.Tuto == 5 && CSingleton<PlayerData>.Instance.BestStage > 10)
		{
			GameDataManager.UpdateMission(1, "S");
			CSingleton<PlayerData>.Instance.NewTuto = 12;
			CSingleton<PlayerData>.Instance.Tuto = 0;
		}
		else if (CSingleton<PlayerData>.Instance.Tuto > 0)
		{
			if (CSingleton<PlayerData>.Instance.Tuto == 1)
			{
				CSingleton<PlayerData>.Instance.NewTuto = CSingleton<PlayerData>.Instance.Tuto;
			}
			else
			{
				CSingleton<PlayerData>.Instance.NewTuto = CSingleton<PlayerData>.Instance.Tuto + 1;
			}
			CSingleton<PlayerData>.Instance.Tuto = 0;
		}
		// Mission 1 is reported on every start past stage 10, whether or not a conversion happened
		// above.
		if (CSingleton<PlayerData>.Instance.BestStage > 10 || CSingleton<PlayerData>.Instance.Stage > 10)
		{
			GameDataManager.UpdateMission(1, "S");
		}
	}

	/// <summary>
	/// Replays missions that the player's data shows as earned. Each UpdateMission is issued from
	/// the completion callback of the previous one, so the chain stops at the first unmet
	/// condition. With armor but no sword, the order is 2, 6, then 10 and 6 again if a pet level is
	/// above 0.
	/// </summary>
	private void MissionException()
	{
		// Each total sums the five per-character levels; a total of 1 or more counts as owned.
		ObscuredInt TotalArmor = CSingleton<PlayerData>.Instance.KWeaponLV + CSingleton<PlayerData>.Instance.SWeaponLV + CSingleton<PlayerData>.Instance.AWeaponLV + CSingleton<PlayerData>.Instance.WWeaponLV + CSingleton<PlayerData>.Instance.DWeaponLV;
		ObscuredInt TotalSword = CSingleton<PlayerData>.Instance.KSwordLV + CSingleton<PlayerData>.Instance.SSwordLV + CSingleton<PlayerData>.Instance.ASwordLV + CSingleton<PlayerData>.Instance.WSwordLV + CSingleton<PlayerData>.Instance.DSwordLV;
		ObscuredString Key = "QB_9";
		ObscuredInt Temp2 = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt(Key);
		ObscuredInt TotalPet = CSingleton<PlayerData>.Instance.KPet + CSingleton<PlayerData>.Instance.SPet + CSingleton<PlayerData>.Instance.APet + CSingleton<PlayerData>.Instance.WPet + CSingleton<PlayerData>.Instance.DPet;
		if (TotalArmor >= 1)
		{
			GameDataManager.UpdateMission(2, "S", delegate
			{
				GameDataManager.UpdateMission(6, "S", TotalArmor, delegate
				{
					if (TotalSword >= 1)
					{
						GameDataManager.UpdateMission(4, "S", delegate
						{
							// With fewer than 2 rebirths the relic, pet and pref chain is skipped
							// and only the pet fallback (10, then 6) runs.
							if (CSingleton<PlayerData>.Instance.Rebirth >= 2)
							{
								GameDataManager.UpdateMission(8, "S", delegate
								{
									if (IdleGameManager.Instance.RELIC.GetComponent<Relic>().ReturntempRelicCnt() >= 1)
									{
										GameDataManager.UpdateMission(9, "S", delegate
										{
											if (TotalPet >= 1)
											{
												GameDataManager.UpdateMission(10, "S", delegate
												{
													if (Temp2 >= 1)
													{
														GameDataManager.UpdateMission(7, "S", delegate
														{
														});
													}
												});
											}
										});
									}
								});
							}
							else if (TotalPet >= 1)
							{
								GameDataManager.UpdateMission(10, "S", delegate
								{
									GameDataManager.UpdateMission(6, "S", TotalArmor, null);
								});
							}
						});
					}
					else if (TotalPet >= 1)
					{
						GameDataManager.UpdateMission(10, "S", delegate
						{
							GameDataManager.UpdateMission(6, "S", TotalArmor, null);
						});
					}
				});
			});
		}
		// RelicCount runs before the count is read here; five or more sets SpecialState bit 16.
		IdleGameManager.Instance.RELIC.GetComponent<Relic>().RelicCount();
		if (IdleGameManager.Instance.RELIC.GetComponent<Relic>().ReturntempRelicCnt() >= 5)
		{
			CSingleton<PlayerData>.Instance.SpecialState |= 16;
		}
	}
}
