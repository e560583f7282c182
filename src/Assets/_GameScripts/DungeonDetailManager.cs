/*
 * A singleton popup panel shows details for one of three dungeon modes. Awake registers the panel
 * as the static instance, keeps it across scene loads and starts it hidden. Init stores the mode
 * and shows the panel. It then switches between the solo and tournament sub-objects, builds the
 * two tournament text boxes and fills the title, intro, comment and how-to labels from the string
 * table. The stored mode is read again later by OnClickRewardBtn, so Init must run before the
 * reward button is used.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DungeonDetailManager : MonoBehaviour
{
    public enum DungeonType { BANGCHIKING, TOURNAMENT_N, TOURNAMENT_C }

    /// <summary>
    /// Null until the first Awake runs. If a second instance wakes, it overwrites the first.
    /// </summary>
    private static DungeonDetailManager m_Instance = null;
    public static DungeonDetailManager Instance
    {
        get { return m_Instance; }
    }

    public UILabel m_TitleLabel;
    public UILabel m_IntroLabel;
    public UILabel m_CommentLabel;
    public UILabel m_HowtoLabel;

    private DungeonType m_Type;
    private ObscuredBool m_IsActive = false;

    [SerializeField] private GameObject m_SoloDungeonObj;
    [SerializeField] private GameObject m_TournamentObj;

    [SerializeField] private UILabel m_TopBoxLabel;
    [SerializeField] private UILabel m_BottomBoxLabel;

    // Use this for initialization
    private void Awake()
    {
        m_Instance = this;
        // Keeps the panel alive across scene loads, so the static instance stays valid after a
        // scene change.
        DontDestroyOnLoad(this);
        // Hide also plays a sound, so SoundGM.Instance must already exist when this Awake runs.
        Hide();
    }

    public void Init(DungeonType type)
    {
        SoundGM.Instance.CallSound_1();
        m_Type = type;
        Show();

        SetObjectActive(type);
        // SetText runs for every mode, including BANGCHIKING, even though that mode hides the
        // tournament object holding those labels.
        SetText(type);

        // GetTitleLabel returns a string-table key, not display text; the key is resolved when
        // assigned below. The intro, comment and how-to keys are the same for every mode.
        ObscuredString title_str = GetTitleLabel(type);
        ObscuredString intro_str = StringManager.Instance.GetString("str_dungeon_bangchi");
        ObscuredString comment_str = StringManager.Instance.GetString("str_dungeon_oneday_onechance");
        ObscuredString howto_str = StringManager.Instance.GetString("str_dungeon_bangchi_howto");

        m_TitleLabel.text = StringManager.Instance.GetString(title_str);
        m_IntroLabel.text = intro_str;
        m_CommentLabel.text = comment_str;
        m_HowtoLabel.text = howto_str;
    }

    private void SetObjectActive(DungeonType type)
    {
        // BANGCHIKING shows only the solo object, and both tournament modes show only the
        // tournament object. Any other value leaves both objects as they were.
        switch (type)
        {
            case DungeonType.BANGCHIKING:
                m_SoloDungeonObj.SetActive(true);
                m_TournamentObj.SetActive(false);
                break;

            case DungeonType.TOURNAMENT_N:
                m_SoloDungeonObj.SetActive(false);
                m_TournamentObj.SetActive(true);
                break;

            case DungeonType.TOURNAMENT_C:
                m_SoloDungeonObj.SetActive(false);
                m_TournamentObj.SetActive(true);
                break;
        }
    }

    private void SetText(DungeonType type)
    {
        // Six one-hour windows, starting every four hours, paired with round numbers 1 to 6 in the
        // loop below.
        ObscuredString[] timeArr = new ObscuredString[6] { "00:00~01:00", "04:00~05:00", "08:00~09:00",
            "12:00~13:00", "16:00~17:00", "20:00~21:00" };

        ObscuredString join_str = string.Empty;
        ObscuredString str1 = string.Empty;

        // The format argument is 2 by default and 1 for TOURNAMENT_C.
        ObscuredString str2 = string.Format(StringManager.Instance.GetString("str_tournament_comment1"), 2);
        if (type == DungeonType.TOURNAMENT_C)
        {
            str2 = string.Format(StringManager.Instance.GetString("str_tournament_comment1"), 1);
        }

        ObscuredString str3 = StringManager.Instance.GetString("str_tournament_comment2");
        ObscuredString str4 = StringManager.Instance.GetString("str_tournament_comment3");
        ObscuredString str5 = StringManager.Instance.GetString("str_tournament_comment4");

        ObscuredString str6 = string.Empty;
        // Each pass prepends a newline, so str6 starts with one. For example, i = 0 formats the
        // round string with 1 and appends " 00:00~01:00".
        for (ObscuredInt i = 0; i < 6; ++i)
        {
            str6 = StringManager.Instance.Concat(str6, "\n",
                string.Format(StringManager.Instance.GetString("str_tournament_inning"), i + 1), " ", timeArr[i]);
        }

        // NGUI colour markup: "[FEDAAD]" tints the block, "[FA6900FF]" highlights str4 and str5,
        // and "[-]" returns to the previous colour before the schedule.
        ObscuredString topLabelStr = StringManager.Instance.Concat("[FEDAAD]", str2, "\n",
            str3, "\n\n[FA6900FF]", str4, "\n", str5, "[-]\n", str6);

        ObscuredString str7 = StringManager.Instance.GetString("str_tournament_comment5");
        ObscuredString str8 = StringManager.Instance.GetString("str_tournament_comment6");
        ObscuredString str9 = StringManager.Instance.GetString("str_tournament_comment7");

        ObscuredString str9_1 = StringManager.Instance.GetString("str_tournament_comment8");
        ObscuredString str9_2 = StringManager.Instance.GetString("str_tournament_comment9");
        ObscuredString str9_3 = StringManager.Instance.GetString("str_tournament_comment10");

        ObscuredString str10 = StringManager.Instance.GetString("str_tournament_comment11");
        ObscuredString str11 = StringManager.Instance.GetString("str_tournament_comment12");
        ObscuredString str12 = StringManager.Instance.GetString("str_tournament_comment13");

        if (type == DungeonType.TOURNAMENT_C)
        {
            // Replace(char, char) changes every occurrence of that digit in the localized text,
            // not just the first. For example, each '4' in str10 becomes '5'.
            str10 = str10.ToString().Replace('4', '5');
            str11 = str11.ToString().Replace('5', '6');
            str12 = str12.ToString().Replace('6', '7');
        }

        ObscuredString bottomLabelStr = StringManager.Instance.Concat("[FEDAAD]", str7, "\n\n", str8, "\n\n",
            str9, "\n\n", str10, "\n\n", str11, "\n\n", str12);

        // For TOURNAMENT_C, the bottom box drops str8 and str9 and shows str9_1 to str9_3 in their
        // place.
        if (type == DungeonType.TOURNAMENT_C)
        {
            bottomLabelStr = StringManager.Instance.Concat("[FEDAAD]", str7, "\n\n", str9_1, "\n\n", str9_2,
                "\n\n", str9_3, "\n\n", str10, "\n\n", str11, "\n\n", str12);
        }

        m_TopBoxLabel.text = topLabelStr;
        m_BottomBoxLabel.text = bottomLabelStr;
    }

    private ObscuredString GetTitleLabel(DungeonType type)
    {
        ObscuredString str = string.Empty;

        // A mode outside the three cases returns an empty key.
        switch (type)
        {
            case DungeonType.BANGCHIKING:
                str = "str_dungeon_bangchiking";
                break;

            case DungeonType.TOURNAMENT_N:
                str = "str_dungeon_t_normal";
                break;

            case DungeonType.TOURNAMENT_C:
                str = "str_dungeon_t_team";
                break;
        }

        return str;
    }

    public void OnClickRewardBtn()
    {
        // Only TOURNAMENT_N opens the personal list; every other mode, BANGCHIKING included, opens
        // the team list.
        if (m_Type == DungeonType.TOURNAMENT_N)
        {
            IdleGameManager.Instance.ShowTournamentPersonalRewardList();
        }
        else
        {
            IdleGameManager.Instance.ShowTournamentTeamRewardList();
        }
    }

    public void Show()
    {
        // m_IsActive mirrors the GameObject's active state set on the next line.
        m_IsActive = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // The sound plays on every call, including the Awake call.
        SoundGM.Instance.CallSound_1();
        m_IsActive = false;
        gameObject.SetActive(false);
    }
}
