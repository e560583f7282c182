/*
 * Fills the armor detail panel for one job code and level: job icon, image, name and level label
 * for entry lv + 1, the now and next power and set values, and a row of five per-job icons tinted
 * by each job's progress.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DetailArmor : MonoBehaviour
{
    public UILabel m_ArmorName;

    public UILabel m_Lv;

    public UISprite m_ArmorImage;

    public UILabel m_NowPower;

    public UILabel m_NextPower;

    public UILabel m_NowSet;

    public UILabel m_NextSet;

    public UISprite m_miniIcon;

    public UIGrid m_Grid;

    public UISprite[] m_SmallIcons;

    public void Setdetail(ObscuredString job, ObscuredInt lv)
    {
        // These are separate ifs; an unknown code leaves the previous icon sprite in place.
        if(StringManager.Instance.Compare(job, "K"))
        {
            m_miniIcon.spriteName = "knight_icon";
        }
        if (StringManager.Instance.Compare(job, "S"))
        {
            m_miniIcon.spriteName = "assesin_icon";
        }
        if (StringManager.Instance.Compare(job, "A"))
        {
            m_miniIcon.spriteName = "archer_icon";
        }
        if (StringManager.Instance.Compare(job, "W"))
        {
            m_miniIcon.spriteName = "wizard_icon";
        }
        if (StringManager.Instance.Compare(job, "D"))
        {
            m_miniIcon.spriteName = "healer_icon";
        }
        m_miniIcon.MakePixelPerfect();

        m_ArmorImage.spriteName = ArmorDataManager.Instance.Get_SpriteName(job, lv + 1);
        m_ArmorImage.MakePixelPerfect();
        m_ArmorImage.transform.localScale = new Vector3(0.7f, 0.7f, 0);

        m_ArmorName.text = StringManager.Instance.GetString(ArmorDataManager.Instance.GetArmorName(job, lv + 1));
        m_Lv.text = StringManager.Instance.Concat("LV.", (lv + 2).ToString());

        // ArmorIndex values are cut to int before the comma and "%", so 12.7 shows as "12%".
        ObscuredFloat number = ArmorDataManager.Instance.ArmorIndex(lv, "power");
        ObscuredString convert = StringManager.Instance.Concat(StringManager.Instance.AddComma((int)number),"%");
        m_NowPower.text = convert;

        number = ArmorDataManager.Instance.ArmorIndex(lv + 1, "power");
        convert = StringManager.Instance.Concat(StringManager.Instance.AddComma((int)number), "%");
        m_NextPower.text = convert;

        number = ArmorDataManager.Instance.ArmorIndex(lv, "set");
        convert = StringManager.Instance.Concat(StringManager.Instance.AddComma((int)number), "%");
        m_NowSet.text = convert;

        number = ArmorDataManager.Instance.ArmorIndex(lv + 1, "set");
        convert = StringManager.Instance.Concat(StringManager.Instance.AddComma((int)number), "%");
        m_NextSet.text = convert;

        SetImg(lv);
        SetCheck(lv);
    }

    /// <summary>
    /// Builds each small icon's sprite name from the job code, "lv" and lv + 1, so lv 2 gives
    /// "Klv3", "Slv3" and so on; m_SmallIcons needs at least five slots in K, S, A, W, D order, and
    /// the grid is repositioned after the resizes.
    /// </summary>
    private void SetImg(ObscuredInt lv)
    {
        ObscuredString[] jobs = new ObscuredString[] { "K", "S", "A", "W", "D" };
        lv = lv + 1;
        for(ObscuredInt i=0; i<jobs.Length; i++)
        {
            ObscuredString spritename = StringManager.Instance.Concat(jobs[i], "lv", lv.ToString());
            m_SmallIcons[i].spriteName = spritename;
            m_SmallIcons[i].MakePixelPerfect();
            m_SmallIcons[i].transform.localScale = new Vector3(0.8f, 0.8f, 0);
        }

        m_Grid.Reposition();
    }

    /// <summary>
    /// An icon turns black while that job's level is at most lv and white once it passes lv, using
    /// the same order as SetImg.
    /// </summary>
    private void SetCheck(ObscuredInt lv)
    {
        ObscuredInt[] playerlvs = new ObscuredInt[] { PlayerData.Instance.KWeaponLV, PlayerData.Instance.SWeaponLV, PlayerData.Instance.AWeaponLV, PlayerData.Instance.WWeaponLV, PlayerData.Instance.DWeaponLV };
        for (ObscuredInt i=0; i<playerlvs.Length; i++)
        {
            m_SmallIcons[i].color = (lv >= playerlvs[i]) ? Color.black : Color.white;
        }
    }
}
