/*
 * Runs an accessory shop panel that offers up to five accessories drawn from a pool of set-piece
 * codes, sells them for Honor, and lets the player reroll the offer. OnEnable rebuilds the pool,
 * starts two countdown coroutines and binds the list view. ResetItemList fills the shared shop
 * list that OnUpdateItem renders and that each purchase updates. A reroll is free when no cooldown
 * is active and then starts a one-hour cooldown, tracked by AccessoryShopChangeFlag and
 * AccessoryShopChangeTimer. Rerolls during the cooldown cost 100 Dia, and shop contents and slot
 * counts are saved through ObscuredPrefs after each change.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccessoryShopManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged. Instance returns null
    /// before any Awake has run.
    /// </summary>
    static AccessoryShopManager m_Instance = null;
    public static AccessoryShopManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    ItemTimer m_Timer = new ItemTimer();
    public CUIListView m_ListView;
    /// <summary>
    /// Holds the itemtimer split of the daily countdown: index 2 is shown as hours, 0 as minutes
    /// and 1 as seconds.
    /// </summary>
    ObscuredInt[] m_TimeSplit;
    /// <summary>
    /// Split of the reroll cooldown; only indexes 0 and 1 are shown, as "MM:SS".
    /// </summary>
    ObscuredInt[] m_ChangeTimeSplit;
    public UILabel m_Hour1, m_Hour2, m_Minute1, m_Minute2, m_Second1, m_Second2;
    public GameObject m_FreeObj;
    public GameObject m_DiaObj;
    public UILabel m_DiaCntLabel;

    /// <summary>
    /// Panel offering the paid reroll while the cooldown runs; its buttons call OnClickPopupYesBtn
    /// and OnClickPopupNoBtn.
    /// </summary>
    public GameObject m_ChangePopup;

    /// <summary>
    /// 25 * 10 = 250, the same number of codes OnEnable generates (50 sets of 5 pieces); owning
    /// this many or more blocks rerolling.
    /// </summary>
    ObscuredInt TOTAL_ACC_CNT = 25 * 10;
    /// <summary>
    /// Cached owned-accessory count, refreshed in OnEnable and after each purchase; ChangeShopList
    /// reads this cache rather than querying again.
    /// </summary>
    ObscuredInt USER_ACC_CNT = 0;

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }

        // The reroll popup always starts closed, and Hide deactivates the object, so the shop
        // stays hidden until Show is called; DontDestroyOnLoad keeps it across scene loads.
        m_ChangePopup.SetActive(false);
        DontDestroyOnLoad(this);

        Hide();
    }

    /// <summary>
    /// Seconds left on the daily countdown, lowered each frame by CheckDailyTimer.
    /// </summary>
    ObscuredFloat m_DailyTime = 0.0f;
    private void OnEnable()
    {
        USER_ACC_CNT = GameDataManager.GetUserAccessoryData().Count;

        // Rebuilds the pool from scratch each time the panel opens: codes from "1-1" to "50-5",
        // 250 in all, in set order, after which RemoveHaveAccessory runs on that full pool.
        if (DataManager.Instance.m_HavingAccessoryList.Count > 0)
        {
            DataManager.Instance.m_HavingAccessoryList.Clear();
        }

        for (ObscuredInt i = 0; i < 50; i++)
        {
            for (ObscuredInt j = 0; j < 5; j++)
            {
                // i and j are zero-based, so adding 1 gives codes such as "3-2" for i = 2, j = 1.
                string strIndex = StringManager.Instance.Concat((i + 1).ToString(),"-",(j + 1).ToString());
                DataManager.Instance.m_HavingAccessoryList.Add(strIndex.ToString());
            }
        }

        GameDataManager.RemoveHaveAccessory();

        StartCoroutine(CheckDailyTimer());
        SetActiveObject();
        StartCoroutine(CheckDiaTimer());

        // OnDisable sets both callbacks to null, so this += does not stack handlers across
        // repeated enables.
        m_ListView.OnUpdateItem += OnUpdateItem;
        m_ListView.OnGetItemCount += delegate ()
        {
            // The list view shows as many cells as the shop list holds, which ResetItemList caps
            // at five.
            return DataManager.Instance.m_AccessoryShopList.Count;
        };

        m_ListView.Init();
    }

    void OnDisable()
    {
        m_ListView.OnUpdateItem = null;
        m_ListView.OnGetItemCount = null;

        StopCoroutine(CheckDailyTimer());
        StopCoroutine(CheckDiaTimer());
    }

    /// <summary>
    /// Counts down the seconds from GetTournamentOpenTime and draws each two-digit field as
    /// separate tens and ones labels every frame; a minutes value of 47 puts "4" in m_Minute1 and
    /// "7" in m_Minute2. Once the count drops below zero it asks the server for the time and starts
    /// a fresh run, which re-reads the open time.
    /// </summary>
    IEnumerator CheckDailyTimer()
    {
        m_DailyTime = DataManager.Instance.GetTournamentOpenTime();
        while (m_DailyTime >= 0.0f)
        {
            m_TimeSplit = m_Timer.itemtimer(m_DailyTime);

            m_Hour1.text = ((int)m_TimeSplit[2] / 10).ToString();
            m_Hour2.text = ((int)m_TimeSplit[2] % 10).ToString();
            m_Minute1.text = ((int)m_TimeSplit[0] / 10).ToString();
            m_Minute2.text = ((int)m_TimeSplit[0] % 10).ToString();
            m_Second1.text = ((int)m_TimeSplit[1] / 10).ToString();
            m_Second2.text = ((int)m_TimeSplit[1] % 10).ToString();

            // Unscaled delta keeps the countdown at real speed when Time.timeScale is changed or
            // zero.
            m_DailyTime -= Time.unscaledDeltaTime;

            yield return null;
        }

        ServerSource.Instance.GetTime(delegate ()
        {
            m_DailyTime = DataManager.Instance.GetTournamentOpenTime();

            StopCoroutine(CheckDailyTimer());
            StartCoroutine(CheckDailyTimer());
        }, IdleGameManager.Instance.cpopup);
    }

    /// <summary>
    /// Shows the reroll cooldown from the stored end time minus server time, recomputed every frame
    /// rather than decremented, so it follows the server clock. When it expires it clears the
    /// cooldown, swaps back to the free-reroll button and draws a new offer.
    /// </summary>
    IEnumerator CheckDiaTimer()
    {
        ObscuredFloat dt = (float)((ObscuredInt)DataManager.Instance.AccessoryShopChangeTimer - ServerSource.Instance.GetCurrentTime());

        while (dt >= 0.0f)
        {
            m_ChangeTimeSplit = m_Timer.itemtimer(dt);

            // D2 pads single digits, so minutes 5 and seconds 7 show as "05:07".
            m_DiaCntLabel.text = StringManager.Instance.Concat(string.Format("{0:D2}", m_ChangeTimeSplit[0]), ":", string.Format("{0:D2}", m_ChangeTimeSplit[1]));

            dt = (float)((ObscuredInt)DataManager.Instance.AccessoryShopChangeTimer - ServerSource.Instance.GetCurrentTime());

            yield return null;

            // Cleared only after at least one frame of a running countdown; if the cooldown had
            // already expired on entry, the flag keeps its value.
            DataManager.Instance.m_AccResetFlag = false;
        }

        // Keeps an expired cooldown from resetting the offer more than once: after a reset the
        // flag is true and the stored timer is 0, so dt is negative on the next run while server
        // time is positive, the loop is skipped and this block is passed over.
        if(!DataManager.Instance.m_AccResetFlag)
        {
            DataManager.Instance.AccessoryShopChangeTimer = 0;
            DataManager.Instance.AccessoryShopChangeFlag = false;

            StopCoroutine(CheckDiaTimer());
            SetActiveObject();

            ResetItemList();

            DataManager.Instance.m_AccResetFlag = true;
        }
    }

    /// <summary>
    /// The free-reroll object shows when no cooldown is active, the Dia object while one is.
    /// </summary>
    void SetActiveObject()
    {
        m_FreeObj.SetActive((bool)DataManager.Instance.AccessoryShopChangeFlag ? false : true);
        m_DiaObj.SetActive((bool)DataManager.Instance.AccessoryShopChangeFlag ? true : false);
    }

    /// <summary>
    /// Draws a new offer by shuffling the pool and taking its first five codes, or every code if
    /// fewer remain; an empty pool yields an empty shop.
    /// </summary>
    void ResetItemList()
    {
        if(DataManager.Instance.m_AccessoryShopList.Count > 0)
        {
            DataManager.Instance.m_AccessoryShopList.Clear();
        }

        if(DataManager.Instance.m_HavingAccessoryList.Count > 0)
        {
            DataManager.Instance.m_HavingAccessoryList = GameDataManager.ShuffleList(DataManager.Instance.m_HavingAccessoryList);
        }

        ObscuredInt LengthCnt = DataManager.Instance.m_HavingAccessoryList.Count;
        
        if(LengthCnt > 5)
        {
            LengthCnt = 5;
        }
        
        for (ObscuredInt i = 0; i < LengthCnt; i++)
        {
            ObscuredString temp = DataManager.Instance.m_HavingAccessoryList[i];

            // A code such as "12-3" splits into SET_NO 12 and ACC_NO 3; every new entry starts
            // unbought with BUY 0.
            string[] dataValue = temp.ToString().Split('-');

            AccessoryShopStruct obj = new AccessoryShopStruct();
            obj.SET_NO = StringManager.Instance.StringToInteger(dataValue[0]);
            obj.ACC_NO = StringManager.Instance.StringToInteger(dataValue[1]);
            obj.BUY = 0;

            DataManager.Instance.m_AccessoryShopList.Add(obj);
        }
    }

    /// <summary>
    /// Fills cell idx from the shared shop list and hands it the purchase callback, which confirms,
    /// applies the discount, checks Honor, adds the accessory and then updates the offer, pool and
    /// saved data.
    /// </summary>
    void OnUpdateItem(int idx, GameObject obj)
    {
        AccessoryShopCellManager cell = obj.GetComponent<AccessoryShopCellManager>();

        cell.SetData(DataManager.Instance.m_AccessoryShopList, idx, delegate (Accessary args, ObscuredInt index)
        {
            if (IdleGameManager.Instance.cpopup._isActive)
            {
                IdleGameManager.Instance.cpopup.Hide();
            }

            // A purchase already in progress blocks new ones; the flag is cleared on the shortage
            // path below.
            if (DataManager.Instance.m_AccessoryBuyFlag)
            {
                return;
            }
            
            IdleGameManager.Instance.cpopup.SetBtnLabel(StringManager.Instance.GetString("popup_btn_yes"), StringManager.Instance.GetString("popup_btn_no"), string.Empty);
            IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_question_buy_accessary"), delegate ()
            {
                ObscuredString strAccCode = string.Empty;

                // Piece numbers 1 to 5 map to the letter codes Get_Ability takes; any other number
                // leaves the code empty.
                switch ((int)args.ACC_NO)
                {
                    case 1:
                        strAccCode = "K";
                        break;

                    case 2:
                        strAccCode = "S";
                        break;

                    case 3:
                        strAccCode = "A";
                        break;

                    case 4:
                        strAccCode = "W";
                        break;

                    case 5:
                        strAccCode = "D";
                        break;
                }

                // The ability value is a fraction taken off the price: a PRICE of 1000 with 0.1
                // becomes 1000 - 100 = 900, and the int cast drops any fraction of the discount.
                ObscuredFloat land = CSingleton<AccAbility>.Instance.Get_Ability((string)strAccCode, 42);
                float Reduction_Value = land;
                args.PRICE -= (int)(args.PRICE * Reduction_Value);

                // Both buttons of the shortage popup clear the buy flag so the player can try
                // again.
                if (CSingleton<PlayerData>.Instance.Honor < args.PRICE)
                {
                    if (IdleGameManager.Instance.cpopup._isActive)
                    {
                        IdleGameManager.Instance.cpopup.Hide();
                    }

                    IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, StringManager.Instance.GetString("Popup_CONFIRM"));
                    IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_shortage_honor"), null, null, delegate ()
                    {
                        IdleGameManager.Instance.cpopup.Hide();
                        DataManager.Instance.m_AccessoryBuyFlag = false;
                    },
                    delegate ()
                    {
                        IdleGameManager.Instance.cpopup.Hide();
                        DataManager.Instance.m_AccessoryBuyFlag = false;
                    });
                    return;
                }

                // Set before any change so a second click during the effect returns early.
                DataManager.Instance.m_AccessoryBuyFlag = true;
                if (IdleGameManager.Instance.cpopup._isActive)
                {
                    IdleGameManager.Instance.cpopup.Hide();
                }

                // Only the slot-list entry at index ACC_NO - 1 is acted on.
                for (ObscuredInt i = 0; i < DataManager.Instance.m_AccessorySlotList.Count; i++)
                {
                    if ((int)args.ACC_NO == i + 1)
                    {
                        // When the player already owns as many pieces of this type as there are
                        // slots, one slot is added and the whole list is saved as counts joined by
                        // "_": [3,2,2,2,2] with a type-1 purchase becomes "4_2_2_2_2".
                        if (GameDataManager.GetUserAccessoryDataByType(i + 1).Count >= (int)DataManager.Instance.m_AccessorySlotList[(int)i])
                        {
                            DataManager.Instance.m_AccessorySlotList[(int)i]++;

                            ObscuredString slot_value = string.Empty;
                            for (ObscuredInt j = 0; j < DataManager.Instance.m_AccessorySlotList.Count; j++)
                            {
                                slot_value = StringManager.Instance.Concat(slot_value, DataManager.Instance.m_AccessorySlotList[j].ToString());
                                if (j < DataManager.Instance.m_AccessorySlotList.Count - 1)
                                {
                                    slot_value = StringManager.Instance.Concat(slot_value, "_");
                                }
                            }

                            ObscuredPrefs.SetString("AccSlotData", slot_value);
                        }

                        DataManager.Instance.m_AccessoryBuyFlag = true;
                        ObscuredInt purchaseTime = 1;
                        ObscuredString effectText = StringManager.Instance.Concat(args.NAME, " ", args.PARTS);
                        ObscuredString etc = StringManager.Instance.Concat(args.SET_NO.ToString(), "_", args.ACC_NO.ToString());

                        Dictionary<string, int> accessoryInfo = new Dictionary<string, int>
                        {
                            { "set_no", args.SET_NO },
                            { "acc_no", args.ACC_NO },
                            { "lv", 1 },
                        };

                        // The accessory is added at level 1 before the effect plays; Honor is
                        // taken only in the effect's callback.
                        GameDataManager.AddUserAccessory(accessoryInfo, true, false);

                        List<int> myAccessorySet = GameDataManager.GetAccessorySet(args.SET_NO);
                        // Once the set holds five or more pieces, the effect gets 3 instead of 1
                        // and is labelled with the set name and set number instead of the single
                        // piece.
                        if (myAccessorySet.Count >= 5)
                        {
                            purchaseTime = 3;
                            effectText = StringManager.Instance.Concat(args.NAME, " ", StringManager.Instance.GetString("str_label_set"));
                            etc = args.SET_NO.ToString();
                        }

                            IdleGameManager.Instance.GetEffect.GetComponent<GetEffect>().AboutAccessory(delegate ()
                            {
                                // The entry is read, changed and stored back so the BUY mark lands
                                // in the list itself.
                                AccessoryShopStruct obj = DataManager.Instance.m_AccessoryShopList[(int)index];
                                obj.BUY = 1;

                                DataManager.Instance.m_AccessoryShopList[(int)index] = obj;

                                ObscuredString tempIndex = StringManager.Instance.Concat(obj.SET_NO.ToString(), "-", obj.ACC_NO.ToString());
                                // The bought code leaves the pool, so later rerolls do not offer
                                // it again.
                                DataManager.Instance.m_HavingAccessoryList.Remove(tempIndex);

                                ObscuredString accValue = string.Empty;
                                for (ObscuredInt k = 0; k < DataManager.Instance.m_AccessoryShopList.Count; k++)
                                {
                                    // Saved as set_piece_bought entries joined by commas, such as
                                    // "12_3_1,4_2_0".
                                    accValue = StringManager.Instance.Concat(accValue, DataManager.Instance.m_AccessoryShopList[k].SET_NO.ToString(), "_", DataManager.Instance.m_AccessoryShopList[k].ACC_NO.ToString(), "_", DataManager.Instance.m_AccessoryShopList[k].BUY.ToString());
                                    if (k < DataManager.Instance.m_AccessoryShopList.Count - 1)
                                    {
                                        accValue = StringManager.Instance.Concat(accValue, ",");
                                    }
                                }

                                ObscuredPrefs.SetString("AccShopData", accValue);

                                m_ListView.Reset();

                                CSingleton<PlayerData>.Instance.Honor -= args.PRICE;
                                USER_ACC_CNT = GameDataManager.GetUserAccessoryData().Count;

                                // Lets whoever opened the shop through Show react to the purchase.
                                if (m_Action != null)
                                {
                                    m_Action();
                                }
                            }, purchaseTime, etc, effectText);
                    }
                }
            },
            delegate ()
            {
                IdleGameManager.Instance.cpopup.Hide();
            },
            null,
            delegate ()
            {
                IdleGameManager.Instance.cpopup.Hide();
            });
        });
    }

    /// <summary>
    /// Set by Show when given a non-null action; a later Show(null) keeps the previous one.
    /// </summary>
    Action m_Action;
    /// <summary>
    /// Refuses to reroll once the player owns 250 or more accessories; otherwise offers a free
    /// reroll, or opens the paid popup while a cooldown runs.
    /// </summary>
    public void OnClickChangeBtn()
    {
        if (GameDataManager.GetUserAccessoryData().Count >= TOTAL_ACC_CNT)
        {
            IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, StringManager.Instance.GetString("Popup_CONFIRM"));
            IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_accessory_shop_change"), null, null, delegate ()
            {
                if (IdleGameManager.Instance.cpopup._isActive)
                {
                    IdleGameManager.Instance.cpopup.Hide();
                }
            },
            delegate ()
            {
                if (IdleGameManager.Instance.cpopup._isActive)
                {
                    IdleGameManager.Instance.cpopup.Hide();
                }
            });
        }
        else
        {
            if ((bool)DataManager.Instance.AccessoryShopChangeFlag)
            {
                m_ChangePopup.SetActive(true);
            }
            else
            {
                IdleGameManager.Instance.cpopup.SetBtnLabel(StringManager.Instance.GetString("popup_btn_yes"), StringManager.Instance.GetString("popup_btn_no"), string.Empty);
                IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_change_accessary_list"), delegate ()
                {
                    // 1 selects the free reroll in ChangeShopList.
                    ChangeShopList(1);
                },
                delegate ()
                {
                    if (IdleGameManager.Instance.cpopup._isActive)
                    {
                        IdleGameManager.Instance.cpopup.Hide();
                    }
                },
                null,
                delegate ()
                {
                    if (IdleGameManager.Instance.cpopup._isActive)
                    {
                        IdleGameManager.Instance.cpopup.Hide();
                    }
                });
            }
        }
    }

    public void OnClickPopupYesBtn()
    {
        m_ChangePopup.SetActive(false);
        // 2 selects the paid reroll, which costs 100 Dia.
        ChangeShopList(2);
    }

    public void OnClickPopupNoBtn()
    {
        m_ChangePopup.SetActive(false);
    }

    /// <summary>
    /// idx 1 rerolls for free, and any larger value needs and spends 100 Dia. A reroll draws a new
    /// offer, starts a one-hour cooldown of server time + 3600 seconds and saves the list in the
    /// same format as a purchase.
    /// </summary>
    void ChangeShopList(ObscuredInt idx)
    {
        if(IdleGameManager.Instance.cpopup._isActive)
        {
            IdleGameManager.Instance.cpopup.Hide();
        }

        Action act = delegate ()
        {
            // The offer is redrawn before the ownership check, so it changes even when the notice
            // below is shown instead.
            ResetItemList();

            // Uses the cached count from OnEnable or the last purchase.
            if (USER_ACC_CNT < TOTAL_ACC_CNT)
            {
                m_ListView.Reset();
                if((int)idx > 1)
                {
                    // Dia is taken only inside act, after the balance check below has passed.
                    CSingleton<PlayerData>.Instance.SetDia(-100);
                }

                // With this flag set, OnClickChangeBtn opens the paid popup until CheckDiaTimer
                // clears it.
                DataManager.Instance.AccessoryShopChangeFlag = true;
                m_FreeObj.SetActive(false);
                m_DiaObj.SetActive(true);
                DataManager.Instance.AccessoryShopChangeTimer = ServerSource.Instance.GetCurrentTime() + 3600;

                StopCoroutine(CheckDiaTimer());
                StartCoroutine(CheckDiaTimer());

                ObscuredString accValue = string.Empty;
                for (ObscuredInt i = 0; i < DataManager.Instance.m_AccessoryShopList.Count; i++)
                {
                    accValue = StringManager.Instance.Concat(accValue, DataManager.Instance.m_AccessoryShopList[i].SET_NO.ToString(), "_", DataManager.Instance.m_AccessoryShopList[i].ACC_NO.ToString(), "_", DataManager.Instance.m_AccessoryShopList[i].BUY.ToString());
                    if (i < DataManager.Instance.m_AccessoryShopList.Count - 1)
                    {
                        accValue = StringManager.Instance.Concat(accValue, ",");
                    }
                }
                ObscuredPrefs.SetString("AccShopData", accValue);
            }
            else
            {
                IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, StringManager.Instance.GetString("Popup_CONFIRM"));
                IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_accessory_shop_change"), null, null, delegate ()
                {
                    if (IdleGameManager.Instance.cpopup._isActive)
                    {
                        IdleGameManager.Instance.cpopup.Hide();
                    }
                },
                delegate ()
                {
                    if (IdleGameManager.Instance.cpopup._isActive)
                    {
                        IdleGameManager.Instance.cpopup.Hide();
                    }
                });
            }
        };

        if((int)idx == 1)
        {
            act();
        }
        else
        {
            if((int)CSingleton<PlayerData>.Instance.Dia >= 100)
            {
                act();
            }
            else
            {
                if (IdleGameManager.Instance.cpopup._isActive)
                {
                    IdleGameManager.Instance.cpopup.Hide();
                }

                IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, StringManager.Instance.GetString("Popup_CONFIRM"));
                IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM, StringManager.Instance.GetString("popup_title_alert"), StringManager.Instance.GetString("str_dungeon_trialtop_dia_shortage"), null, null, delegate ()
                {
                    IdleGameManager.Instance.cpopup.Hide();
                },
                delegate ()
                {
                    IdleGameManager.Instance.cpopup.Hide();
                });
            }
        }
    }
    /// <summary>
    /// Activating the object runs OnEnable, which rebuilds the pool and binds the list view.
    /// </summary>
    public void Show(Action act)
    {
        gameObject.SetActive(true);
        if (act != null)
        {
            m_Action = act;
        }
    }

    /// <summary>
    /// Deactivating runs OnDisable, which unbinds the list view callbacks.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
