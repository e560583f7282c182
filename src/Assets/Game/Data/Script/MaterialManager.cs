/*
 * Runs a material screen that lists owned materials, shows details for the selected one, converts
 * owned materials into magic powder, and spends powder on random combines that yield materials and
 * gold. The material list is loaded once from GameDataManager and drives the list view. Picking a
 * row stores its index in m_SelectedIdx, which SetItemInfo, OnClickInfoBtn and Regret then read,
 * so those paths expect a row to have been chosen first. List indices below 38 map through
 * DataManager.ExecReturnIdx into PlayerData.m_Material, and indices 38 and up map into
 * PlayerData.m_Catal at offset 38, with counts saved through ObscuredPrefs. Conversions run as
 * coroutines behind a loading spinner, and Setting then refreshes the powder label, the list and
 * the Sword item data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

using Random = UnityEngine.Random;

public class MaterialManager : MonoBehaviour
{
    /// <summary>
    /// Its item-count and item-update delegates are attached in SetListView and cleared in
    /// OnDisable.
    /// </summary>
    public CUIListView m_ListView;
    public UILabel m_PowderCntLabel;

    public UILabel m_NameLabel;
    /// <summary>
    /// SetItemInfo fills label i from material.COMMENT[i], so every material's COMMENT needs at
    /// least as many entries as this array.
    /// </summary>
    public UILabel[] m_CommentLabel;

    /// <summary>
    /// Element 0 is shown while no material is selected and element 1 while a material's details
    /// are shown, so the array needs at least two entries.
    /// </summary>
    public GameObject[] m_SelectedObj;

    /// <summary>
    /// The three bulk-convert buttons are hidden on selection, shown by Regret according to the
    /// remaining count, and hidden again by BtnActive after two seconds.
    /// </summary>
    public GameObject m_10Btn;
    public GameObject m_100Btn;
    public GameObject m_1000Btn;

    /// <summary>
    /// Shown when the selected material is locked or none of it is left.
    /// </summary>
    public GameObject m_LockObj;

    public GameObject m_InfoParent;

    public GameObject m_InfoObj;
    public UISprite m_InfoImage;
    public UILabel m_InfoNameLabel;

    public GameObject m_InfoBox;
    /// <summary>
    /// Three pooled cells for the info popup; GetVector returns at most three positions, so three
    /// cells cover every layout.
    /// </summary>
    GameObject[] m_InfoCell;

    /// <summary>
    /// Assigned in Awake and null until then.
    /// </summary>
    private static MaterialManager m_Instance = null;

    List<int> m_List = new List<int>();
    List<Materials> m_MaterialList = new List<Materials>();

    /// <summary>
    /// A value of -1 means no selection. Indexing m_MaterialList with -1 would throw, so the info
    /// and convert handlers rely on a row having been picked.
    /// </summary>
    ObscuredInt m_SelectedIdx = -1;

    /// <summary>
    /// Holds the latest BtnActive run so that a new conversion restarts the two-second hide timer
    /// instead of stacking another one.
    /// </summary>
    Coroutine m_Coroutine;

    public static MaterialManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    void Awake()
    {
        // The singleton is assigned before any other setup, so other objects can reach it as soon
        // as this object has awoken.
        m_Instance = this;

        m_InfoObj.SetActive(false);
        // Loaded once for the object's lifetime; list indices, lock keys and ExecReturnCnt all
        // assume this order.
        m_MaterialList = GameDataManager.GetMaterialsBySysNo();

        ObscuredInt infoCnt = 3;
        m_InfoCell = new GameObject[infoCnt];
        // Builds the info cells once under m_InfoParent and keeps them hidden until OnClickInfoBtn
        // places them.
        for (ObscuredInt i = 0; i < infoCnt; ++i)
        {
            GameObject obj = Instantiate(m_InfoBox, new Vector3(0, 0, 0), Quaternion.identity);
            obj.transform.parent = m_InfoParent.transform;

            m_InfoCell[i] = obj;
            m_InfoCell[i].SetActive(false);
        }
    }

    void OnEnable()
    {
        // The list is built only when the caller has set this flag. OnDisable clears it, so each
        // reopening needs the flag set again.
        if(DataManager.Instance.m_MaterialActive)
        {
            SetListView();
            SetPowderCnt();

            // Starts on the no-selection panel.
            m_SelectedObj[0].SetActive(true);
            m_SelectedObj[1].SetActive(false);
        }
    }

    void OnDisable()
    {
        if (DataManager.Instance.m_MaterialActive)
            DataManager.Instance.m_MaterialActive = false;

        IdleGameManager.Instance.ResetPowderCnt();

        // SetListView adds its delegates with +=, so clearing them here keeps a later enable from
        // calling each callback twice.
        m_ListView.OnUpdateItem = null;
        m_ListView.OnGetItemCount = null;
        m_SelectedIdx = -1;
        m_InfoObj.SetActive(false);
    }

    void SetPowderCnt()
    {
        m_PowderCntLabel.text = StringManager.Instance.AddComma(PlayerData.Instance.MagicPowder);
    }

    void SetListView()
    {
        // Each row receives the full material list, its own index, the current selection for
        // highlighting, and two selection callbacks. Both callbacks do the same thing: store the
        // index, refresh the list so the highlight moves, and show that material's details.
        Action<int, GameObject> itemCallback = (idx, obj) =>
        {
            MaterialItemManager scripts = obj.GetComponent<MaterialItemManager>();
            scripts.SetData(m_MaterialList, idx, (ObscuredInt selected_idx) => {
                m_SelectedIdx = selected_idx;
                m_ListView.Refresh();

                SetItemInfo(m_MaterialList[selected_idx]);
            },
            (ObscuredInt selected_idx) => {
                m_SelectedIdx = selected_idx;
                m_ListView.Refresh();

                SetItemInfo(m_MaterialList[selected_idx]);
            }, m_SelectedIdx);
        };

        m_ListView.OnUpdateItem += itemCallback;
        m_ListView.OnGetItemCount += () =>
        {
            return m_MaterialList.Count;
        };

        // Init runs only after both delegates are attached, because it needs the item count and
        // the update callback.
        m_ListView.Init();
    }

    void SetItemInfo(Materials material)
    {
        m_SelectedObj[0].SetActive(false);
        m_SelectedObj[1].SetActive(true);

        // The bulk buttons stay hidden until a conversion shows them again based on what remains.
        m_10Btn.SetActive(false);
        m_100Btn.SetActive(false);
        m_1000Btn.SetActive(false);

        m_NameLabel.text = material.NAME;

        for (ObscuredInt i = 0; i < m_CommentLabel.Length; ++i)
        {
            m_CommentLabel[i].text = material.COMMENT[i];
        }

        ObscuredInt cnt = 0;
        // Indices below 38 are ingredients addressed through ExecReturnIdx. Higher ones are
        // catalysts, so selection 40 reads m_Catal[2].
        if (m_SelectedIdx < 38)
        {
            cnt = PlayerData.Instance.m_Material[DataManager.Instance.ExecReturnIdx(m_SelectedIdx)];
        }
        else
        {
            cnt = PlayerData.Instance.m_Catal[m_SelectedIdx - 38];
        }

        // The lock key is built from the list index. The overlay shows if that key is true or if
        // the count is zero or less.
        ObscuredString str = StringManager.Instance.Concat("material_lock_", m_SelectedIdx.ToString());
        m_LockObj.SetActive(ObscuredPrefs.GetBool(str) || 0 >= cnt ? true : false);
    }

    /// <summary>
    /// Spreads one to three cells horizontally at y = -40. For example, a count of 2 gives x = -120
    /// and 120. Any other count returns an empty list, so no cells are placed.
    /// </summary>
    private List<Vector2> GetVector(ObscuredInt cnt)
    {
        List<Vector2> posList = new List<Vector2>();

        switch(cnt)
        {
            case 1:
                posList.Add(new Vector2(0, -40));
                break;
            case 2:
                posList.Add(new Vector2(-120, -40));
                posList.Add(new Vector2(120, -40));
                break;
            case 3:
                posList.Add(new Vector2(-200, -40));
                posList.Add(new Vector2(0, -40));
                posList.Add(new Vector2(200, -40));
                break;
        }

        return posList;
    }

    public void OnClickInfoBtn()
    {
        m_InfoObj.SetActive(true);

        Materials tempMaterial = m_MaterialList[m_SelectedIdx];
        m_InfoImage.spriteName = tempMaterial.IMAGE;
        m_InfoImage.MakePixelPerfect();

        m_InfoNameLabel.text = tempMaterial.NAME;

        // The material's CONDITION count picks the layout. With more than three conditions
        // GetVector returns nothing and no cell is shown. Cells stay active until
        // OnClickCloseInfoBtn hides all three.
        List<Vector2> posList = GetVector(tempMaterial.CONDITION.Count);
        for (ObscuredInt i = 0; i < posList.Count; ++i)
        {
            MaterialInfoCellManager script = m_InfoCell[i].GetComponent<MaterialInfoCellManager>();
            script.SetPosition(posList[i]);
            script.SetImage(tempMaterial.CONDITION[i]);
            // Step numbers shown to the player are one-based.
            script.SetStep(i + 1);

            m_InfoCell[i].SetActive(true);
        }

        posList.Clear();
    }

    public void OnClickCloseInfoBtn()
    {
        for(ObscuredInt i = 0; i < m_InfoCell.Length; ++i)
        {
            m_InfoCell[i].SetActive(false);
        }

        m_InfoObj.SetActive(false);
    }

    public void OnClickRegreBtn()
    {
        // Converts one unit and refreshes only if the conversion succeeded.
        ExecRegret(1, (flag) =>
        {
            if (flag)
                Setting();
        });
    }

    public void OnClickRegret10Btn()
    {
        // This handler requests 100 units, not 10.
        ExecRegret(100, (flag) => {
            if (flag)
                Setting();
        });
    }

    public void OnClickRegret100Btn()
    {
        // This handler requests 1000 units.
        ExecRegret(1000, (flag) => {
            if (flag)
                Setting();
        });
    }

    public void OnClickRegret1000Btn()
    {
        // A count of 0 tells Regret to convert everything owned of the selected material.
        ExecRegret(0, (flag) => {
            if (flag)
                Setting();
        });
    }

    /// <summary>
    /// Passing true skips the powder label and list refresh but still reinitialises all five sword
    /// item groups.
    /// </summary>
    public void Setting(bool flag = false)
    {
        if(!flag)
        {
            SetPowderCnt();
            m_ListView.Refresh();
        }
        Sword.Instance.KSwordItemInit();
        Sword.Instance.SSwordItemInit();
        Sword.Instance.ASwordItemInit();
        Sword.Instance.WSwordItemInit();
        Sword.Instance.DSwordItemInit();
    }

    public void OnClickAllRegretBtn()
    {
        IdleGameManager.Instance.cpopup.SetBtnLabel(StringManager.Instance.GetString("popup_btn_yes"), StringManager.Instance.GetString("popup_btn_no"), string.Empty);
        // Asks for confirmation. Yes hides the popup, shows the spinner and starts AllRegret. No
        // and the close callback only hide the popup.
        IdleGameManager.Instance.cpopup.Init(CPopup.TYPE.SELECT,
                                                                      StringManager.Instance.GetString("popup_title_alert"),
                                                                      StringManager.Instance.GetString("str_popup_material_all_regret"),
                                                                      () =>
                                                                      {
                                                                          IdleGameManager.Instance.cpopup.Hide();
                                                                          LoadingSpinManager.Instance.Show();

                                                                          StartCoroutine(AllRegret());
                                                                      },
                                                                      () =>
                                                                      {
                                                                          IdleGameManager.Instance.cpopup.Hide();
                                                                      },
                                                                      null,
                                                                      () =>
                                                                      {
                                                                          IdleGameManager.Instance.cpopup.Hide();
                                                                      });
    }

    IEnumerator AllRegret()
    {
        // The short wait lets the spinner appear before the conversion loop runs.
        yield return new WaitForSeconds(0.1f);

        // Snapshot of the starting powder, so the effect can show the total gain.
        ObscuredInt powder = PlayerData.Instance.MagicPowder;

        for (ObscuredInt i = 0; i < m_MaterialList.Count; ++i)
        {
            ObscuredInt cnt = 0;

            // Materials whose lock key is set are skipped entirely.
            if (!ObscuredPrefs.GetBool(StringManager.Instance.Concat("material_lock_", i.ToString())))
            {
                if (i < 38)
                {
                    cnt = PlayerData.Instance.m_Material[DataManager.Instance.ExecReturnIdx(i)];
                }
                else if(37 < i)
                {
                    cnt = PlayerData.Instance.m_Catal[i - 38];
                }

                if (cnt > 0)
                {
                    // At most 5000 units per material are converted per run. For example, 7200
                    // owned gives 5000 converted and 2200 left.
                    if (5000 < cnt)
                    {
                        cnt = 5000;
                    }

                    if (i < 38)
                    {
                        PlayerData.Instance.m_Material[DataManager.Instance.ExecReturnIdx(i)] -= cnt;
                        // Ingredients are saved under "Ingredient_" plus the mapped index.
                        // Catalysts use a one-based suffix, so i = 38 saves as "Catalyst_1".
                        ObscuredPrefs.SetInt(StringManager.Instance.Concat("Ingredient_", DataManager.Instance.ExecReturnIdx(i).ToString()),
                                                    PlayerData.Instance.m_Material[DataManager.Instance.ExecReturnIdx(i)]);
                    }
                    else
                    {
                        PlayerData.Instance.m_Catal[i - 38] -= cnt;
                        ObscuredPrefs.SetInt(StringManager.Instance.Concat("Catalyst_", (i - 37).ToString()), 
                                                    PlayerData.Instance.m_Catal[i - 38]);
                    }
                    
                    // Each unit gets its own random roll. Passing false makes ExecReturnCnt use i
                    // rather than the current selection.
                    for (ObscuredInt j = 0; j < cnt; ++j)
                    {
                        PlayerData.Instance.MagicPowder += ExecReturnCnt(i, false);
                    }
                }
            }
        }
        
        ObscuredInt endCount = PlayerData.Instance.MagicPowder;
        // The effect shows the combined gain across all materials.
        IdleGameManager.Instance.GetEffect.GetComponent<GetEffect>().GetMagicPowder(endCount - powder);

        Setting();

        yield return new WaitForSeconds(0.1f);

        LoadingSpinManager.Instance.Hide();
    }
    private void ExecRegret(ObscuredInt cnt, Action<ObscuredBool> callback)
    {
        // The spinner is shown here only for convert-all, but Regret hides it at the end in every
        // case.
        if(cnt <= 0)
            LoadingSpinManager.Instance.Show();

        StartCoroutine(Regret(cnt, callback));
    }

    IEnumerator Regret(ObscuredInt cnt, Action<ObscuredBool> callback = null)
    {
        yield return new WaitForSeconds(0.1f);

        ObscuredInt powder = PlayerData.Instance.MagicPowder;

        // Only meaningful when the selection is a catalyst (index 38 and up).
        ObscuredInt index = m_SelectedIdx - 38;

        ObscuredInt getCnt = 0;
        if (m_SelectedIdx < 38)
        {
            getCnt = PlayerData.Instance.m_Material[DataManager.Instance.ExecReturnIdx(m_SelectedIdx)];
        }
        else
        {
            getCnt = PlayerData.Instance.m_Catal[index];
        }
        
        // A count of zero or less means convert all owned. For example, owning 250 with cnt 0
        // makes cnt 250.
        if (cnt <= 0)
            cnt = getCnt;

        // If fewer are owned than requested, nothing changes and the callback gets false, so the
        // caller skips Setting.
        if (getCnt >= cnt)
        {
            if (m_SelectedIdx < 38)
            {
                PlayerData.Instance.m_Material[DataManager.Instance.ExecReturnIdx(m_SelectedIdx)] -= cnt;
                ObscuredPrefs.SetInt(StringManager.Instance.Concat("Ingredient_", DataManager.Instance.ExecReturnIdx(m_SelectedIdx).ToString()),
                                                PlayerData.Instance.m_Material[DataManager.Instance.ExecReturnIdx(m_SelectedIdx)]);
            }
            else
            {
                PlayerData.Instance.m_Catal[index] -= cnt;
                ObscuredPrefs.SetInt(StringManager.Instance.Concat("Catalyst_", (index + 1).ToString()), PlayerData.Instance.m_Catal[index]);
            }

            // One roll per unit. Passing true makes ExecReturnCnt key off m_SelectedIdx.
            for (ObscuredInt i = 0; i < cnt; ++i)
            {
                PlayerData.Instance.MagicPowder += ExecReturnCnt(m_SelectedIdx, true);
            }

            if (callback != null)
            {
                callback(true);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        // The gain effect plays only when the request equals the stock held before, meaning the
        // material was emptied.
        if (getCnt == cnt)
        {
            ObscuredInt endCount = PlayerData.Instance.MagicPowder;

            IdleGameManager.Instance.GetEffect.GetComponent<GetEffect>().GetMagicPowder(endCount - powder);
        }

        ObscuredInt tempCnt = 0;

        if (m_SelectedIdx < 38)
        {
            tempCnt = PlayerData.Instance.m_Material[DataManager.Instance.ExecReturnIdx(m_SelectedIdx)];
        }
        else
        {
            tempCnt = PlayerData.Instance.m_Catal[index];
        }

        // Unlike SetItemInfo, this does not consult the prefs lock key; it checks only the
        // remaining count.
        m_LockObj.SetActive(0 >= tempCnt ? true : false);

        // Visibility follows the remaining count. With 500 left, m_1000Btn and m_10Btn show and
        // m_100Btn stays hidden.
        m_1000Btn.SetActive(0 >= tempCnt ? false : true);
        m_100Btn.SetActive(1000 > tempCnt ? false : true);
        m_10Btn.SetActive(100 > tempCnt ? false : true);

        // Stops any pending hide so the buttons get a full two seconds after each conversion.
        if (null != m_Coroutine)
        {
            StopCoroutine(m_Coroutine);
            m_Coroutine = StartCoroutine(BtnActive());
        }
        else
        {
            m_Coroutine = StartCoroutine(BtnActive());
        }

        // Waits briefly before hiding the spinner.
        yield return new WaitForSeconds(0.2f);

        LoadingSpinManager.Instance.Hide();
    }

    IEnumerator BtnActive()
    {
        // Hides the bulk buttons two seconds after the last conversion.
        yield return new WaitForSeconds(2);
        m_10Btn.SetActive(false);
        m_100Btn.SetActive(false);
        m_1000Btn.SetActive(false);
    }

    private ObscuredInt ExecReturnCnt(ObscuredInt index, ObscuredBool flag)
    {
        // setIndex is a one-based material number: the selection plus one when flag is true,
        // otherwise index plus one.
        ObscuredInt setIndex = m_SelectedIdx + 1;

        if (!flag)
            setIndex = index + 1;
            
        ObscuredInt cnt = 0;
        // Random.Range with int arguments excludes the maximum, so rand is 0 to 99 and "rand < 45"
        // is a 45% chance.
        ObscuredInt rand = Random.Range(0, 100);

        if (setIndex == 1 || setIndex == 5 || setIndex == 9 || setIndex == 10 || setIndex == 16
            || setIndex == 18 || setIndex == 24 || setIndex == 26 || setIndex == 28 || setIndex == 30)
        {
            if (rand < 45)
            {
                cnt = 1;
            }
            else
            {
                cnt = 0;
            }
        }
        else if (setIndex == 2 || setIndex == 8 || setIndex == 11 || setIndex == 17 || setIndex == 19 || setIndex == 25
                 || setIndex == 27 || setIndex == 29)
        {
            if (rand < 23)
            {
                cnt = 1;
            }
            else
            {
                cnt = 0;
            }
        }
        else if (setIndex == 3 || setIndex == 12 || setIndex == 20)
        {
            // These three give 3, 4 or 5 with a 50/30/20 split. For example, rand 65 gives 4. The
            // next three groups follow the same split, each one higher.
            if (rand < 50)
            {
                cnt = 3;
            }
            else if (rand < 80)
            {
                cnt = 4;
            }
            else
            {
                cnt = 5;
            }
        }
        else if (setIndex == 4 || setIndex == 13 || setIndex == 21)
        {
            if (rand < 50)
            {
                cnt = 4;
            }
            else if (rand < 80)
            {
                cnt = 5;
            }
            else
            {
                cnt = 6;
            }
        }
        else if (setIndex == 6 || setIndex == 14 || setIndex == 22)
        {
            if (rand < 50)
            {
                cnt = 5;
            }
            else if (rand < 80)
            {
                cnt = 6;
            }
            else
            {
                cnt = 7;
            }
        }
        else if (setIndex == 7 || setIndex == 15 || setIndex == 23)
        {
            if (rand < 50)
            {
                cnt = 6;
            }
            else if (rand < 80)
            {
                cnt = 7;
            }
            else
            {
                cnt = 8;
            }
        }
        else if(setIndex == 31 || setIndex == 32 || setIndex == 33)
        {
            if(setIndex == 31)
            {
                cnt = 30;
            }
            else if(setIndex == 32)
            {
                cnt = 60;
            }
            else
            {
                cnt = 90;
            }
        }
        else if (setIndex == 34 || setIndex == 35 || setIndex == 36 || setIndex == 37 || setIndex == 38)
        {
            cnt = 90;
        }
        else if(setIndex == 39)
        {
            cnt = 50;
        }
        else if (setIndex == 40)
        {
            cnt = 100;
        }
        else if(setIndex == 41)
        {
            cnt = 200;
        }
        else
        {
            cnt = 3000;
        }

        return cnt;
    }

    public void OnClickCombineBtn()
    {
        SoundGM.Instance.CallSound_3();

        // A combine costs 20 powder, so fewer than 20 cannot make even one.
        if (PlayerData.Instance.MagicPowder < 20)
        {
            Notice.Instance.OpenPowderNotice();
            return;
        }

        ObscuredDouble gold = 0;
        // Slots up to index 25 are written below, so this relies on the combine list having at
        // least 24 entries.
        ObscuredInt[] material = new ObscuredInt[GameDataManager.GetCombineList().Count + 2];

        // For example, 1,234,567 powder gives 61,728 combines. That is capped at 50,000, which
        // spends 1,000,000 and leaves 234,567.
        ObscuredInt cnt = PlayerData.Instance.MagicPowder / 20;
        if(cnt > 50000)
        {
            cnt = 50000;
        }

        // The whole cost is deducted before any roll.
        PlayerData.Instance.MagicPowder -= (cnt * 20);
        for (ObscuredInt i = 0; i < cnt; ++i)
        {
            // visRand works in hundredths of a percent. Slots 0–3, 4–7 and 8–11 get 8%, 7% and 5%,
            // each split 40/30/20/10 by matRand. Slot 12 gets 9%, 13 gets 5%, 14 gets 2%, 20 gets
            // 5%, 21 gets 1%, 15–19 get 1% each, and 22 and 23 get 0.05% each. Slot 24 gets 0.04%,
            // and the remaining 52.86% gives gold.
            ObscuredInt visRand = Random.Range(0, 10000);
            ObscuredInt matRand = Random.Range(0, 100);

            if (visRand < 800)
            {
                if (matRand < 40)
                {
                    material[0] += 1;
                }
                else if (matRand < 70)
                {
                    material[1] += 1;
                }
                else if (matRand < 90)
                {
                    material[2] += 1;
                }
                else
                {
                    material[3] += 1;
                }
            }
            else if (visRand < 1500)
            {
                if (matRand < 40)
                {
                    material[4] += 1;
                }
                else if (matRand < 70)
                {
                    material[5] += 1;
                }
                else if (matRand < 90)
                {
                    material[6] += 1;
                }
                else
                {
                    material[7] += 1;
                }
            }
            else if (visRand < 2000)
            {
                if (matRand < 40)
                {
                    material[8] += 1;
                }
                else if (matRand < 70)
                {
                    material[9] += 1;
                }
                else if (matRand < 90)
                {
                    material[10] += 1;
                }
                else
                {
                    material[11] += 1;
                }
            }
            else if (visRand < 2900)
            {
                material[12] += 1;
            }
            else if (visRand < 3400)
            {
                material[13] += 1;
            }
            else if (visRand < 3600)
            {
                material[14] += 1;
            }
            else if (visRand < 4100)
            {
                material[20] += 1;
            }
            else if (visRand < 4200)
            {
                material[21] += 1;
            }
            else if (visRand < 4205)
            {
                material[22] += 1;
            }
            else if (visRand < 4305)
            {
                material[15] += 1;
            }
            else if (visRand < 4405)
            {
                material[16] += 1;
            }
            else if (visRand < 4505)
            {
                material[17] += 1;
            }
            else if (visRand < 4605)
            {
                material[18] += 1;
            }
            else if (visRand < 4705)
            {
                material[19] += 1;
            }
            else if (visRand < 4710)
            {
                material[23] += 1;
            }
            else if (visRand < 4714)
            {
                material[24] += 1;
            }
            else
            {
                // A gold roll counts in slot 25 and adds half of a stage-scaled share of
                // Enemy.InitGold. For example, stage 25 with 900 gives 300 and adds 150.
                ObscuredDouble term = 0;
                ObscuredDouble GoldData = Enemy.Instance.InitGold();
                material[25] += 1;

                ObscuredInt stage = PlayerData.Instance.Stage;
                if (stage < 10)
                {
                    term = Math.Round(GoldData * 2d);
                }
                else if (stage == 10)
                {
                    term = Math.Round(GoldData / 6d);
                }
                else if (stage < 20)
                {
                    term = Math.Round(GoldData);
                }
                else if (stage < 30)
                {
                    term = Math.Round(GoldData / 3d);
                }
                else if (stage == 30)
                {
                    term = Math.Round(GoldData / 36d);
                }
                else if (stage % 10 == 0)
                {
                    term = Math.Round(GoldData / 60d);
                }
                else
                {
                    term = Math.Round(GoldData / 5d);
                }

                ObscuredFloat append = 0.5f;

                gold += (term * append);
            }
        }

        // Mission 12 advances by the number of combines. The result handling runs only in this
        // callback.
        GameDataManager.UpdateMission(12, "D", cnt, () =>
        {
            Setting();

            ObscuredString result = string.Empty;
            // Joins every slot count in array order into a comma-separated string, such as
            // "3,0,5,…", for MaterialCombineManager.
            for (int i = 0; i < material.Length; ++i)
            {
                if (i == 0)
                    result += material[i].ToString();
                else
                    result += ("," + material[i].ToString());
            }

            Sword.Instance.setting();
            IdleGameManager.Instance.GetEffect.GetComponent<GetEffect>().GetIngredient();
            // Once the result screen finishes, the powder label and list are refreshed again.
            MaterialCombineManager.Instance.SetResult(cnt, result, gold, () =>
            {
                SetPowderCnt();
                m_ListView.Refresh();
            });
        });
    }
}
