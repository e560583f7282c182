/*
 * Fills and shows a detail window for one of five pets, chosen by which public entry point is
 * called. Each entry point reads that pet's level from the PlayerData singleton, writes localized
 * strings and computed values into the labels, and turns on the matching Class object and mini
 * icon. It then runs that pet's image routine and finally opens the window. The image routines
 * share one rule: a level maps to one of five tiers, images up to the tier are drawn white and
 * later ones black, and a second image marks the current tier. Each image routine first hides the
 * other four pets' image sets, so one set is visible at a time.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DetailPet : MonoBehaviour
{
    [SerializeField]
    private GameObject Window;
    [SerializeField]
    private UILabel Name;
    [SerializeField]
    private UILabel Lv;
    [SerializeField]
    private UILabel Ab;
    [SerializeField]
    private UILabel Ab1;
    [SerializeField]
    private UILabel Ab2;
    /// <summary>
    /// Two labels: element 0 takes the ability description and element 1 its value.
    /// </summary>
    [SerializeField]
    private UILabel[] Skill1;
    [SerializeField]
    private UILabel Skill2;
    [SerializeField]
    private UILabel Skill3;
    [SerializeField]
    private GameObject[] Class;
    [SerializeField]
    private GameObject[] KpetImg;
    [SerializeField]
    private GameObject[] SpetImg;
    [SerializeField]
    private GameObject[] ApetImg;
    [SerializeField]
    private GameObject[] WpetImg;
    [SerializeField]
    private GameObject[] DpetImg;
    /// <summary>
    /// Highlight images indexed in step with KpetImg, so this array needs at least as many
    /// elements; the other *Img2 arrays pair with their sets the same way.
    /// </summary>
    [SerializeField]
    private GameObject[] KpetImg2;
    [SerializeField]
    private GameObject[] SpetImg2;
    [SerializeField]
    private GameObject[] ApetImg2;
    [SerializeField]
    private GameObject[] WpetImg2;
    [SerializeField]
    private GameObject[] DpetImg2;
    [SerializeField]
    private GameObject[] MiniIcon;

    /// <summary>
    /// Percent shown for each of the five tiers that PetSpeed computes; entry 0 is also what levels
    /// 0 through 3 display.
    /// </summary>
    ObscuredInt[] PetSpeedValue = new ObscuredInt[] { 20, 40, 60, 80, 100 };
    /// <summary>
    /// Per-level values for the first pet, indexed directly by level, so its sixteen entries cover
    /// levels 0 through 15 to match the "/15" label; level 0 shows 0.
    /// </summary>
    ObscuredInt[] KPetValue = new ObscuredInt[] { 0, 7, 14, 21, 21, 28, 35, 35, 42, 49, 49, 56, 63, 63, 70, 70 };
    /// <summary>
    /// Same per-level layout as KPetValue for the second pet; level 4 reads index 4 and shows 45%.
    /// </summary>
    ObscuredInt[] SPetValue = new ObscuredInt[] { 0, 15, 30, 45, 45, 60, 75, 75, 90, 105, 105, 120, 135, 135, 150, 150 };
    /// <summary>
    /// Same layout for the third pet; level 10 reads index 10 and shows 210%.
    /// </summary>
    ObscuredInt[] APetValue = new ObscuredInt[] { 0, 30, 60, 90, 90, 120, 150, 150, 180, 210, 210, 240, 270, 270, 300, 300 };

    /// <summary>
    /// Maps a level to a tier by testing thresholds from the top down, then returns that tier's
    /// entry of PetSpeedValue. Level 8 fails 13 and 10, passes 7, gives tier 2 and returns 60;
    /// levels below 1 keep the initial tier 0 and return 20.
    /// </summary>
    ObscuredInt PetSpeed(ObscuredInt _PetLV)
    {
        ObscuredInt float_Return = 0;

        if (_PetLV >= 13) float_Return = 4;
        else if (_PetLV >= 10) float_Return = 3;
        else if (_PetLV >= 7) float_Return = 2;
        else if (_PetLV >= 4) float_Return = 1;
        else if (_PetLV >= 1) float_Return = 0;

        return PetSpeedValue[float_Return];
    }

    /// <summary>
    /// Plays the opening sound and shows the window; each detail method calls it last, after every
    /// label and image is set, so the window appears already filled.
    /// </summary>
    void DetailWindowOn()
    {
        SoundGM.Instance.CallSound_1();

        Window.SetActive(true);
    }

    /// <summary>
    /// Public so a close control can call it; it only hides the window and leaves labels and images
    /// as they were, to be overwritten on the next open.
    /// </summary>
    public void DetailWindowOFF()
    {
        SoundGM.Instance.CallSound_2();

        Window.SetActive(false);
    }

    /// <summary>
    /// Fills the window for the pet at index 0 of Class and MiniIcon, reading KPet for the level,
    /// the tier percent and the per-level value.
    /// </summary>
    public void KDetailPet()
    {
        SoundGM.Instance.CallSound_1();

        //PetData
        Name.text = CSingleton<StringManager>.Instance.GetString("str_pet_name_k");
        MiniIconOnOff(0);
        // Level is shown against a fixed maximum of 15.
        Lv.text = CSingleton<PlayerData>.Instance.KPet.ToString() + "/15";
        Ab.text = CSingleton<StringManager>.Instance.GetString("str_attack_speed_up_k");
        Ab1.text = CSingleton<StringManager>.Instance.GetString("str_pet_comment");
        // Ab2 shows the tier percent from PetSpeed, not the per-level table, so levels 7 to 9 all
        // show 60%.
        Ab2.text = PetSpeed(CSingleton<PlayerData>.Instance.KPet) + "%";
        Skill1[0].text = CSingleton<StringManager>.Instance.GetString("str_pet_ability_k");
        // Value comes from KPetValue at the raw level, so level 7 shows 35%.
        Skill1[1].text = KPetValue[CSingleton<PlayerData>.Instance.KPet] + "%";
        // The timer string is a format filled with two numbers that differ per pet; this pet uses
        // 40 and 180.
        Skill2.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_pet_timer"), 40, 180);
        Skill3.text = CSingleton<StringManager>.Instance.GetString("str_pet_counterskill_k");

        Class[0].SetActive(true);
        Class[1].SetActive(false);
        Class[2].SetActive(false);
        Class[3].SetActive(false);
        Class[4].SetActive(false);

        KpetImgSet();

        DetailWindowOn();
    }

    /// <summary>
    /// Same steps as KDetailPet for the pet at index 1, reading SPet and SPetValue, with timer
    /// numbers 30 and 240.
    /// </summary>
    public void SDetailPet()
    {
        SoundGM.Instance.CallSound_1();

        Name.text = CSingleton<StringManager>.Instance.GetString("str_pet_name_s");
        MiniIconOnOff(1);
        Lv.text = CSingleton<PlayerData>.Instance.SPet.ToString() + "/15";
        Ab.text = CSingleton<StringManager>.Instance.GetString("str_attack_speed_up_s");
        Ab1.text = CSingleton<StringManager>.Instance.GetString("str_pet_comment");
        Ab2.text = PetSpeed(CSingleton<PlayerData>.Instance.SPet) + "%";
        Skill1[0].text = CSingleton<StringManager>.Instance.GetString("str_pet_ability_s");
        Skill1[1].text = SPetValue[CSingleton<PlayerData>.Instance.SPet] + "%";
        Skill2.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_pet_timer"), 30, 240);
        Skill3.text = CSingleton<StringManager>.Instance.GetString("str_pet_counterskill_s");

        Class[0].SetActive(false);
        Class[1].SetActive(true);
        Class[2].SetActive(false);
        Class[3].SetActive(false);
        Class[4].SetActive(false);

        SpetImgSet();

        DetailWindowOn();
    }

    /// <summary>
    /// Same steps for the pet at index 2, reading APet and APetValue, with timer numbers 60 and
    /// 300.
    /// </summary>
    public void ADetailPet()
    {
        SoundGM.Instance.CallSound_1();

        Name.text = CSingleton<StringManager>.Instance.GetString("str_pet_name_a");
        MiniIconOnOff(2);
        Lv.text = CSingleton<PlayerData>.Instance.APet.ToString() + "/15";
        Ab.text = CSingleton<StringManager>.Instance.GetString("str_attack_speed_up_a");
        Ab1.text = CSingleton<StringManager>.Instance.GetString("str_pet_comment");
        Ab2.text = (PetSpeed(CSingleton<PlayerData>.Instance.APet)) + "%";
        Skill1[0].text = CSingleton<StringManager>.Instance.GetString("str_pet_ability_a");
        Skill1[1].text = APetValue[CSingleton<PlayerData>.Instance.APet] + "%";
        Skill2.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_pet_timer"), 60, 300);
        Skill3.text = CSingleton<StringManager>.Instance.GetString("str_pet_counterskill_a");

        Class[0].SetActive(false);
        Class[1].SetActive(false);
        Class[2].SetActive(true);
        Class[3].SetActive(false);
        Class[4].SetActive(false);

        ApetImgSet();

        DetailWindowOn();
    }

    /// <summary>
    /// Same steps for index 3, except that its skill value comes from Enemy.Instance.WizardPetAB
    /// instead of a per-level table, so it reflects that call's result at the moment the window
    /// opens.
    /// </summary>
    public void WDetailPet()
    {
        SoundGM.Instance.CallSound_1();

        Name.text = CSingleton<StringManager>.Instance.GetString("str_pet_name_w");
        MiniIconOnOff(3);
        Lv.text = CSingleton<PlayerData>.Instance.WPet.ToString() + "/15";
        Ab.text = CSingleton<StringManager>.Instance.GetString("str_attack_speed_up_w");
        Ab1.text = CSingleton<StringManager>.Instance.GetString("str_pet_comment");
        Ab2.text = (PetSpeed(CSingleton<PlayerData>.Instance.WPet)) + "%";
        // The returned value is multiplied by 100 and rounded to a whole number, so 0.237 becomes
        // 23.7 and then 24; the same rounded number fills the description placeholder and the
        // value label.
        float float_Wpet = Enemy.Instance.WizardPetAB(false) * 100;
        float_Wpet = Mathf.Round(float_Wpet);


        Skill1[0].text = string.Format(CSingleton<StringManager>.Instance.GetString("str_pet_ability_w"), float_Wpet);
        Skill1[1].text = float_Wpet + "%";
        Skill2.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_pet_timer"), 60, 300);
        Skill3.text = CSingleton<StringManager>.Instance.GetString("str_pet_counterskill_w");

        Class[0].SetActive(false);
        Class[1].SetActive(false);
        Class[2].SetActive(false);
        Class[3].SetActive(true);
        Class[4].SetActive(false);

        WpetImgSet();

        DetailWindowOn();
    }

    /// <summary>
    /// Same steps for index 4; its skill value comes from PlayerData.DPetValue and its timer from a
    /// fixed string, with no per-level table or format numbers.
    /// </summary>
    public void DDetailPet()
    {
        SoundGM.Instance.CallSound_1();

        Name.text = CSingleton<StringManager>.Instance.GetString("str_pet_name_d");
        MiniIconOnOff(4);
        Lv.text = CSingleton<PlayerData>.Instance.DPet.ToString() + "/15";
        Ab.text = CSingleton<StringManager>.Instance.GetString("str_attack_speed_up_d");
        Ab1.text = CSingleton<StringManager>.Instance.GetString("str_pet_comment");
        Ab2.text = PetSpeed(CSingleton<PlayerData>.Instance.DPet) + "%";

        // At level 0 the value label gets a fixed placeholder and DPetValue is not called; any
        // other level shows DPetValue followed by "(s)".
        if(CSingleton<PlayerData>.Instance.DPet == 0)
        {
            Skill1[0].text = CSingleton<StringManager>.Instance.GetString("str_pet_ability_d");
            Skill1[1].text = "--초";
        }
        else
        {
            Skill1[0].text = CSingleton<StringManager>.Instance.GetString("str_pet_ability_d");
            Skill1[1].text = CSingleton<StringManager>.Instance.Concat(CSingleton<PlayerData>.Instance.DPetValue().ToString(), "(s)");
        }

        Skill2.text = CSingleton<StringManager>.Instance.GetString("str_pet_timer_d");
        Skill3.text = CSingleton<StringManager>.Instance.GetString("str_pet_counterskill_d");

        Class[0].SetActive(false);
        Class[1].SetActive(false);
        Class[2].SetActive(false);
        Class[3].SetActive(false);
        Class[4].SetActive(true);

        DpetImgSet();

        DetailWindowOn();
    }

    /// <summary>
    /// Shows the tiered image set for the first pet: it hides the other four sets, activates every
    /// image here with its highlight off, then, for a nonzero level, tints by tier and highlights
    /// the current one.
    /// </summary>
    void KpetImgSet()
    {
        SpetImgOff();
        ApetImgOff();
        WpetImgOff();
        DpetImgOff();

        //모두 켜줌
        for (int i = 0; i < KpetImg.Length; i++)
        {
            KpetImg[i].SetActive(true);
            KpetImg2[i].SetActive(false);
        }
        

        int petlv = CSingleton<PlayerData>.Instance.KPet;

        ObscuredInt Kpetnum = 0;

        // Integer division makes each test a plain threshold: 12 / 13 is 0 but 13 / 13 is 1, so
        // the tiers match PetSpeed (13 and up, 10 to 12, 7 to 9, 4 to 6, 1 to 3).
        if (petlv / 13 >= 1) Kpetnum = 4;
        else if (petlv / 10 >= 1) Kpetnum = 3;
        else if (petlv / 7 >= 1) Kpetnum = 2;
        else if (petlv / 4 >= 1) Kpetnum = 1;
        else if (petlv >= 1) Kpetnum = 0;

        // At level 0 it stops before tinting, so every image stays active with whatever color its
        // sprite already had and no highlight is shown.
        if(petlv == 0)
        {
            return;
        }

        // For level 11, tier 3: images 0 to 3 get full white, image 3 also shows its highlight,
        // and image 4 is tinted black.
        for (int i = 0; i < KpetImg.Length; i++)
        {
            if (i <= Kpetnum)
            {
                KpetImg[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                if (i == Kpetnum)
                {
                    KpetImg2[i].SetActive(true);
                }
            }
            else KpetImg[i].GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
        }
    }

    /// <summary>
    /// Same routine as KpetImgSet for the second pet's arrays, driven by SPet; the tier local keeps
    /// the name Kpetnum.
    /// </summary>
    void SpetImgSet()
    {
        KpetImgOff();
        ApetImgOff();
        WpetImgOff();
        DpetImgOff();

        //모두 켜줌
        for (int i = 0; i < SpetImg.Length; i++)
        {
            SpetImg[i].SetActive(true);
            SpetImg2[i].SetActive(false);
        }


        int petlv = CSingleton<PlayerData>.Instance.SPet;

        ObscuredInt Kpetnum = 0;

        if (petlv / 13 >= 1) Kpetnum = 4;
        else if (petlv / 10 >= 1) Kpetnum = 3;
        else if (petlv / 7 >= 1) Kpetnum = 2;
        else if (petlv / 4 >= 1) Kpetnum = 1;
        else if (petlv >= 1) Kpetnum = 0;

        if (petlv == 0)
        {
            return;
        }

        for (int i = 0; i < SpetImg.Length; i++)
        {
            if (i <= Kpetnum)
            {
                SpetImg[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                if (i == Kpetnum)
                {
                    SpetImg2[i].SetActive(true);
                }
            }
            else SpetImg[i].GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
        }
    }

    /// <summary>
    /// Same routine for the third pet's arrays, driven by APet.
    /// </summary>
    void ApetImgSet()
    {
        KpetImgOff();
        SpetImgOff();
        WpetImgOff();
        DpetImgOff();

        //모두 켜줌
        for (int i = 0; i < ApetImg.Length; i++)
        {
            ApetImg[i].SetActive(true);
            ApetImg2[i].SetActive(false);
        }


        int petlv = CSingleton<PlayerData>.Instance.APet;

        ObscuredInt Kpetnum = 0;

        if (petlv / 13 >= 1) Kpetnum = 4;
        else if (petlv / 10 >= 1) Kpetnum = 3;
        else if (petlv / 7 >= 1) Kpetnum = 2;
        else if (petlv / 4 >= 1) Kpetnum = 1;
        else if (petlv >= 1) Kpetnum = 0;

        if (petlv == 0)
        {
            return;
        }

        for (int i = 0; i < ApetImg.Length; i++)
        {
            if (i <= Kpetnum)
            {
                ApetImg[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                if (i == Kpetnum)
                {
                    ApetImg2[i].SetActive(true);
                }
            }
            else ApetImg[i].GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
        }
    }

    /// <summary>
    /// Same routine for the fourth pet's arrays, driven by WPet.
    /// </summary>
    void WpetImgSet()
    {
        KpetImgOff();
        SpetImgOff();
        ApetImgOff();
        DpetImgOff();

        //모두 켜줌
        for (int i = 0; i < WpetImg.Length; i++)
        {
            WpetImg[i].SetActive(true);
            WpetImg2[i].SetActive(false);
        }


        int petlv = CSingleton<PlayerData>.Instance.WPet;

        ObscuredInt Kpetnum = 0;

        if (petlv / 13 >= 1) Kpetnum = 4;
        else if (petlv / 10 >= 1) Kpetnum = 3;
        else if (petlv / 7 >= 1) Kpetnum = 2;
        else if (petlv / 4 >= 1) Kpetnum = 1;
        else if (petlv >= 1) Kpetnum = 0;

        if (petlv == 0)
        {
            return;
        }

        for (int i = 0; i < WpetImg.Length; i++)
        {
            if (i <= Kpetnum)
            {
                WpetImg[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                if (i == Kpetnum)
                {
                    WpetImg2[i].SetActive(true);
                }
            }
            else WpetImg[i].GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
        }
    }

    /// <summary>
    /// Same routine for the fifth pet's arrays, driven by DPet.
    /// </summary>
    void DpetImgSet()
    {
        KpetImgOff();
        SpetImgOff();
        ApetImgOff();
        WpetImgOff();

        //모두 켜줌
        for (int i = 0; i < DpetImg.Length; i++)
        {
            DpetImg[i].SetActive(true);
            DpetImg2[i].SetActive(false);
        }


        int petlv = CSingleton<PlayerData>.Instance.DPet;

        ObscuredInt Kpetnum = 0;

        if (petlv / 13 >= 1) Kpetnum = 4;
        else if (petlv / 10 >= 1) Kpetnum = 3;
        else if (petlv / 7 >= 1) Kpetnum = 2;
        else if (petlv / 4 >= 1) Kpetnum = 1;
        else if (petlv >= 1) Kpetnum = 0;

        if (petlv == 0)
        {
            return;
        }

        for (int i = 0; i < DpetImg.Length; i++)
        {
            if (i <= Kpetnum)
            {
                DpetImg[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                if (i == Kpetnum)
                {
                    DpetImg2[i].SetActive(true);
                }
            }
            else DpetImg[i].GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
        }
    }

    /// <summary>
    /// Deactivates both the base and highlight images of this set; each image routine calls the
    /// four Off methods for the sets it does not show.
    /// </summary>
    void KpetImgOff()
    {
        for (int i = 0; i < KpetImg.Length; i++)
        {
            KpetImg[i].SetActive(false);
            KpetImg2[i].SetActive(false);
        }
    }

    void SpetImgOff()
    {
        for (int i = 0; i < SpetImg.Length; i++)
        {
            SpetImg[i].SetActive(false);
            SpetImg2[i].SetActive(false);
        }
    }

    void ApetImgOff()
    {
        for (int i = 0; i < ApetImg.Length; i++)
        {
            ApetImg[i].SetActive(false);
            ApetImg2[i].SetActive(false);
        }
    }

    void WpetImgOff()
    {
        for (int i = 0; i < WpetImg.Length; i++)
        {
            WpetImg[i].SetActive(false);
            WpetImg2[i].SetActive(false);
        }
    }

    void DpetImgOff()
    {
        for (int i = 0; i < DpetImg.Length; i++)
        {
            DpetImg[i].SetActive(false);
            DpetImg2[i].SetActive(false);
        }
    }

    /// <summary>
    /// Activates only the mini icon whose index equals _num and deactivates the rest; an index
    /// outside the array leaves every icon off.
    /// </summary>
    void MiniIconOnOff(ObscuredInt _num)
    {
        for (int i = 0; i < MiniIcon.Length; i++)
        {
            if (i == _num) MiniIcon[i].SetActive(true);
            else MiniIcon[i].SetActive(false);
        }
    }
}
