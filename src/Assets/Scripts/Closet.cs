/*
 * Drives a wardrobe screen where the player previews and equips armor and swords for five jobs (K,
 * S, A, W, D). Awake builds one cell per catalogue entry for each job's grid. OnEnable refreshes
 * those cells, totals and the equipped previews each time the screen is shown. Cells report a pick
 * through Set_Bot, Set_Button and the ring-effect setters. Set_Button stores the pick in the
 * m_Type/m_SelectJob/m_SelectArmor/m_CostumeFlag fields, which Btn_Change later reads to apply it
 * to the character. Job index 0..4 maps to K, S, A, W, D throughout, in the arrays, the grids and
 * the costume path segments.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

public class Closet : MonoBehaviour
{
    /// <summary>
    /// Holds the first Closet that ran Awake; a later instance's Awake does not replace it.
    /// </summary>
    static Closet instance = null;
    public static Closet Instance
    {
        get
        {
            return instance;
        }
    }

    [SerializeField]
    UIToggle m_Tap_knight;
    [SerializeField]
    GameObject[] tab;//0:armor, 1: weapon 

    public UILabel m_ItemName;//name
    public UILabel m_Text1;//text1
    public UILabel m_Text2;//text2

    /// <summary>
    /// Either "armor" or "sword", as set by Set_Button; Btn_Change branches on it and does nothing
    /// for any other value, including before the first Set_Button call.
    /// </summary>
    ObscuredString m_Type;
    ObscuredString m_SelectJob = "";
    /// <summary>
    /// Index of the chosen item inside its catalogue (armor, sword, or one of the costume lists);
    /// it is reused for swords despite its name.
    /// </summary>
    ObscuredInt m_SelectArmor = 0;
    /// <summary>
    /// Tells Set_Button and Btn_Change whether m_SelectArmor indexes a costume list or the normal
    /// catalogue.
    /// </summary>
    ObscuredBool m_CostumeFlag = false;

    [SerializeField]
    GameObject Armor;
    
    public GameObject m_ArmorLock;

    public GameObject[] m_ArmorGrid;							//armor grid 	[0] : knight, [1] : assassin, [2] : archer, [3] : wisard, [4] : doctor
    public GameObject[] m_ArmorCostumeGrid;				//armorCostume grid 	[0] : knight, [1] : assassin, [2] : archer, [3] : wisard, [4] : doctor
    public GameObject[] m_SwordGrid;							//sword grid 	[0] : knight, [1] : assassin, [2] : archer, [3] : wisard, [4] : doctor
    public GameObject[] m_SwordCostumeGrid;				//swordCostume grid 	[0] : knight, [1] : assassin, [2] : archer, [3] : wisard, [4] : doctor
    
    /// <summary>
    /// Each list below holds the cells for one grid; the _K.._D suffix matches the grid index 0..4.
    /// Cell i in every list of a group shows catalogue entry i.
    /// </summary>
    List<ClosetArmorCell> m_ArmorCellList_K = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCellList_S = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCellList_A = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCellList_W = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCellList_D = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCostumeCellList_K = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCostumeCellList_S = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCostumeCellList_A = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCostumeCellList_W = new List<ClosetArmorCell>();
    List<ClosetArmorCell> m_ArmorCostumeCellList_D = new List<ClosetArmorCell>();
    List<ClosetSwordCell> m_SwordCellList_K = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCellList_S = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCellList_A = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCellList_W = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCellList_D = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCostumeCellList_K = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCostumeCellList_S = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCostumeCellList_A = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCostumeCellList_W = new List<ClosetSwordCell>();
    List<ClosetSwordCell> m_SwordCostumeCellList_D = new List<ClosetSwordCell>();



    public GameObject[] m_BtnState;
    
    /// <summary>
    /// Cached sword costume list; Awake and OnEnable both use its Count, which keeps the sword
    /// costume cell lists and this list the same length.
    /// </summary>
    List<Costume> costumeList = new List<Costume>();

    

    [SerializeField]
    GameObject Weapon;

    /// <summary>
    /// Order must match the grid arrays, m_ArmorList/m_SwordList and the '/'-separated costume path
    /// segments, since all are indexed by the same job index.
    /// </summary>
    ObscuredString[] m_Jobs = { "K", "S", "A", "W", "D" };  //0:knight, 1:assassin, 2:archer, 3:wizard, 4:doctor
    public GameObject[] m_RingArmorEf;
    public GameObject[] m_RingSwordEf;
    public UIScrollView[] m_WeaponScrollview;
    public UIScrollView[] m_ArmorScrollview;
    public UIGrid m_Grid;


    /// <summary>
    /// One equipped-armor preview sprite per job, indexed like m_Jobs.
    /// </summary>
    public UISprite[] m_ArmorList;
    public UISprite[] m_SwordList;

    public UILabel m_TotalSwordCntLabel;
    public UILabel m_TotalSwordSetCntLabel;
    public UILabel m_TotalArmorCntLabel;
    public UILabel m_TotalArmorSetCntLabel;

    void Awake()
    {
        if( instance == null )
        {
            instance = this;
        }        


        // Fetched once here so the number of sword costume cells built below equals the list
        // OnEnable later reads from.
        costumeList = GameDataManager.GetCostumeSwordListForCloset();

        //armor와 sword 세팅
        GameObject go = Resources.Load("Prefab/Closet/ClosetArmorCell") as GameObject;
        // One armor cell per catalogue entry is added to each of the five job grids. For example,
        // 12 armors give 60 cells.
        for(int i = 0; i < CSingleton<ArmorDataManager>.Instance.GetArmorList().Count; i++)
        {
            m_ArmorCellList_K.Add(NGUITools.AddChild(m_ArmorGrid[0], go).GetComponent<ClosetArmorCell>());
            m_ArmorCellList_S.Add(NGUITools.AddChild(m_ArmorGrid[1], go).GetComponent<ClosetArmorCell>());
            m_ArmorCellList_A.Add(NGUITools.AddChild(m_ArmorGrid[2], go).GetComponent<ClosetArmorCell>());
            m_ArmorCellList_W.Add(NGUITools.AddChild(m_ArmorGrid[3], go).GetComponent<ClosetArmorCell>());
            m_ArmorCellList_D.Add(NGUITools.AddChild(m_ArmorGrid[4], go).GetComponent<ClosetArmorCell>());
        }


        //코스튬은 데이터를 참조하지말고 바로 이미지로만 처리 
        for(int i = 0; i < GameDataManager.GetCostumeArmorListForCloset().Count; i++)
        {
            m_ArmorCostumeCellList_K.Add(NGUITools.AddChild(m_ArmorCostumeGrid[0], go).GetComponent<ClosetArmorCell>());
            m_ArmorCostumeCellList_S.Add(NGUITools.AddChild(m_ArmorCostumeGrid[1], go).GetComponent<ClosetArmorCell>());
            m_ArmorCostumeCellList_A.Add(NGUITools.AddChild(m_ArmorCostumeGrid[2], go).GetComponent<ClosetArmorCell>());
            m_ArmorCostumeCellList_W.Add(NGUITools.AddChild(m_ArmorCostumeGrid[3], go).GetComponent<ClosetArmorCell>());
            m_ArmorCostumeCellList_D.Add(NGUITools.AddChild(m_ArmorCostumeGrid[4], go).GetComponent<ClosetArmorCell>());


        }


        // go is reassigned to the sword cell prefab, which both sword loops below instantiate.
        go = Resources.Load("Prefab/Closet/ClosetSwordCell") as GameObject;
        for(int i = 0; i < CSingleton<SwordDataManager>.Instance.GetSwordList().Count; i++)
        {
            m_SwordCellList_K.Add(NGUITools.AddChild(m_SwordGrid[0], go).GetComponent<ClosetSwordCell>());
            m_SwordCellList_S.Add(NGUITools.AddChild(m_SwordGrid[1], go).GetComponent<ClosetSwordCell>());
            m_SwordCellList_A.Add(NGUITools.AddChild(m_SwordGrid[2], go).GetComponent<ClosetSwordCell>());
            m_SwordCellList_W.Add(NGUITools.AddChild(m_SwordGrid[3], go).GetComponent<ClosetSwordCell>());
            m_SwordCellList_D.Add(NGUITools.AddChild(m_SwordGrid[4], go).GetComponent<ClosetSwordCell>());

        

        }
        
        for(int i = 0; i < costumeList.Count; i++)
        {
            m_SwordCostumeCellList_K.Add(NGUITools.AddChild(m_SwordCostumeGrid[0], go).GetComponent<ClosetSwordCell>());
            m_SwordCostumeCellList_S.Add(NGUITools.AddChild(m_SwordCostumeGrid[1], go).GetComponent<ClosetSwordCell>());
            m_SwordCostumeCellList_A.Add(NGUITools.AddChild(m_SwordCostumeGrid[2], go).GetComponent<ClosetSwordCell>());
            m_SwordCostumeCellList_W.Add(NGUITools.AddChild(m_SwordCostumeGrid[3], go).GetComponent<ClosetSwordCell>());
            m_SwordCostumeCellList_D.Add(NGUITools.AddChild(m_SwordCostumeGrid[4], go).GetComponent<ClosetSwordCell>());

        
        }
    }



    /// <summary>
    /// Runs on every show. It resets the detail panel to locked and switches to the armor tab. It
    /// then recomputes the totals, refreshes every cell, hides the selection rings and redraws the
    /// equipped previews from PlayerData.
    /// </summary>
    void OnEnable()
    {
        // Lock stays on until a cell calls Set_Bot.
        m_ArmorLock.SetActive( true );

        Tab_Armor();

        // Sword total = the sum of the five job sword levels, plus 5 as marked by the existing
        // comment, plus SwordCount of each job's CSword value. For example, levels 3,2,0,1,4 give
        // 10, then 15, then 15 plus the five counts.
        ObscuredInt totalSwordLv =  (ObscuredInt)((int)CSingleton<PlayerData>.Instance.KSwordLV +
                            (int)CSingleton<PlayerData>.Instance.SSwordLV +
                            (int)CSingleton<PlayerData>.Instance.ASwordLV +
                            (int)CSingleton<PlayerData>.Instance.WSwordLV +
                            (int)CSingleton<PlayerData>.Instance.DSwordLV);

        totalSwordLv = (ObscuredInt) ((int)totalSwordLv + 5); //기본무기
        totalSwordLv = (ObscuredInt) ((int)totalSwordLv + (int) CSingleton<DataManager>.Instance.SwordCount((int) CSingleton<PlayerData>.Instance.CSwordK));
        totalSwordLv = (ObscuredInt) ((int)totalSwordLv + (int) CSingleton<DataManager>.Instance.SwordCount((int) CSingleton<PlayerData>.Instance.CSwordS));
        totalSwordLv = (ObscuredInt) ((int)totalSwordLv + (int) CSingleton<DataManager>.Instance.SwordCount((int) CSingleton<PlayerData>.Instance.CSwordA));
        totalSwordLv = (ObscuredInt) ((int)totalSwordLv + (int) CSingleton<DataManager>.Instance.SwordCount((int) CSingleton<PlayerData>.Instance.CSwordW));
        totalSwordLv = (ObscuredInt) ((int)totalSwordLv + (int) CSingleton<DataManager>.Instance.SwordCount((int) CSingleton<PlayerData>.Instance.CSwordD));

        m_TotalSwordCntLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_total_sword_have_cnt"), totalSwordLv);
        m_TotalSwordSetCntLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_total_sword_set_cnt"), IdleGameManager.Instance.SwordSetCheck());
        
        // The armor total comes straight from IdleGameManager, unlike the sword total, which is
        // summed here.
        ObscuredInt totalArmorLv =  IdleGameManager.Instance.CallFreeDWeapon();
        m_TotalArmorCntLabel.text =  string.Format(CSingleton<StringManager>.Instance.GetString("str_total_armor_have_cnt"), totalArmorLv);
        m_TotalArmorSetCntLabel.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_total_armor_set_cnt"), IdleGameManager.Instance.ArmorSetCheck());


        // Cells are re-bound on every show, so their state follows PlayerData changes made while
        // the screen was hidden.
        for (ObscuredInt i = 0; i < m_ArmorCellList_K.Count; i++)
        {
            m_ArmorCellList_K[i].GetComponent<ClosetArmorCell>().Set_cell("K", i);
            m_ArmorCellList_S[i].GetComponent<ClosetArmorCell>().Set_cell("S", i);
            m_ArmorCellList_A[i].GetComponent<ClosetArmorCell>().Set_cell("A", i);
            m_ArmorCellList_W[i].GetComponent<ClosetArmorCell>().Set_cell("W", i);
            m_ArmorCellList_D[i].GetComponent<ClosetArmorCell>().Set_cell("D", i);
        }

        for (ObscuredInt i = 0; i < m_ArmorCostumeCellList_K.Count; i++)
        {
            // A costume PATH holds one sprite name per job separated by '/', in m_Jobs order, so
            // it needs at least five segments. For example, "a/b/c/d/e" gives the W cell "d".
            string[] nameSplit = GameDataManager.GetCostumeArmorListForCloset()[i].PATH.ToString().Split('/');
            m_ArmorCostumeCellList_K[i].GetComponent<ClosetArmorCell>().Set_cell("K", nameSplit[0], i);
            m_ArmorCostumeCellList_S[i].GetComponent<ClosetArmorCell>().Set_cell("S", nameSplit[1], i);
            m_ArmorCostumeCellList_A[i].GetComponent<ClosetArmorCell>().Set_cell("A", nameSplit[2], i);
            m_ArmorCostumeCellList_W[i].GetComponent<ClosetArmorCell>().Set_cell("W", nameSplit[3], i);
            m_ArmorCostumeCellList_D[i].GetComponent<ClosetArmorCell>().Set_cell("D", nameSplit[4], i);
        }

        
        for (ObscuredInt i = 0; i < m_SwordCellList_K.Count; i++)
        {
            m_SwordCellList_K[i].GetComponent<ClosetSwordCell>().Set_cell("K", i);
            m_SwordCellList_S[i].GetComponent<ClosetSwordCell>().Set_cell("S", i);
            m_SwordCellList_A[i].GetComponent<ClosetSwordCell>().Set_cell("A", i);
            m_SwordCellList_W[i].GetComponent<ClosetSwordCell>().Set_cell("W", i);
            m_SwordCellList_D[i].GetComponent<ClosetSwordCell>().Set_cell("D", i);
        }


        for(ObscuredInt i = 0; i < costumeList.Count; i++)
        {
            Costume m_SwordInfo = costumeList[i];
            string[] nameSplit = m_SwordInfo.PATH.ToString().Split('/');
            
            m_SwordCostumeCellList_K[i].GetComponent<ClosetSwordCell>().Set_cell("K", nameSplit[0], i);
            m_SwordCostumeCellList_S[i].GetComponent<ClosetSwordCell>().Set_cell("S", nameSplit[1], i);
            m_SwordCostumeCellList_A[i].GetComponent<ClosetSwordCell>().Set_cell("A", nameSplit[2], i);
            m_SwordCostumeCellList_W[i].GetComponent<ClosetSwordCell>().Set_cell("W", nameSplit[3], i);
            m_SwordCostumeCellList_D[i].GetComponent<ClosetSwordCell>().Set_cell("D", nameSplit[4], i);
        }

        
        // Indexes m_RingSwordEf with m_RingArmorEf's length, so the sword ring array must be at
        // least as long.
        for(ObscuredInt i = 0; i < m_RingArmorEf.Length; i++)
        {
            m_RingArmorEf[i].SetActive(false);
            m_RingSwordEf[i].SetActive(false);
        }

        // Get Using m_Armor or Costume m_Armor
        for (ObscuredInt j = 0; j < m_Jobs.Length; j++)
        {
            // The atlas is set before spriteName so the name is looked up in the atlas matching
            // the flag: the shop atlas for a costume (flag true) and the normal atlas otherwise.
            m_ArmorList[j].atlas = CSingleton<PlayerData>.Instance.NowArmorFlag[j] ? CSingleton<DataManager>.Instance.m_ShopArmorAtlas : CSingleton<DataManager>.Instance.m_NormalArmorAtlas;
            if ((bool) CSingleton<PlayerData>.Instance.NowArmorFlag[j])
            {
                // When the flag is set, NowArmorIdx[j] indexes the costume armor list rather than
                // the armor catalogue, and segment j of its PATH is this job's sprite.
                string[] nameSplit = GameDataManager.GetCostumeArmorListForCloset()[CSingleton<PlayerData>.Instance.NowArmorIdx[j]].PATH.ToString().Split('/');
                m_ArmorList[j].spriteName = nameSplit[j];
            }
            else
            {
                m_ArmorList[j].spriteName = CSingleton<ArmorDataManager>.Instance.Get_SpriteName(m_Jobs[j], CSingleton<PlayerData>.Instance.NowArmorIdx[j]).ToString();
            }

            // Resizes the widget to the new sprite's native size, since costume and normal sprites
            // can differ.
            m_ArmorList[j].MakePixelPerfect();

        }

        // Get Using m_Weapon or m_Costume Weapon
        for (ObscuredInt j = 0; j < m_Jobs.Length; j++)
        {
            m_SwordList[j].atlas = CSingleton<PlayerData>.Instance.NowSwordFlag[j] ? CSingleton<DataManager>.Instance.m_ShopSwordAtlas : CSingleton<DataManager>.Instance.m_NormalSwordAtlas;
            if ((bool) CSingleton<PlayerData>.Instance.NowSwordFlag[j])
            {
                string[] nameSplit = GameDataManager.GetCostumeSwordListForCloset()[CSingleton<PlayerData>.Instance.NowSwordIdx[j]].PATH.ToString().Split('/');
                m_SwordList[j].spriteName = nameSplit[j];
            }
            else
            {
                m_SwordList[j].spriteName = CSingleton<SwordDataManager>.Instance.Get_SpriteName(m_Jobs[j], CSingleton<PlayerData>.Instance.NowSwordIdx[j]);
            }

            m_SwordList[j].MakePixelPerfect();   
            // Applied after MakePixelPerfect, so sword previews show at half scale on x and y.
            // Note that z is set to 0.
            m_SwordList[j].transform.localScale = new Vector3(0.5f, 0.5f, 0f);
        }
        // Re-lays out the preview grid after the sprite sizes changed.
        m_Grid.Reposition();
    }


    /// <summary>
    /// Moves the given job's armor selection ring onto the chosen cell and shows it. Each job has
    /// its own ring, so rings for several jobs can be visible at once, and an unknown job code
    /// changes nothing. OnEnable hides them all again.
    /// </summary>
    public void Set_RingArmorEf(ObscuredString job, GameObject obj)
    {
        if (CSingleton<StringManager>.Instance.Compare( job, "K"))
        {
            m_RingArmorEf[0].transform.position = obj.transform.position;
            m_RingArmorEf[0].SetActive( true );
        }
        else if (CSingleton<StringManager>.Instance.Compare(job , "S"))
        {
            m_RingArmorEf[1].transform.position = obj.transform.position;
            m_RingArmorEf[1].SetActive( true );
        }
        else if (CSingleton<StringManager>.Instance.Compare(job,"A"))
        {
            m_RingArmorEf[2].transform.position = obj.transform.position;
            m_RingArmorEf[2].SetActive( true );
        }
        else if (CSingleton<StringManager>.Instance.Compare(job ,"W"))
        {
            m_RingArmorEf[3].transform.position = obj.transform.position;
            m_RingArmorEf[3].SetActive( true );
        }
        else if (CSingleton<StringManager>.Instance.Compare(job ,"D"))
        {
            m_RingArmorEf[4].transform.position = obj.transform.position;
            m_RingArmorEf[4].SetActive( true );
        }
        
    }

    /// <summary>
    /// Sword counterpart of Set_RingArmorEf, using m_RingSwordEf with the same job-to-index
    /// mapping.
    /// </summary>
    public void Set_RingSwordEf(ObscuredString job, GameObject obj)
    {
        if (CSingleton<StringManager>.Instance.Compare(job ,"K"))
        {
            m_RingSwordEf[0].transform.position = obj.transform.position;
            m_RingSwordEf[0].SetActive( true );
        }
        else if (CSingleton<StringManager>.Instance.Compare(job ,"S"))
        {
            m_RingSwordEf[1].transform.position = obj.transform.position;
            m_RingSwordEf[1].SetActive( true );
        }
        else if (CSingleton<StringManager>.Instance.Compare(job ,"A"))
        {
            m_RingSwordEf[2].transform.position = obj.transform.position;
            m_RingSwordEf[2].SetActive( true );
        }
        else if (CSingleton<StringManager>.Instance.Compare(job ,"W"))
        {
            m_RingSwordEf[3].transform.position = obj.transform.position;
            m_RingSwordEf[3].SetActive( true );
        }
        else if (CSingleton<StringManager>.Instance.Compare(job ,"D"))
        {
            m_RingSwordEf[4].transform.position = obj.transform.position;
            m_RingSwordEf[4].SetActive( true );
        }
        
    }


    /// <summary>
    /// Fills the detail labels for the chosen item and removes the lock overlay that OnEnable put
    /// up.
    /// </summary>
    public void Set_Bot(ObscuredString name, ObscuredString text1, ObscuredString text2)
    {
        m_ItemName.text = name;
        m_Text1.text = text1;
        m_Text2.text = text2;

        m_ArmorLock.SetActive(false);
    }

    /// <summary>
    /// Records the pick for Btn_Change and previews it immediately on the matching job's sprite, so
    /// nothing is equipped until Btn_Change runs.
    /// </summary>
    public void Set_Button(ObscuredString type, ObscuredString job, ObscuredInt idx, ObscuredBool costume)
    {
        m_Type = type;
        m_SelectJob = job;
        m_SelectArmor = idx;
        m_CostumeFlag = costume;    // normal:false, costume:true

        // Any job code other than the five listed leaves jobIndex at 0, so the first preview slot
        // is updated.
        ObscuredInt jobIndex = 0;
        if (CSingleton<StringManager>.Instance.Compare(job , "K"))
        {
            jobIndex = 0;
        }
        else if (CSingleton<StringManager>.Instance.Compare(job , "S"))
        {
            jobIndex = 1;
        }
        else if (CSingleton<StringManager>.Instance.Compare(job , "A"))
        {
            jobIndex = 2;
        }
        else if (CSingleton<StringManager>.Instance.Compare(job , "W"))
        {
            jobIndex = 3;
        }
        else if (CSingleton<StringManager>.Instance.Compare(job , "D"))
        {
            jobIndex = 4;
        }


        // Every type other than "armor" takes the sword branch here, while Btn_Change only acts on
        // "armor" or "sword".
        if (CSingleton<StringManager>.Instance.Compare(type , "armor"))
        {
            m_ArmorList[jobIndex].atlas = (bool) costume ? CSingleton<DataManager>.Instance.m_ShopArmorAtlas : CSingleton<DataManager>.Instance.m_NormalArmorAtlas;
            if ((bool) costume)
            {
                // The costume index is also taken from the armor costume list, with the job's
                // segment chosen by jobIndex, the same as in OnEnable.
                string[] nameSplit = GameDataManager.GetCostumeArmorListForCloset()[m_SelectArmor].PATH.ToString().Split('/');
                m_ArmorList[jobIndex].spriteName = nameSplit[jobIndex];

            }
            else
            {
                m_ArmorList[jobIndex].spriteName = CSingleton<ArmorDataManager>.Instance.Get_SpriteName(job, m_SelectArmor).ToString();
            }

            m_ArmorList[jobIndex].MakePixelPerfect();
        }
        else
        {
            m_SwordList[jobIndex].atlas = (bool) costume ? CSingleton<DataManager>.Instance.m_ShopSwordAtlas : CSingleton<DataManager>.Instance.m_NormalSwordAtlas;
            if ((bool) costume)
            {
                string[] nameSplit = GameDataManager.GetCostumeSwordListForCloset()[m_SelectArmor].PATH.ToString().Split('/');
                m_SwordList[jobIndex].spriteName = nameSplit[jobIndex];
            }
            else
            {
                m_SwordList[jobIndex].spriteName = CSingleton<SwordDataManager>.Instance.Get_SpriteName(job, m_SelectArmor);
            }

            m_SwordList[jobIndex].MakePixelPerfect();
            // Keeps the half scale OnEnable uses, since MakePixelPerfect just resized the sprite.
            m_SwordList[jobIndex].transform.localScale = new Vector3(0.5f, 0.5f, 0f);            
        }
        // Repositions because the changed sprite can alter the grid's layout.
        m_Grid.Reposition();
    }

    /// <summary>
    /// Applies the selection stored by the last Set_Button to the matching job's CharChange
    /// component. This covers Change for armor and ReplaceSword for swords. It relies on
    /// m_SelectJob being one of the five codes, since charChangeComponent is used without a null
    /// check.
    /// </summary>
    public void Btn_Change()
    {
        CharChange charChangeComponent = null;
        if (CSingleton<StringManager>.Instance.Compare(m_Type ,"armor"))
        {
            if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "K"))
            {
                charChangeComponent = IdleGameManager.Instance.KnightCharChange.GetComponent<CharChange>();
                
            }
            else if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "S"))
            {
                charChangeComponent = IdleGameManager.Instance.AssassinCharChange.GetComponent<CharChange>();
            }
            else if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "A"))
            {
                charChangeComponent = IdleGameManager.Instance.ArcherCharChange.GetComponent<CharChange>();
            }
            else if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "W"))
            {
                charChangeComponent = IdleGameManager.Instance.WizardCharChange.GetComponent<CharChange>();
            }
            else if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "D"))
            {
                charChangeComponent = IdleGameManager.Instance.DoctorCharChange.GetComponent<CharChange>();
            }
            charChangeComponent.Change(m_SelectJob, m_SelectArmor, m_CostumeFlag);

            // Only armor changes report the ARMORCHANGE mission condition; the sword branch
            // reports nothing.
            GameDataManager.UpdateMission((ObscuredInt)(int) Mission.CONDITION_TYPE.ARMORCHANGE, "S", null);
        }
        else if (CSingleton<StringManager>.Instance.Compare(m_Type , "sword"))
        {
            if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "K"))
            {
                charChangeComponent = IdleGameManager.Instance.KnightCharChange.GetComponent<CharChange>();
                
            }
            else if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "S"))
            {
                charChangeComponent = IdleGameManager.Instance.AssassinCharChange.GetComponent<CharChange>();
            }
            else if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "A"))
            {
                charChangeComponent = IdleGameManager.Instance.ArcherCharChange.GetComponent<CharChange>();
            }
            else if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "W"))
            {
                charChangeComponent = IdleGameManager.Instance.WizardCharChange.GetComponent<CharChange>();
            }
            else if (CSingleton<StringManager>.Instance.Compare(m_SelectJob , "D"))
            {
                charChangeComponent = IdleGameManager.Instance.DoctorCharChange.GetComponent<CharChange>();
            }
            charChangeComponent.ReplaceSword(m_SelectJob, m_SelectArmor, m_CostumeFlag);

            
        }
    }

    /// <summary>
    /// Shows exactly one of the two button states: entry 0 when locked, entry 1 otherwise.
    /// </summary>
    public void Set_ButtonState(ObscuredBool lockflag)
    {
        if (lockflag)
        {
            m_BtnState[0].SetActive(true);
            m_BtnState[1].SetActive(false);
        }
        else
        {
            m_BtnState[0].SetActive(false);
            m_BtnState[1].SetActive(true);
        }
    }

    /// <summary>
    /// Forces the armor tab and the knight job toggle, giving a known starting view.
    /// </summary>
    public void Btn_TutoClick()
    {
        Tab_Armor();
        m_Tap_knight.value = true;
    }

    /// <summary>
    /// Shows the armor tab's highlight and panel and hides the weapon ones; OnEnable calls it so
    /// each show starts on armor.
    /// </summary>
    public void Tab_Armor()
    {
        tab[0].SetActive(true);
        tab[1].SetActive(false);

        Armor.SetActive(true);
        this.Weapon.SetActive(false);
    }

    /// <summary>
    /// Mirror of Tab_Armor, making the weapon panel the only visible one.
    /// </summary>
    public void Tab_Weapon()
    {
        tab[0].SetActive(false);
        tab[1].SetActive(true);

        Armor.SetActive(false);
        this.Weapon.SetActive(true);
    }

    /// <summary>
    /// Each job tab handler plays the click sound and resets both that job's weapon and armor
    /// scroll views by job index. Switching jobs therefore starts both lists at their initial
    /// position.
    /// </summary>
    public void Tab_Kni()
    {
        SoundGM.Instance.CallSound_1();
        m_WeaponScrollview[0].ResetPosition();
        m_ArmorScrollview[0].ResetPosition();
    }

    public void Tab_Ass()
    {
        SoundGM.Instance.CallSound_1();
        m_WeaponScrollview[1].ResetPosition();
        m_ArmorScrollview[1].ResetPosition();
    }

    public void Tab_Arc()
    {
        SoundGM.Instance.CallSound_1();
        m_WeaponScrollview[2].ResetPosition();
        m_ArmorScrollview[2].ResetPosition();
    }

    public void Tab_Wiz()
    {
        SoundGM.Instance.CallSound_1();
        m_WeaponScrollview[3].ResetPosition();
        m_ArmorScrollview[3].ResetPosition();
    }

    public void Tab_Doc()
    {
        SoundGM.Instance.CallSound_1();
        m_WeaponScrollview[4].ResetPosition();
        m_ArmorScrollview[4].ResetPosition();
    }

}
