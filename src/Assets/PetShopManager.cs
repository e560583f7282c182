/*
 * Drives the pet skin shop list. Start loads the shop table and hooks the list's item and count
 * callbacks. Each row's buy callback equips an owned skin at once. For an unowned skin it shows a
 * yes/no popup that charges 2000 diamonds, marks the skin owned, equips it, saves the owned list
 * to ObscuredPrefs and reports success or shortage. After an equip it redraws the list so the
 * cells show the new "in use" state, then has the pets reapply their skins.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class PetShopManager : MonoBehaviour
{
    public CUIListView m_ListView;

    private List<Dictionary<string, string>> m_ShopList = new List<Dictionary<string, string>>();

    // Use this for initialization
    private void Start()
    {
        this.m_ShopList = GameDataManager.GetPetShopList();

        this.m_ListView.OnUpdateItem += OnUpdateItem;
        this.m_ListView.OnGetItemCount += OnGetItemCount;
        this.m_ListView.Init();
    }

    public void OnUpdateItem(int index, GameObject go)
    {
        PetShopCellManager cellManager = go.GetComponent<PetShopCellManager>();
        // The callback is bound to the row index captured here, so it reads and writes that row's
        // slot in m_PetShopList.
        cellManager.SetData(index, m_ShopList, delegate
        {
            if (DataManager.Instance.m_PetShopList[index] > 0)
            {
                // The equipped id is the row's "no" field, the same value the cells compare when
                // showing "already in use".
                PlayerData.Instance.EquipedPet = StringManager.Instance.StringToInteger(m_ShopList[index]["no"]);
                m_ListView.Refresh();
                // Runs the same five on/off calls and SetPetSkins for an owned skin and after a
                // purchase, so both paths leave the pets in the same state.
                IdleGameManager.Instance.m_Pet.KpetOnOff(true, false);
                IdleGameManager.Instance.m_Pet.SpetOnOff(true, false);
                IdleGameManager.Instance.m_Pet.ApetOnOff(true, false);
                IdleGameManager.Instance.m_Pet.WpetOnOff(true, false);
                IdleGameManager.Instance.m_Pet.DpetOnOff(true, false);

                IdleGameManager.Instance.SetPetSkins();
            }
            else
            {
                IdleGameManager.Instance.cpopup.SetBtnLabel(StringManager.Instance.GetString("popup_btn_yes"), StringManager.Instance.GetString("popup_btn_no"));

                IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT,
                                                        StringManager.Instance.GetString("popup_title_alert"),
                                                        StringManager.Instance.GetString("str_purchase"),
                                                        delegate
                {
                    IdleGameManager.Instance.cpopup.Hide();
                    // The price is a fixed 2000 diamonds, checked and deducted here; the row data
                    // holds no price.
                    if (PlayerData.Instance.Dia >= 2000)
                    {
                        PlayerData.Instance.SetDia(-2000);
                        // Marking the slot as 1 is what makes the cell and later callbacks treat
                        // the skin as owned.
                        DataManager.Instance.m_PetShopList[index] = 1;
                        PlayerData.Instance.EquipedPet = StringManager.Instance.StringToInteger(m_ShopList[index]["no"]);
                        m_ListView.Refresh();
                        IdleGameManager.Instance.m_Pet.KpetOnOff(true, false);
                        IdleGameManager.Instance.m_Pet.SpetOnOff(true, false);
                        IdleGameManager.Instance.m_Pet.ApetOnOff(true, false);
                        IdleGameManager.Instance.m_Pet.WpetOnOff(true, false);
                        IdleGameManager.Instance.m_Pet.DpetOnOff(true, false);
                        IdleGameManager.Instance.SetPetSkins();
                        // Saves ownership as a comma‑separated string, one entry per shop row,
                        // e.g. "1,0,1".
                        string strShop = string.Empty;
                        for (int i = 0; i < m_ShopList.Count; i++)
                        {
                            strShop += StringManager.Instance.Concat(DataManager.Instance.m_PetShopList[i].ToString());
                            if (i < m_ShopList.Count - 1)
                            {
                                strShop += ",";
                            }
                        }
                        ObscuredPrefs.SetString("PetShop", strShop);

                        // The same popup is reused as a one‑button notice, replacing the yes/no
                        // prompt hidden at the start of this delegate.
                        IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, StringManager.Instance.GetString("Popup_CONFIRM"));
                        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM,
                                                                StringManager.Instance.GetString("popup_title_alert"),
                                                                StringManager.Instance.GetString("str_purchase_complete"),
                                                                null, null,
                                                                delegate
                        {
                            IdleGameManager.Instance.cpopup.Hide();
                        }, delegate
                        {
                            IdleGameManager.Instance.cpopup.Hide();
                        });
                    }
                    else
                    {
                        // Hides the popup only if it is still active before it is set up as the
                        // shortage notice.
                        if (IdleGameManager.Instance.cpopup._isActive)
                        {
                            IdleGameManager.Instance.cpopup.Hide();
                        }
                        IdleGameManager.Instance.cpopup.SetBtnLabel(string.Empty, string.Empty, StringManager.Instance.GetString("Popup_CONFIRM"));
                        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.CONFIRM,
                                                                StringManager.Instance.GetString("popup_title_alert"),
                                                                StringManager.Instance.GetString("str_dungeon_trialtop_dia_shortage"),
                                                                null, null,
                                                                delegate
                        {
                            IdleGameManager.Instance.cpopup.Hide();
                        }, delegate
                        {
                            IdleGameManager.Instance.cpopup.Hide();
                        });
                    }
                }, delegate
                {
                    IdleGameManager.Instance.cpopup.Hide();
                }, null, delegate
                {
                    IdleGameManager.Instance.cpopup.Hide();
                });
            }
        });
    }

    public int OnGetItemCount()
    {
        return m_ShopList.Count;
    }
}
