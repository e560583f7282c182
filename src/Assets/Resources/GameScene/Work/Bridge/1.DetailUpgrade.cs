/*
 * Fills and opens a job detail window when a job button is clicked. The button's GameObject name
 * (K, S, A, W or D) picks the localized name, speed, skill name and skill description, and the
 * matching Enemy.Instance character supplies the skill values. Only that job's skill label, class
 * icon and character sprite are shown. The window then opens with that job's five passive icons,
 * and each passive's name, level and effect text is filled in. DetailWindowOFF hides every passive
 * icon set and the window, so the next PimgSet starts from a clean state.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DetailUpgrade : MonoBehaviour
{
    [SerializeField]
    private GameObject Window;
    [SerializeField]
    private UILabel Name;
    [SerializeField]
    private UILabel Speed;
    [SerializeField]
    private UILabel Skill1;
    /// <summary>
    /// One label per job, in m_Jobs order; only the selected job's label is kept active.
    /// </summary>
    [SerializeField]
    private UILabel[] Skill2;
    /// <summary>
    /// One class icon per job, in m_Jobs order; SetClassImage activates only the one at the
    /// selected index.
    /// </summary>
    [SerializeField]
    private GameObject[] Class;
    [SerializeField]
    private UILabel Introduce;
    /// <summary>
    /// Each job has its own five passive icons, indexed by passive slot 0 to 4; the loops index
    /// slots 0 through 4, so every Pimg array needs at least five entries.
    /// </summary>
    [SerializeField]
    private UISprite[] PimgK;
    [SerializeField]
    private UISprite[] PimgS;
    [SerializeField]
    private UISprite[] PimgA;
    [SerializeField]
    private UISprite[] PimgW;
    [SerializeField]
    private UISprite[] PimgD;
    /// <summary>
    /// Pname, Ptext, Plv and PUnlocklv are shared by all jobs and indexed by passive slot; PnameSet
    /// loops up to m_Jobs.Length, so each needs at least that many entries.
    /// </summary>
    [SerializeField]
    private UILabel[] Pname;
    [SerializeField]
    private UILabel[] Ptext;
    [SerializeField]
    private UILabel[] Plv;
    [SerializeField]
    private UILabel[] PUnlocklv;

    public UISprite m_Character;
    /// <summary>
    /// Opaque black tint applied to the icon of a passive whose level is 0.
    /// </summary>
    private Color unlockcolor = new Color(0.0f, 0.0f, 0.0f, 1.0f);

    #region VARIABLES
    /// <summary>
    /// The position of a code here is the index used for Skill2, Class, NowArmorFlag, NowArmorIdx
    /// and the costume PATH segment; its length also sets how many passive slots PnameSet fills.
    /// </summary>
    private ObscuredString[] m_Jobs = new ObscuredString[5] { "K", "S", "A", "W", "D" };
    #endregion

    //직업 버튼 눌렀을때
    private void DetailWindowOn()
    {
        SoundGM.Instance.CallSound_1();
        // Locked passives never get a name in PnameSet, so clearing all five here stops a
        // previously viewed job's passive names from showing.
        Pname[0].text = string.Empty;
        Pname[1].text = string.Empty;
        Pname[2].text = string.Empty;
        Pname[3].text = string.Empty;
        Pname[4].text = string.Empty;
        // Runs after the skill, class and character setup and before PimgSet and PnameSet, so
        // names written by PnameSet are not erased by the clearing above.
        Window.SetActive(true);
    }

    //패시브 윈도우 OFF
    public void DetailWindowOFF()
    {
        SoundGM.Instance.CallSound_2();

        // PimgSet only turns icons on and never off, so every job's icons are hidden here;
        // otherwise a later job could show another job's icons too.
        for (int i = 0; i < 5; i++)
        {
            PimgK[i].gameObject.SetActive(false);
            PimgS[i].gameObject.SetActive(false);
            PimgA[i].gameObject.SetActive(false);
            PimgW[i].gameObject.SetActive(false);
            PimgD[i].gameObject.SetActive(false);
        }

        Window.SetActive(false);
    }

    //패시브 이름 세팅
    private void PnameSet(ObscuredString _class)
    {
        // Each branch repeats one pattern with that job's passive level getter, base values, icon
        // array and string suffix; the W and D branches test with ObscuredString equality rather
        // than Compare.
        if (CSingleton<StringManager>.Instance.Compare(_class, "K"))
        {
            for (ObscuredInt i = 0; i < m_Jobs.Length; i++)
            {
                Plv[i].text = CSingleton<StringManager>.Instance.Concat("LV.", Enemy.Instance.knight.KPassiveLV(i).ToString());
                // The ability value for key 15 scales every passive's base as skillnum * (1 +
                // Ability).
                float Ability = CSingleton<AccAbility>.Instance.Get_Ability("K", 15);
                
                // Level 0 means locked: the unlock label is shown, the icon turns black, the level
                // label hides and the effect reads "???".
                if (Enemy.Instance.knight.KPassiveLV(i) == 0)
                {
                    PUnlocklv[i].gameObject.SetActive(true);
                    PimgK[i].color = unlockcolor;
                    Plv[i].gameObject.SetActive(false);
                    Ptext[i].text = "???";
                }
                else
                {
                    Pname[i].text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_name_k"));
                    PUnlocklv[i].gameObject.SetActive(false);
                    PimgK[i].color = Color.white;
                    Plv[i].gameObject.SetActive(true);

                    // Per-level base for the knight: slots 0 and 1 use 20, slot 2 uses 9, slot 3
                    // uses 7, slot 4 uses 30.
                    float skillnum = 20.0f;
                    if (i == 2)
                        skillnum = 9;
                    else if (i == 3)
                        skillnum = 7;
                    else if (i == 4)
                        skillnum = 30.0f;

                    // Example: base 9 with Ability 0.1 gives 9.9, and at level 3 the displayed
                    // value is 9.9 * 3 = 29.7.
                    skillnum = skillnum + skillnum * Ability;

                    ObscuredString AbilityString = (ObscuredString)string.Empty;
                    // Slot 0 appends the value and "%)" directly to the comment text; the other
                    // slots pass the value to Format as a placeholder argument.
                    if (i == 0)
                        AbilityString = (ObscuredString)CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_comment_k")), (skillnum * Enemy.Instance.knight.KPassiveLV(i)).ToString(),"%)");
                    else
                        AbilityString = (ObscuredString)CSingleton<StringManager>.Instance.Format(CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_comment_k")), skillnum * Enemy.Instance.knight.KPassiveLV(i));

                    Ptext[i].text = AbilityString;
                }
            }
        }
        else if (CSingleton<StringManager>.Instance.Compare(_class, "S"))
        {
            for (ObscuredInt i = 0; i < m_Jobs.Length; i++)
            {
                Plv[i].text = CSingleton<StringManager>.Instance.Concat("LV.", Enemy.Instance.assassin.SPassiveLV(i).ToString());
                float Ability = CSingleton<AccAbility>.Instance.Get_Ability("S", 15);
                if (Enemy.Instance.assassin.SPassiveLV(i) == 0)
                {
                    PUnlocklv[i].gameObject.SetActive(true);
                    PimgS[i].color = unlockcolor;
                    Plv[i].gameObject.SetActive(false);
                    Ptext[i].text = "???";
                }
                else
                {
                    Pname[i].text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_name_s"));
                    PUnlocklv[i].gameObject.SetActive(false);
                    PimgS[i].color = Color.white;
                    Plv[i].gameObject.SetActive(true);

                    // Assassin bases: slot 0 is 20, slot 1 is 10, slot 2 is 6, slot 3 is 12, slot
                    // 4 is 200.
                    float skillnum = 20.0f;
                    if (i == 1)
                        skillnum = 10;
                    else if (i == 2)
                        skillnum = 6;
                    else if (i == 3)
                        skillnum = 12;
                    else if (i == 4)
                        skillnum = 200;

                    skillnum = skillnum + skillnum * Ability;

                    // Every assassin slot, including slot 0, inserts its value through Format.
                    Ptext[i].text = CSingleton<StringManager>.Instance.Format(CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_comment_s")), skillnum * Enemy.Instance.assassin.SPassiveLV(i));
                }
            }
        }
        else if (CSingleton<StringManager>.Instance.Compare(_class, "A"))
        {
            for (ObscuredInt i = 0; i < m_Jobs.Length; i++)
            {
                Plv[i].text = CSingleton<StringManager>.Instance.Concat("LV.", Enemy.Instance.archer.APassiveLV(i).ToString());
                float Ability = CSingleton<AccAbility>.Instance.Get_Ability("A", 15);
                if (Enemy.Instance.archer.APassiveLV(i) == 0)
                {
                    PUnlocklv[i].gameObject.SetActive(true);
                    PimgA[i].color = unlockcolor;
                    Plv[i].gameObject.SetActive(false);
                    Ptext[i].text = "???";
                }
                else
                {
                    Pname[i].text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_name_a"));
                    PUnlocklv[i].gameObject.SetActive(false);
                    PimgA[i].color = Color.white;
                    Plv[i].gameObject.SetActive(true);
                    // Archer bases: slot 0 is 20, slot 1 is 6, slot 2 is 10, slot 3 is 20, slot 4
                    // is 25.
                    float skillnum = 20.0f;
                    if (i == 1)
                        skillnum = 6;
                    else if (i == 2)
                        skillnum = 10;
                    else if (i == 3)
                        skillnum = 20;
                    else if (i == 4)
                        skillnum = 25;

                    skillnum = skillnum + skillnum * Ability;

                    Ptext[i].text = CSingleton<StringManager>.Instance.Format(CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_comment_a")), skillnum * Enemy.Instance.archer.APassiveLV(i));
                }
            }
        }
        else if (_class == (ObscuredString)"W")
        {
            for (ObscuredInt i = 0; i < m_Jobs.Length; i++)
            {
                Plv[i].text = CSingleton<StringManager>.Instance.Concat("LV.", Enemy.Instance.wizard.WPassiveLV(i).ToString());
                float Ability = CSingleton<AccAbility>.Instance.Get_Ability("W", 15);
                if (Enemy.Instance.wizard.WPassiveLV(i) == 0)
                {
                    PUnlocklv[i].gameObject.SetActive(true);
                    PimgW[i].color = unlockcolor;
                    Plv[i].gameObject.SetActive(false);
                    Ptext[i].text = "???";
                }
                else
                {
                    Pname[i].text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_name_w"));
                    PUnlocklv[i].gameObject.SetActive(false);
                    PimgW[i].color = Color.white;
                    Plv[i].gameObject.SetActive(true);
                    // Wizard bases: slots 0, 1 and 3 are 20, slot 2 is 10, slot 4 is 15.
                    float skillnum = 20.0f;
                    if (i == 1)
                        skillnum = 20;
                    else if (i == 2)
                        skillnum = 10;
                    else if (i == 3)
                        skillnum = 20;
                    else if (i == 4)
                        skillnum = 15;

                    skillnum = skillnum + skillnum * Ability;

                    Ptext[i].text = CSingleton<StringManager>.Instance.Format(CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_comment_w")), skillnum * Enemy.Instance.wizard.WPassiveLV(i));
                }
            }
        }
        else if (_class == (ObscuredString)"D")
        {
            for (ObscuredInt i = 0; i < m_Jobs.Length; i++)
            {
                Plv[i].text = CSingleton<StringManager>.Instance.Concat("LV.", Enemy.Instance.doctor.DPassiveLV(i).ToString());
                float Ability = CSingleton<AccAbility>.Instance.Get_Ability("D", 15);
                if (Enemy.Instance.doctor.DPassiveLV(i) == 0)
                {
                    PUnlocklv[i].gameObject.SetActive(true);
                    PimgD[i].color = unlockcolor;
                    Plv[i].gameObject.SetActive(false);
                    Ptext[i].text = "???";
                }
                else
                {
                    Pname[i].text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_name_d"));
                    PUnlocklv[i].gameObject.SetActive(false);
                    PimgD[i].color = Color.white;
                    Plv[i].gameObject.SetActive(true);
                    // Doctor bases: slot 0 is 20, slot 1 is 5, slot 2 is 15, slot 3 is 250, slot 4
                    // is 15.
                    float skillnum = 20.0f;
                    if (i == 1)
                        skillnum = 5;
                    else if (i == 2)
                        skillnum = 15;
                    else if (i == 3)
                        skillnum = 250;
                    else if (i == 4)
                        skillnum = 15;

                    skillnum = skillnum + skillnum * Ability;

                    // Example: slot 3 at level 2 with Ability 0 gives 250 * 2 = 500 as the format
                    // argument.
                    Ptext[i].text = CSingleton<StringManager>.Instance.Format(CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_passive", (i + 1).ToString(), "_comment_d")), skillnum * Enemy.Instance.doctor.DPassiveLV(i));
                }
            }
        }
    }

    //패시브 이미지 세팅
    private void PimgSet(ObscuredString _class)
    {
        // Activates only the matching job's five icons; a code matching none of the five changes
        // nothing.
        if (CSingleton<StringManager>.Instance.Compare(_class, "K"))
        {
            for (int i = 0; i < 5; i++)
                PimgK[i].gameObject.SetActive(true);
        }
        else if (CSingleton<StringManager>.Instance.Compare(_class, "S"))
        {
            for (int i = 0; i < 5; i++)
                PimgS[i].gameObject.SetActive(true);
        }
        else if (CSingleton<StringManager>.Instance.Compare(_class, "A"))
        {
            for (int i = 0; i < 5; i++)
                PimgA[i].gameObject.SetActive(true);
        }
        else if (CSingleton<StringManager>.Instance.Compare(_class, "W"))
        {
            for (int i = 0; i < 5; i++)
                PimgW[i].gameObject.SetActive(true);
        }
        else if (CSingleton<StringManager>.Instance.Compare(_class, "D"))
        {
            for (int i = 0; i < 5; i++)
                PimgD[i].gameObject.SetActive(true);
        }
    }

    public void OnClickDetailBtn(GameObject obj)
    {
        // The button's GameObject name is the job code, and its lowercase form builds the string
        // keys, e.g. "K" becomes "str_job_k".
        ObscuredString btnname = (ObscuredString)obj.name;
        Name.text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_job_", btnname.ToString().ToLower()));
        Speed.text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_speed_", btnname.ToString().ToLower()));
        Skill1.text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_skillname_", btnname.ToString().ToLower()));
        
        // Both values stay empty when the switch matches no case; the doctor case never sets
        // value2.
        ObscuredString value = (ObscuredString)string.Empty;
        ObscuredString value2 = (ObscuredString)string.Empty;
        // The localized text is used as a format template, filled with value and, except for the
        // last job, value2.
        ObscuredString skillcomment = (ObscuredString)CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_skillcomment_", btnname.ToString().ToLower()));

        // The switch compares the name exactly, so a lowercase or unknown name leaves both values
        // empty.
        switch ((string)btnname)
        {
            case "K":
                {
                    value = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.knight.SkillDmg());
                    value2 = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.knight.SkillAB2());
                    break;
                }
            case "S":
                {
                    value = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.assassin.SkillDmg());
                    value2 = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.assassin.SkillAB2());
                    break;
                }
            case "A":
                {
                    value = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.archer.SkillDmg());
                    // The archer's second value comes from StunRate instead of SkillAB2.
                    value2 = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.archer.StunRate());
                    break;
                }
            case "W":
                {
                    value = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.wizard.SkillDmg());
                    // The int cast binds before the division, so the fraction is dropped first and
                    // then integer-divided, e.g. 125.7 becomes 125 and then 12.
                    value2 = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.wizard.SkillAB2()/10);
                    break;
                }
            case "D":
                {
                    value = (ObscuredString)CSingleton<StringManager>.Instance.AddComma((int)Enemy.Instance.doctor.SkillDmg());
                    break;
                }
        }
        // Looks up the index of the clicked job; if the name matches no code, only Name, Speed and
        // Skill1 change and the window stays closed.
        for (ObscuredInt k = 0; k < m_Jobs.Length; k++)
        {
            if (CSingleton<StringManager>.Instance.Compare(m_Jobs[k], btnname))
            {
                // The last entry, D, has no second value, so its template gets only {0}.
                if (k == m_Jobs.Length - 1)
                {
                    Skill2[k].text = string.Format(skillcomment, value);
                }
                else
                {
                    Skill2[k].text = string.Format(skillcomment, value, value2);
                }
                // DetailWindowOn clears Pname before PimgSet and PnameSet run, so this order lets
                // the unlocked passive names survive.
                SKillLabelOnOff(k);
                SetClassImage(k);
                SetCharacterImage(k);
                Introduce.text = JobIntroduce(m_Jobs[k]);
                DetailWindowOn();
                PimgSet(m_Jobs[k]);
                PnameSet(m_Jobs[k]);
                break;
            }
        }
    }

    private ObscuredString JobIntroduce(ObscuredString type)
    {
        // Returns the localized introduction stored under "str_introduce_" plus the lowercase job
        // code.
        return (ObscuredString)CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_introduce_", type.ToString().ToLower()));
    }

    void SetCharacterImage(ObscuredInt idx)
    {
        // A set armor flag for this job selects the shop atlas and a costume sprite; otherwise the
        // normal atlas and the ArmorDataManager sprite name are used.
        m_Character.atlas = ((bool)CSingleton<PlayerData>.Instance.NowArmorFlag[idx])
            ? CSingleton<DataManager>.Instance.m_ShopArmorAtlas
            : CSingleton<DataManager>.Instance.m_NormalArmorAtlas;

        if ((bool)CSingleton<PlayerData>.Instance.NowArmorFlag[idx])
        {
            // The costume entry picked by NowArmorIdx has a '/'-separated PATH holding one sprite
            // name per job, and the segment at the job index is used, so PATH needs at least idx +
            // 1 segments.
            string[] parts = GameDataManager.GetCostumeArmorListForCloset()[CSingleton<PlayerData>.Instance.NowArmorIdx[idx]].PATH.ToString().Split(new char[1] { '/' });
            m_Character.spriteName = parts[idx];
        }
        else
        {
            m_Character.spriteName = CSingleton<ArmorDataManager>.Instance.Get_SpriteName(m_Jobs[idx], CSingleton<PlayerData>.Instance.NowArmorIdx[idx]).ToString();
        }

        // Resizes the sprite to its native pixel size after the atlas and sprite name change.
        m_Character.MakePixelPerfect();
    }

    void SetClassImage(ObscuredInt idx)
    {
        // Shows only the class icon at the selected job index and hides the rest.
        for (ObscuredInt i = 0; i < Class.Length; i++)
        {
            if (i == idx)
                Class[i].SetActive(true);
            else
                Class[i].SetActive(false);
        }
    }

    private void SKillLabelOnOff(ObscuredInt _num)
    {
        // Only the label at the selected job index stays active; the rest are hidden.
        for (int i = 0; i < Skill2.Length; i++)
            Skill2[i].gameObject.SetActive(i == _num ? true : false);
    }
}
