/*
 * Fills the sword upgrade window for one of five classes. Each public Set_ method reads that
 * class's sword level from PlayerData and runs the same steps: the class icon, current and
 * next-level stats, the five class sword icons compared with that level, the big image and name,
 * the ingredients with the diamond price and the Block, and the catalyst counts. Data comes from
 * SwordDataManager, keyed by a class letter (K, S, A, W, D) and a level. Names and images use the
 * level plus one. SetIngredient is public and can be called on its own to refresh the ingredient
 * list.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SwordWindow : MonoBehaviour
{
    [SerializeField]
    UILabel[] Label_cnt;
    [SerializeField]
    GameObject Block;
    [SerializeField]
    UnityEngine.GameObject[] Lock;
    [SerializeField] UILabel Label_Lv;
    public UILabel m_MainName;
    public UILabel m_SwordLv;
    public UILabel m_DiaPrice;

    public UISprite ClassImg;

    public UISprite[] m_IngreImg;
    public UILabel[] m_Ingre_name;
    public UILabel m_NowPower;
    public UILabel m_NextPower;

    public UILabel m_NowCri;
    public UILabel m_NextCri;

    public UILabel m_NowSet;
    public UILabel m_NextSet;

    public UILabel[] m_CatalCnt;

    public GameObject m_BaseIcon;

    public UISprite m_BigImage;
    public UISprite[] m_SmallIcons;
    /// <summary>
    /// Scale applied to each ingredient image after MakePixelPerfect.
    /// </summary>
    private Vector3 vec3_img_sacle = new Vector3(0.5f,0.5f,1.0f);

    public UIGrid m_Grid;

    [SerializeField] GameObject SetLine;

    /// <summary>
    /// Shows which classes have a higher sword level than the one shown. Icons of classes at or
    /// below num turn black, higher ones stay white and are counted. SetLine appears only when all
    /// five are higher. Example: num 3 with levels {5,3,7,2,9} gives white, black, white, black,
    /// white, so cnt is 3 and SetLine stays hidden.
    /// </summary>
    void SetCheck(ObscuredInt num)
    {
        ObscuredInt cnt = 0;
        // This array has five entries, so m_SmallIcons needs at least five elements.
        ObscuredInt[] temp =
            {PlayerData.Instance.KSwordLV, PlayerData.Instance.SSwordLV, PlayerData.Instance.ASwordLV,
                                PlayerData.Instance.WSwordLV, PlayerData.Instance.DSwordLV};
        for (ObscuredInt i = 0; i < temp.Length; i++)
        {
            if (num >= temp[i])
            {
                m_SmallIcons[i].color = Color.black;
            }
            else
            {
                m_SmallIcons[i].color = Color.white;
                cnt++;
            }
        }

        SetLine.SetActive(cnt == 5 ? true : false);
    }

    /// <summary>
    /// The class letter passed below must match the one SwordDataManager uses for this class's
    /// level field.
    /// </summary>
    public void Set_K()
    {
        C_Delay("knight_icon");
        int temp = PlayerData.Instance.KSwordLV;
        SetValue(temp);
        SetCheck(temp);
        SetImg(temp);
        SetIngredient("K", temp);
        SetBigImg("K", temp);
        SetMainName("K",temp);
        SetCatal();
    }
    public void Set_S()
    {
        C_Delay("assesin_icon");
        int temp = PlayerData.Instance.SSwordLV;
        SetValue(temp);
        SetCheck(temp);
        SetImg(temp);
        SetIngredient("S", temp);
        SetBigImg("S", temp);
        SetMainName("S", temp);
        SetCatal();
    }
    public void Set_A()
    {
        C_Delay("archer_icon");
        int temp = PlayerData.Instance.ASwordLV;
        SetValue(temp);
        SetCheck(temp);
        SetImg(temp);
        SetIngredient("A", temp);
        SetBigImg("A", temp);
        SetMainName("A", temp);
        SetCatal();
    }
    public void Set_W()
    {
        C_Delay("wizard_icon");
        int temp = PlayerData.Instance.WSwordLV;
        SetValue(temp);
        SetCheck(temp);
        SetImg(temp);
        SetIngredient("W", temp);
        SetBigImg("W", temp);
        SetMainName("W", temp);
        SetCatal();
    }
    public void Set_D()
    {
        C_Delay("healer_icon");
        int temp = PlayerData.Instance.DSwordLV;
        SetValue(temp);
        SetCheck(temp);
        SetImg(temp);
        SetIngredient("D", temp);
        SetBigImg("D", temp);
        SetMainName("D", temp);
        SetCatal();
    }
    /// <summary>
    /// Sets the class icon sprite and resizes the sprite to its native pixel size.
    /// </summary>
    void C_Delay(string str)
    {
        ClassImg.spriteName = str;
        ClassImg.MakePixelPerfect();
    }
    void SetMainName(string job, ObscuredInt lv)
    {
        // Looks up the name one level above the stored level, then resolves it through
        // StringManager.
        m_MainName.text = StringManager.Instance.GetString(SwordDataManager.Instance.GetSwordName(job, lv + 1));
    }
    void SetBigImg(string job, ObscuredInt lv)
    {
        lv += 1;
        // The sprite name is the class letter, "lv" and level plus one. For example, K at stored
        // level 2 gives "Klv3".
        m_BigImage.spriteName = StringManager.Instance.Concat(job, "lv", lv.ToString());
        m_BigImage.MakePixelPerfect();
        m_BigImage.transform.localScale = new Vector3(0.7f, 0.7f, 0);
    }
    void SetImg(ObscuredInt lv)
    {
        // Images use stored level plus one, and the label adds one more: stored level 2 shows
        // sprites for 3 and the text "LV.4".
        lv += 1;
        ObscuredString[] temp = { "K", "S", "A", "W", "D" };
        m_SwordLv.text = StringManager.Instance.Concat("LV.",(lv+1).ToString());
        // temp holds five letters, so this loop assumes no more than five small icons.
        for (ObscuredInt i = 0; i < m_SmallIcons.Length; i++)
        {
            m_SmallIcons[i].spriteName = SwordDataManager.Instance.Get_SpriteName(temp[i], lv);
            m_SmallIcons[i].MakePixelPerfect();
            m_SmallIcons[i].transform.localScale = new Vector3(0.7f, 0.7f, 0);
        }
        // The sprites changed size, so the grid lays out its children again.
        m_Grid.Reposition();
    }
    public void SetIngredient(ObscuredString type, ObscuredInt _num)
    {
        ObscuredInt count = 0;
        // Number of ingredient slots that must be met. It goes down by one for each slot where
        // both the owned and required amounts are zero.
        ObscuredInt _confirm = 4;

        ObscuredInt _price = SwordDataManager.Instance.IngredientIndex(_num,"dia");

        // Takes off a discount fraction from ability 45 for this class. Example: price 1000 and
        // ability 0.1 gives 1000 - 100 = 900.
        _price -= (ObscuredInt)((int)_price * CSingleton<AccAbility>.Instance.Get_Ability(type, 45));
        m_DiaPrice.text = StringManager.Instance.AddComma(_price);
        for (ObscuredInt i = 0; i < Label_cnt.Length; i++)
        {
            ObscuredInt Ingredient_num = SwordDataManager.Instance.GetIngreNumber(_num, i);
            // The ingredient number is one-based here, so it is lowered by one before being turned
            // into an index into m_Material.
            ObscuredInt Ingredient_idx = DataManager.Instance.ExecReturnIdx(Ingredient_num - 1);
            ObscuredInt _total = PlayerData.Instance.m_Material[(int)Ingredient_idx];
            ObscuredInt _count = SwordDataManager.Instance.GetIngreCount(type, _num, i);
            Label_cnt[i].text = StringManager.Instance.Concat("(", StringManager.Instance.AddComma(_total), "/", StringManager.Instance.AddComma(_count), ")");

            if (_total == 0 && _count == 0)
            {
                // A slot with nothing owned and nothing required shows no count and drops out of
                // the needed total.
                Label_cnt[i].text = string.Empty;
                _confirm--;
            }
            else
            {
                Label_cnt[i].gameObject.SetActive(true);
            }

            count += ColorChanger(Label_cnt[i], _total, _count);
        }

        // Block is hidden once every needed slot is met. Example: four slots, one empty, confirm
        // 3; with three met, count 3 ≥ 3, so Block hides.
        Block.SetActive(count >= _confirm ? false : true);

        for (int i = 0; i < m_IngreImg.Length; i++)
        {
            ObscuredInt _index = SwordDataManager.Instance.GetIngreNumber(_num, i);
            // An ingredient number of zero or less means the slot is empty, so its image and name
            // are hidden.
            if (_index > 0)
            {
                m_IngreImg[i].gameObject.SetActive(true);
                m_Ingre_name[i].gameObject.SetActive(true);
                Materials _materials = GameDataManager.GetMaterialBySysNo(_index);
                m_Ingre_name[i].text = _materials.NAME;
                m_IngreImg[i].spriteName = _materials.IMAGE;
                // Hides the image again if the material has no image name.
                m_IngreImg[i].gameObject.SetActive(StringManager.Instance.Compare(m_IngreImg[i].spriteName, string.Empty) ? false : true);
                m_IngreImg[i].MakePixelPerfect();
                m_IngreImg[i].transform.localScale = vec3_img_sacle;


            }
            else
            {
                m_IngreImg[i].gameObject.SetActive(false);
                m_Ingre_name[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Returns 1 only when something is required and the owned amount covers it, and colours the
    /// label green. A shortfall turns it orange and returns 0. A zero requirement returns 0 and
    /// leaves the colour as it is.
    /// </summary>
    ObscuredInt ColorChanger(UILabel _label, ObscuredInt _num, ObscuredInt _num2)
    {
        if (_num2 == 0)
        {
            return 0;
        }


        if (_num >= _num2)
        {
            _label.color = new Color(0.5f, 0.98f, 0.27f, 1.0f);
            return 1;
        }

        _label.color = new Color(0.9f, 0.59f, 0.1f, 1.0f);

        return 0;

    }

    /// <summary>
    /// Fills current and next-level values for power, crit and set bonus. Crit uses plain ToString,
    /// while the other two get comma grouping.
    /// </summary>
    void SetValue(ObscuredInt lv)
    {
        ObscuredFloat num = 0f;
        ObscuredString str = string.Empty;

        num = SwordDataManager.Instance.SwordIndex(lv, "power");
        str = StringManager.Instance.Concat(StringManager.Instance.AddComma(num),"%");
        m_NowPower.text = str;

        num = SwordDataManager.Instance.SwordIndex(lv + 1, "power");
        str = StringManager.Instance.Concat(StringManager.Instance.AddComma(num), "%");
        m_NextPower.text = str;

        num = SwordDataManager.Instance.SwordIndex(lv, "cri");
        str = StringManager.Instance.Concat(num.ToString(), "%");
        m_NowCri.text = str;

        num = SwordDataManager.Instance.SwordIndex(lv + 1, "cri");
        str = StringManager.Instance.Concat(num.ToString(), "%");
        m_NextCri.text = str;

        num = SwordDataManager.Instance.SwordIndex(lv, "set");
        str = StringManager.Instance.Concat(StringManager.Instance.AddComma(num), "%");
        m_NowSet.text = str;

        num = SwordDataManager.Instance.SwordIndex(lv + 1, "set");
        str = StringManager.Instance.Concat(StringManager.Instance.AddComma(num), "%");
        m_NextSet.text = str;
    }

    void SetCatal()
    {
        m_CatalCnt[0].text = StringManager.Instance.AddComma(PlayerData.Instance.m_Catal[0]);
        m_CatalCnt[1].text = StringManager.Instance.AddComma(PlayerData.Instance.m_Catal[1]);
        m_CatalCnt[2].text = StringManager.Instance.AddComma(PlayerData.Instance.m_Catal[2]);
        m_CatalCnt[3].text = StringManager.Instance.AddComma(PlayerData.Instance.m_Catal[3]);

        // Each catalyst slot shows its lock while the player owns none of that catalyst.
        Lock[3].SetActive(PlayerData.Instance.m_Catal[3] == 0 ? true : false);
        Lock[2].SetActive(PlayerData.Instance.m_Catal[2] == 0 ? true : false);
        Lock[1].SetActive(PlayerData.Instance.m_Catal[1] == 0 ? true : false);
        Lock[0].SetActive(PlayerData.Instance.m_Catal[0] == 0 ? true : false);
    }
}
