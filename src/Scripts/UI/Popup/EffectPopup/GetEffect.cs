/*
 * Shows a two-second reward or result popup for powder, diamonds, items, relics, sword attempts,
 * accessories or roulette rewards. Each public entry method activates the object, turns on the
 * matching icons, ribbons and effects, and writes a caption through PrintName. Update counts real
 * time from OnEnable. After 2 seconds, or after EFOver, it deactivates the window, hides its
 * parts, and runs any pending callbacks once. Flags and callbacks stored by the entry methods stay
 * in fields until that close step clears them.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GetEffect : MonoBehaviour {
    [SerializeField]
    UISprite m_NameBase;
    [SerializeField]
    UILabel Label_Name;
    [SerializeField]
    GameObject ribbon_fail;
    [SerializeField]
    GameObject ribbon_success;
    [SerializeField]
    GameObject Get;
    [SerializeField]
    UILabel m_Complete;
    [SerializeField]
    GameObject Eff1;
    [SerializeField]
    GameObject Eff2;
    [SerializeField]
    GameObject[] RelicIcon;
    public UISprite m_Star;
    [SerializeField]
    GameObject MagicPowder;
    public UISprite m_SwordImg;

    /// <summary>
    /// Tint for the sword image after a failed attempt; OriginColor restores plain white on
    /// success.
    /// </summary>
    Color BalckColor = new Color(0f, 0f, 0f, 1f);
    Color OriginColor = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// StartTime and second form a timer on Time.realtimeSinceStartup, so the popup still closes
    /// when Time.timeScale is 0.
    /// </summary>
    ObscuredFloat StartTime = 0;
    ObscuredFloat second = 0;
    ObscuredBool Time0Falg = false;
    /// <summary>
    /// GetIngredient sets this flag; on close it makes MaterialCombineManager show again before the
    /// flag is reset.
    /// </summary>
    ObscuredBool CBWFalg = false;
    [SerializeField]
    GameObject[] Item;
    [SerializeField]
    GameObject DiaImg;
    /// <summary>
    /// Set only by FirstFail and run once when the popup closes.
    /// </summary>
    System.Action _CallbackFail;

    public GameObject m_AccessoryIconBase;
    public UISprite m_AccessoryIcon;

    public GameObject m_AccessorySetIconBase;
    public UISprite[] m_AccessorySetItems;

    public UISprite m_RouletteRewardItem;

    /// <summary>
    /// Callback from AboutAccessory or RouletteReward, run once after close; passing null leaves an
    /// earlier one in place.
    /// </summary>
    private System.Action m_Action;
    
    /// <summary>
    /// Restarts the 2 second timer whenever WindowOn activates the popup.
    /// </summary>
    void OnEnable()
    {
        second = 0;
        StartTime = Time.realtimeSinceStartup;
    }

    void Update () {
      
        // Adds the real time since the previous frame, so the timer keeps counting during a pause.
        second += (Time.realtimeSinceStartup - StartTime);
        StartTime = Time.realtimeSinceStartup;

        // The object is deactivated first, but the rest of this Update still runs to hide the
        // children and clear flags, so the next entry method starts from a blank popup.
        if (second >= 2f)
        {
            gameObject.SetActive(false);
            AllRelicOff();
            Get.SetActive(false);
            ribbon_success.SetActive(false);
            ribbon_fail.SetActive(false);
            Eff1.SetActive(false);
            Eff2.SetActive(false);
            DiaImg.SetActive(false);
            MagicPowder.SetActive(false);
            m_SwordImg.gameObject.SetActive(false);
            m_AccessoryIconBase.SetActive(false);
            m_AccessorySetIconBase.SetActive(false);
            m_RouletteRewardItem.gameObject.SetActive(false);
            m_Star.gameObject.SetActive(false);
            m_Complete.gameObject.SetActive(false);
            if (CBWFalg == true)
            {
                MaterialCombineManager.Instance.Show();
            }
            for (int i = 0; i < Item.Length; ++i)
            {
                Item[i].SetActive(false);
            }
            CBWFalg = false;
            Time0Falg = false;

            // Each callback is cleared after it runs so a later close cannot run it again; the
            // failure callback runs before m_Action.
            if (_CallbackFail != null)
            {
                _CallbackFail();
                _CallbackFail = null;
            }
    
            if(m_Action != null)
            {
                m_Action();
                m_Action = null;
            }
        }
    }
    /// <summary>
    /// Sets the timer to 2 so the next Update closes the popup; it has no effect while the object
    /// is inactive, since Update does not run then.
    /// </summary>
    public void EFOver()
    {
        second = 2f;
    }
    void WindowOn()
    {
        gameObject.SetActive(true);
    }
    void AllRelicOff()
    {
        for (int i = 0; i < RelicIcon.Length; ++i)
        {
            RelicIcon[i].SetActive(false);
        }
    }
        
    /// <summary>
    /// Joins the localized powder word, the amount with thousands separators from AddComma, and the
    /// count word, separated by spaces.
    /// </summary>
    public void GetMagicPowder(ObscuredInt _value)
    {
        WindowOn();
        MagicPowder.SetActive(true);
        ObscuredString PowderText = CSingleton<StringManager>.Instance.Concat(" ", CSingleton<StringManager>.Instance.GetString("str_powder"), " ", CSingleton<StringManager>.Instance.AddComma((int)_value), " ", CSingleton<StringManager>.Instance.GetString("str_count"));
        PrintName(PowderText, false);
        Eff1.SetActive(true);
        Get.SetActive(true);
    }

    /// <summary>
    /// Unlike GetMagicPowder, joins the parts with no spaces or comma formatting.
    /// </summary>
    public void GetDia(ObscuredInt _value)
    {
        WindowOn();
        DiaImg.SetActive(true);
        PrintName(CSingleton<StringManager>.Instance.GetString("str_dia") + _value.ToString() + CSingleton<StringManager>.Instance.GetString("str_count"), false);
        Eff1.SetActive(true);
        Get.SetActive(true);
    }

    /// <summary>
    /// _num picks both the Item slot and the caption; 0 to 4 have captions, and any other valid
    /// index shows its icon without changing the label.
    /// </summary>
    public void GetItem(ObscuredInt _num)
    {
        WindowOn();
        Item[_num].SetActive(true);
        Eff1.SetActive(true);
        Get.SetActive(true);
        if(_num == 0)
        {
            PrintName(CSingleton<StringManager>.Instance.GetString("str_autoskill"), false);
        }
        else if (_num == 1)
        {
            PrintName(CSingleton<StringManager>.Instance.GetString("str_powerx2"), false);
        }
        else if (_num == 2)
        {
            PrintName(CSingleton<StringManager>.Instance.GetString("str_goldx2"), false);
        }
        else if (_num == 3)
        {
            PrintName(CSingleton<StringManager>.Instance.GetString("str_ingrex2"), false);
        }
        else if (_num == 4)
        {
             PrintName(CSingleton<StringManager>.Instance.GetString("str_destroy"), false);
        }
    }

    /// <summary>
    /// Maps _num 1 to 20 onto RelicIcon[_num - 1] and a fixed relic id; the ids are not in _num
    /// order (2 uses id 11, 9 uses id 16). Any other _num keeps the empty RelicInfo made here and
    /// shows no relic icon.
    /// </summary>
    public void GetRelic(ObscuredInt _num)
    {
        WindowOn();
        RelicInfo temp = new RelicInfo();
        if (_num == 1)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(3);
            RelicIcon[0].SetActive(true);
        }
        else if (_num == 2)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(11);
            RelicIcon[1].SetActive(true);
        }
        else if (_num == 3)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(7);
            RelicIcon[2].SetActive(true);
        }
        else if (_num == 4)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(17);
            RelicIcon[3].SetActive(true);
        }
        else if (_num == 5)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(18);
            RelicIcon[4].SetActive(true);
        }
        else if (_num == 6)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(19);
            RelicIcon[5].SetActive(true);
        }
        else if (_num == 7)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(20);
            RelicIcon[6].SetActive(true);
        }
        else if (_num == 8)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(21);
            RelicIcon[7].SetActive(true);
        }
        else if (_num == 9)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(16);
            RelicIcon[8].SetActive(true);
        }
        else if (_num == 10)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(22);
            RelicIcon[9].SetActive(true);
        }
        else if (_num == 11)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(23);
            RelicIcon[10].SetActive(true);
        }
        else if (_num == 12)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(12);
            RelicIcon[11].SetActive(true);
        }
        else if (_num == 13)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(9);
            RelicIcon[12].SetActive(true);
        }
        else if (_num == 14)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(15);
            RelicIcon[13].SetActive(true);
        }
        else if (_num == 15)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(10);
            RelicIcon[14].SetActive(true);
        }
        else if (_num == 16)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(13);
            RelicIcon[15].SetActive(true);
        }
        else if (_num == 17)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(14);
            RelicIcon[16].SetActive(true);
        }
        else if(_num == 18)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(24);
            RelicIcon[17].SetActive(true);
        }
        else if(_num == 19)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(25);
            RelicIcon[18].SetActive(true);
        }
        else if(_num == 20)
        {
            temp = CSingleton<RelicAbility>.Instance.Get_RelicInfo(26);
            RelicIcon[19].SetActive(true);
        }

        m_Star.gameObject.SetActive(true);
        m_Star.spriteName = temp.ImgName;
        m_Star.MakePixelPerfect();

        ObscuredString Name;
        // Number 0 shows the relic's own name; otherwise the caption is Number + 1 and the
        // localized star word, so Number 2 reads as 3 followed by that word.
        if (temp.Number == 0)
            Name = temp.RelicName;
        else
            Name = (temp.Number + 1) + CSingleton<StringManager>.Instance.GetString("str_star");

        PrintName(Name, false);

        Eff1.SetActive(true);
        // The "star1" sprite gets the Get banner; any other sprite shows the m_Complete label
        // instead.
        if (m_Star.spriteName != "star1")
        {
            m_Complete.gameObject.SetActive(true);
        }
        else
        {
            Get.SetActive(true);
        }
    }

    /// <summary>
    /// When _blink is true, Label_NameBlink is enabled and replaces the text with its animated
    /// combining caption; false disables it so the given text stays.
    /// </summary>
    void PrintName(ObscuredString _str, ObscuredBool _blink)
    {
        Label_Name.text = _str;
        if (_blink)
            Label_Name.GetComponent<Label_NameBlink>().enabled = true;
        else
            Label_Name.GetComponent<Label_NameBlink>().enabled = false;
    }

    /// <summary>
    /// Also sets CBWFalg so that closing the popup shows MaterialCombineManager again.
    /// </summary>
    public void GetIngredient()
    {
        WindowOn();
        MagicPowder.SetActive(true);
        PrintName(CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.GetString("str_combining"), "..."), true);
        Eff1.SetActive(true);
        Time0Falg = true;
        CBWFalg = true;
    }

    public void Effect_Sword(ObscuredString job, ObscuredInt lv, ObscuredBool _flag)
    { 
        WindowOn();
        // PrevLv + 1 below equals lv, so the caption names the same level whose sprite is shown.
        ObscuredInt PrevLv = lv - 1 ;
        m_SwordImg.spriteName = (string)CSingleton<SwordDataManager>.Instance.Get_SpriteName(job, lv);
        m_SwordImg.MakePixelPerfect();

        // On success the sword keeps its own colors and shows the success ribbon. On failure it is
        // blacked out, shows the fail ribbon, and passes TipGm's CallTakeFail to FirstFail.
        if (_flag == true)
        {
            m_SwordImg.GetComponent<UISprite>().color = OriginColor;
            ribbon_success.SetActive(true);
            Eff1.SetActive(true);
        }
        else
        {
            m_SwordImg.GetComponent<UISprite>().color = BalckColor;
            ribbon_fail.SetActive(true);
            Eff2.SetActive(true);
            FirstFail(TipGm.Instance.CallTakeFail);
        }
            m_SwordImg.gameObject.SetActive(true);
        m_SwordImg.transform.rotation = CSingleton<SwordDataManager>.Instance.Get_SwordEngle(job);
        PrintName(CSingleton<StringManager>.Instance.GetString(CSingleton<SwordDataManager>.Instance.GetSwordName(job, PrevLv + 1)), false);
    }
    /// <summary>
    /// Acts only while the MythTake bit is clear in SpecialState. It sets the bit, adds one Mythril
    /// to m_Catal, and stores the callback for the close step, so later calls do nothing while the
    /// bit stays set.
    /// </summary>
    public void FirstFail (System.Action callback)
    {
        ObscuredInt Effect = CSingleton<PlayerData>.Instance.SpecialState & (int)SpecialState.MythTake;
        if ( Effect != (int)SpecialState.MythTake )
        {
            CSingleton<PlayerData>.Instance.SpecialState = CSingleton<PlayerData>.Instance.SpecialState | (int)SpecialState.MythTake;
            CSingleton<PlayerData>.Instance.m_Catal[(int)StringCatalog.Mythril] += 1;
            _CallbackFail = callback;
        }
    }

    /// <summary>
    /// flag selects the layout: SET shows the whole set, and any other value shows one icon whose
    /// color and ribbon depend on how flag compares with SUCCESS.
    /// </summary>
    public void AboutAccessory(System.Action action, ObscuredInt flag, ObscuredString path, ObscuredString name)
    {
        if(action != null)
        {
            m_Action = action;
        }

        WindowOn();

        if(flag == (int)eACCESSORY_STATE.SET)
        {
            Get.SetActive(true);
            Eff1.SetActive(true);

            PrintName(name, false);

            m_AccessorySetIconBase.SetActive(true);

            for(ObscuredInt i = 0; i < m_AccessorySetItems.Length; ++i)
            {
                m_AccessorySetItems[i].gameObject.SetActive(true);
                // Set pieces use path plus a 1-based suffix, so with path "ring" the slots show
                // "ring_1", "ring_2" and so on.
                m_AccessorySetItems[i].spriteName = path + "_" + (i + 1);
                m_AccessorySetItems[i].MakePixelPerfect();
                m_AccessorySetItems[i].transform.localScale = new Vector2(0.6f, 0.6f);
            }
        }
        else
        {
            // Values above SUCCESS count as success: SUCCESS_UP shows the Get banner, the rest
            // show the success ribbon, and the icon stays white. Any other value shows the fail
            // ribbon, Eff2 and a black icon.
            if(flag > (int)eACCESSORY_STATE.SUCCESS)
            {
                if(flag == (int)eACCESSORY_STATE.SUCCESS_UP)
                {
                    Get.SetActive(true);
                }
                else
                {
                    ribbon_success.SetActive(true);
                }

                Eff1.SetActive(true);
                m_AccessoryIcon.color = Color.white;
            }
            else
            {
                ribbon_fail.SetActive(true);
                Eff2.SetActive(true);
                m_AccessoryIcon.color = Color.black;
            }

            PrintName(name, false);
            m_AccessoryIconBase.gameObject.SetActive(true);
            m_AccessoryIcon.spriteName = path;
            m_AccessoryIcon.MakePixelPerfect();
            m_AccessoryIcon.transform.localScale = new Vector2(0.5f, 0.5f);
        }        
    }

    /// <summary>
    /// idx is 1-based, so idx 1 reads list[0]; rs 0 shows the fail ribbon and Eff2, and any other
    /// rs shows the success ribbon and Eff1.
    /// </summary>
    public void RouletteReward(System.Collections.Generic.List<Roulette> list, ObscuredInt idx, ObscuredInt rs, System.Action act)
    {
        if(act != null)
        {
            m_Action = act;
        }
        WindowOn();
        if(rs == 0)
        {
            ribbon_fail.SetActive(true);
            Eff2.SetActive(true);
        }
        else
        {
            ribbon_success.SetActive(true);
            Eff1.SetActive(true);
        }
        PrintName(list[idx - 1].NAME, false);

        m_RouletteRewardItem.spriteName = list[idx - 1].PATH;
        m_RouletteRewardItem.gameObject.SetActive(true);
        m_RouletteRewardItem.MakePixelPerfect();
    }
}
