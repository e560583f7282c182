/*
 * Fills and shows a package detail popup from a type code and an index. SetDetails shows the
 * object and plays a sound. It then derives diamond and honor counts, the localized title, the
 * ability text and the once label, and relays out the grid. Type "R" uses the _R ability row and
 * the "add" title key; any other type uses the _B row and the "tournament" keys. Awake registers
 * Instance and then hides the object, so callers reach it through Instance and SetDetails makes it
 * visible again.
 */
using UnityEngine;

public class PackageDetailManager : MonoBehaviour
{
    public UILabel m_TitleLabel;

    public GameObject m_DiaObj;
    public UILabel m_DiaCntLabel;

    public GameObject m_HonorObj;
    public UILabel m_HonorCntLabel;

    public GameObject m_AbilityObj_R;
    public UILabel m_AbilityLabel_R;

    public GameObject m_AbilityObj_B;
    public UILabel m_AbilityLabel_B;

    public UILabel m_OnceLabel;

    public UIGrid m_Grid;

    /// <summary>
    /// Set in Awake and never cleared, so Instance still returns this component while its object is
    /// hidden.
    /// </summary>
    private static PackageDetailManager m_Instance = null;
    public static PackageDetailManager Instance
    {
        get
        {
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;

        // The grid is laid out once before Hide deactivates the object, and OnDisable lays it out
        // again.
        m_Grid.Reposition();

        Hide();
    }

    void OnEnable()
    {
        m_Grid.Reposition();
    }

    void OnDisable()
    {
        m_Grid.Reposition();
    }

    public void SetDetails(CodeStage.AntiCheat.ObscuredTypes.ObscuredString type, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt idx)
    {
        Show();

        SoundGM.Instance.CallSound_1();

        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt dia = 0;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt honor = 0;

        // Example: type "R" with idx 2 gives 4000 diamonds and 400 honor, while any other type
        // with idx 2 gives 12000 and 1200.
        if (CSingleton<StringManager>.Instance.Compare(type, "R"))
        {
            dia = 2000 * idx;
            honor = 200 * idx;
        }
        else
        {
            dia = 6000 * idx;
            honor = 600 * idx;
        }

        if (CSingleton<StringManager>.Instance.Compare(type, "R"))
        {
            m_TitleLabel.text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_once_package_shop_add_", idx.ToString()));
        }
        else
        {
            m_TitleLabel.text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_once_package_shop_tournament_", idx.ToString()));
        }
        m_DiaCntLabel.text = CSingleton<StringManager>.Instance.AddComma(dia);
        m_HonorCntLabel.text = CSingleton<StringManager>.Instance.AddComma(honor);

        if (CSingleton<StringManager>.Instance.Compare(type, "R"))
        {
            m_AbilityObj_R.SetActive(true);
            m_AbilityObj_B.SetActive(false);

            // The buff is three per index step, so idx 2 fills the format string with 6.
            int multiple = 3 * (int)idx;
            m_AbilityLabel_R.text = string.Format(CSingleton<StringManager>.Instance.GetString("str_shop_package_rebirth_buff"), multiple);
        }
        else
        {
            m_AbilityObj_R.SetActive(false);
            m_AbilityObj_B.SetActive(true);

            m_AbilityLabel_B.text = CSingleton<StringManager>.Instance.GetString(CSingleton<StringManager>.Instance.Concat("str_shop_package_tournament_", idx.ToString()));
        }

        m_OnceLabel.text = CSingleton<StringManager>.Instance.GetString("str_package_tournament_once");

        // Relayout after toggling the ability rows so the grid spacing matches whichever row is
        // now active.
        m_Grid.Reposition();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
