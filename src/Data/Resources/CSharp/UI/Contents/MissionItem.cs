/*
 * Fills one mission row of a list UI from a shared quest list and handles that row's buttons.
 * SetData must run first: it stores the row index, the mode string and the list, which
 * SetProgressBar, OnClickBtn and OnClickDetail later read to find the quest and pick their
 * behaviour. Rows in mode "M" measure progress by the player's mileage and use card-style sprites,
 * while other modes use each quest's own count. Claims leave through the stored callback as the
 * quest number plus the mode, after a confirmation popup except on the first "M" row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class MissionItem : MonoBehaviour
{
	/// <summary>
	/// Receives the quest NO and the mode string when the row is claimed; OnClickBtn checks it for
	/// null before each use.
	/// </summary>
	private Action<ObscuredInt, ObscuredString> m_Callback;

	public UILabel m_NameLabel;
	public UILabel m_CommentLabel;
	public UILabel m_StepLabel;
	public UISprite m_IconBase;
	public UISprite m_RewardImage;
	/// <summary>
	/// Two reward-count objects are used: index 0 is only toggled, index 1 also carries the UILabel
	/// that shows R_CNT.
	/// </summary>
	public GameObject[] m_RewardCnt;
	public GameObject m_Lock;
	public GameObject m_Complete;
	public GameObject m_ReceiveBtn;
	public UILabel m_ReceiveBtnLabel;
	public GameObject m_TitleContents;
	public GameObject m_CommonContents;

	public UISlider m_Progress;
	public UILabel m_ProgressLabel;
	private Action<ObscuredInt> m_DetailAction;

	/// <summary>
	/// Index into m_QuestList cached by SetData so the click handlers can look the quest up again
	/// later.
	/// </summary>
	private ObscuredInt m_Index = 0;
	private ObscuredString m_Type = string.Empty;
	private List<Quest> m_QuestList;

	/// <summary>
	/// Callbacks are replaced only when non-null, so calling again with null keeps the callbacks
	/// from an earlier call.
	/// </summary>
	public void SetData(int idx, string op, List<Quest> list, Action<ObscuredInt, ObscuredString> callback, Action<ObscuredInt> detail_callback = null)
	{
		if (callback != null)
            m_Callback = callback;

        if (detail_callback != null)
			m_DetailAction = detail_callback;

        m_Index = idx;
        m_Type = op;
        m_QuestList = list;

        string spriteName = "icon_base";

        if (CSingleton<StringManager>.Instance.Compare(op, "M"))
            spriteName = "card_base";

		m_IconBase.spriteName = spriteName;

        string stats_item = string.Empty;
		// The reward type text drives the sprite; a type matching no case leaves the sprite name
		// empty.
		string reward_item = list[idx].R_TYPE.ToString();
        
        switch (reward_item)
        {
            
            case "B":
                stats_item = "D_ball";
                break;

            case "D":
                stats_item = "jewel150";
                break;

            case "P":
                stats_item = "magic_powder";
                break;

            case "H":
                stats_item = "trophy_icon";
                break;

            case "LC":
                stats_item = "catalyst_green";
                break;

            case "MC":
                stats_item = "catalyst_blue";
                break;

            case "HC":
                stats_item = "catalyst_red";
                break;

            case "X":
                stats_item = "treasure";
                break;

            case "A":
                stats_item = "daily_20_icon";
                break;

            case "R":
                stats_item = "mission_roulette_icon";
                break;
        }

        // Any reward type containing "I" overrides the switch result, so "I" types all share one
        // icon.
        if (reward_item.Contains("I"))
            stats_item = "icon25";

		bool title_status = false;

        string op_type = list[idx].TYPE;

        string cnt_image = string.Empty;
        Int64 mission_current = 0;
        Int64 mission_goal = 0;

        // The first row is a header: it uses the title layout for D, W and M quest types and picks
        // its bar colour from the quest type.
        if (idx == 0)
        {
            if (CSingleton<StringManager>.Instance.Compare(op_type, "D") || CSingleton<StringManager>.Instance.Compare(op_type, "W") || CSingleton<StringManager>.Instance.Compare(op_type, "M"))
                title_status = true;
            else
                title_status = false;

            // This checks the stored mode, not the quest type, so an "M" header tracks mileage
            // while other headers track CNT.
            if (!CSingleton<StringManager>.Instance.Compare(m_Type, "M"))
                mission_current = list[idx].CNT;
            else
                mission_current = CSingleton<DataManager>.Instance.Mileage;

            mission_goal = list[idx].GOAL;

            if (CSingleton<StringManager>.Instance.Compare(op_type, "D"))
                cnt_image = "mission_bar_blue ";
            else if (CSingleton<StringManager>.Instance.Compare(op_type, "W"))
                cnt_image = "mission_bar_orange ";
            else if (CSingleton<StringManager>.Instance.Compare(op_type, "M"))
                cnt_image = "card_bar_green";

            
        }
        else
        {
			title_status = false;

            // In mode "M" every row uses the title layout and measures mileage; rows 1 to 3 get a
            // bar colour, and later rows keep an empty bar sprite.
            if (CSingleton<StringManager>.Instance.Compare(op, "M"))
            {
                title_status = true;
                mission_current = CSingleton<DataManager>.Instance.Mileage;
                mission_goal = list[idx].GOAL;

                if (idx == 1)
                    cnt_image = "card_bar_yellow";
                else if (idx == 2)
                    cnt_image = "card_bar_pink";
                else if (idx == 3)
                    cnt_image = "card_bar_blue";

            }
            else
            {
                mission_current = list[idx].CNT;
                mission_goal = list[idx].GOAL;
            }
                
        }

        // Progress is capped at the goal, e.g. CNT 150 with GOAL 100 shows "100 / 100", but the
        // "M" header is left uncapped so full mileage can show.
        if (!CSingleton<StringManager>.Instance.Compare(m_Type, "M"))
        {
            if (mission_current >= mission_goal)
                mission_current = mission_goal;
        }
        else
        {
            if (idx > 0)
            {
                if (mission_current >= mission_goal)
                    mission_current = mission_goal;
            }
        }

        // Runs after the cap, so in mode "I" the header shows the best stage even when it passes
        // the goal.
        if (CSingleton<StringManager>.Instance.Compare(op, "I") && idx == 0)
            mission_current = CSingleton<PlayerData>.Instance.BestStage;

        m_StepLabel.text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.AddComma((int)mission_current), " / ", CSingleton<StringManager>.Instance.AddComma((int)mission_goal));

        m_Progress.GetComponent<UISprite>().spriteName = cnt_image;

		// Must follow the cap above so the bar never passes full for capped rows.
		SetProgressBar(mission_current, mission_goal);

        char split = ',';

        // A reward containing 'M' is read as comma-separated; in mode "M" the second part picks
        // the card grade, e.g. "M,A" gives "card_a".
        if (reward_item.IndexOf('M')!=-1)
        {
            string[] sep_str = reward_item.Split(split);
            
            if (CSingleton<StringManager>.Instance.Compare(op, "M"))
            {
                string card_grade = sep_str[1];

                switch (card_grade)
                {
                    case "S":
                        stats_item = "card_s";
                        break;

                    case "A":
                        stats_item = "card_a";
                        break;

                    case "B":
                        stats_item = "card_b";
                        break;

                    case "D":
                        stats_item = "card_normal";
                        break;
                } //switch
            }
            
        }

        m_RewardImage.spriteName = stats_item;
        m_RewardImage.MakePixelPerfect();

        m_TitleContents.SetActive(title_status);
        m_CommonContents.SetActive(!title_status);

        // Only the exact types "H" and "X" are drawn at 1.5x scale.
        if (CSingleton<StringManager>.Instance.Compare(reward_item, "H") || CSingleton<StringManager>.Instance.Compare(reward_item, "X"))
            m_RewardImage.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
        else
            m_RewardImage.transform.localScale = new Vector3(1f, 1f, 0f);

        m_NameLabel.text = list[idx].NAME;

        string comment = list[idx].INFO;
        int goal = list[idx].GOAL;

        bool is_delaytext = false;

        // Type "S" quests numbered 1 or 5 show INFO as is; all others have the goal inserted
        // through Format.
        if (CSingleton<StringManager>.Instance.Compare(list[idx].TYPE, "S"))
        {
            if ((int)list[idx].NO == 1 || (int)list[idx].NO == 5)
                is_delaytext = true;
        }
            
        if (!is_delaytext)
            m_CommentLabel.text = CSingleton<StringManager>.Instance.Format(comment, goal);
        else
            m_CommentLabel.text = list[idx].INFO;

        ObscuredInt item_cnt = list[idx].R_CNT;
		// The count label shows by default; the branches below hide it or swap it for object 0 by
		// mode and row.
		m_RewardCnt[0].SetActive(false);
		m_RewardCnt[1].GetComponent<UILabel>().text = item_cnt.ToString();

        if (CSingleton<StringManager>.Instance.Compare(op, "M"))
        {
            // In mode "M" a single reward hides both count objects; rows past the header then show
            // object 0 instead.
            if ((int)list[idx].R_CNT == 1)
            {
                m_RewardCnt[0].gameObject.SetActive(false);
                m_RewardCnt[1].gameObject.SetActive(false);
            }

            if (idx > 0)
            {
                m_RewardCnt[0].SetActive(true);
                m_RewardCnt[1].SetActive(false);
            }
        }
        else
        {
            if (idx == 0)
            {
                if (CSingleton<StringManager>.Instance.Compare(list[idx].TYPE, "S"))
                {
                    m_RewardCnt[0].SetActive(false);
                    m_RewardCnt[1].SetActive(true);
                }
            }

            // Reward types containing "I", or exactly "A" or "R", show no count at all.
            if (list[idx].R_TYPE.ToString().Contains("I") || (CSingleton<StringManager>.Instance.Compare(list[idx].R_TYPE, "A") || CSingleton<StringManager>.Instance.Compare(list[idx].R_TYPE, "R")))
            {
                m_RewardCnt[0].SetActive(false);
                m_RewardCnt[1].SetActive(false);
            }
            
        }

        m_ReceiveBtnLabel .text = CSingleton<StringManager>.Instance.GetString("popup_btn_receive");

        // Both sides are cast to int. A reached goal with OPEN 0 leaves the row unlocked to claim;
        // a non-zero OPEN shows it as complete and locked.
        if ((int)mission_current >= (int)mission_goal)
        {
            m_Lock.SetActive(false);

            if ((int)list[idx].OPEN == 0)
                m_Complete.SetActive(false);
            else
            {
                m_Complete.SetActive(true);
                m_Lock.SetActive(true);
            }
        }
        else
        {
            m_Lock.SetActive(true);
            m_Complete.SetActive(false);
        }
        
        // The "M" header is never locked and its button reads as a charge action instead of a
        // receive.
        if (CSingleton<StringManager>.Instance.Compare(op, "M") && idx == 0)
        {
            m_Lock.SetActive(false);
            m_ReceiveBtnLabel.text = CSingleton<StringManager>.Instance.GetString("popup_btn_charge");
        }
    }

    public void OnClickBtn()
    {
        SoundGM.Instance.CallSound_1();

		string popup_msg = string.Empty;

        // Outside mode "M" the row is marked locked and complete at once, before the popup
        // answers.
        if (!CSingleton<StringManager>.Instance.Compare(m_Type, "M"))
        {
            m_Lock.SetActive(true);
			m_Complete.SetActive (true);

            popup_msg = "popup_msg_mission_clear"; // 미션 완료 메세지
        }
        else
            popup_msg = "popup_msg_mission_clear2";// 미션 보상 메세지

        // Every row except the "M" header asks for confirmation; the header skips the popup and
        // calls back directly.
        if (!CSingleton<StringManager>.Instance.Compare(m_Type, "M") || (CSingleton<StringManager>.Instance.Compare(m_Type, "M") && m_Index > 0))
        {
			IdleGameManager.Instance.cpopup.SetBtnLabel (null, null, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));

			// Both popup buttons hide the popup and fire the same callback, so closing the popup
			// also claims the reward.
			IdleGameManager.Instance.cpopup.Init (CPopup.TYPE.CONFIRM,
				CSingleton<StringManager>.Instance.GetString ("popup_title_alert"),
				CSingleton<StringManager>.Instance.Concat (m_QuestList [m_Index].NAME, CSingleton<StringManager>.Instance.GetString (popup_msg)), null, null,
				() => {
					IdleGameManager.Instance.cpopup.Hide ();

					if (m_Callback != null)
						m_Callback (m_QuestList [m_Index].NO, m_Type);
				}, () => {
					IdleGameManager.Instance.cpopup.Hide ();

					if (m_Callback != null)
						m_Callback (m_QuestList [m_Index].NO, m_Type);
				});
        }
        else
        {
            if (m_Callback != null)
                m_Callback(m_QuestList[m_Index].NO, m_Type);
        }
    } //OnClickBtn

    /// <summary>
    /// Details exist only for "M" rows past the header.
    /// </summary>
    public void OnClickDetail()
	{
        if (CSingleton<StringManager>.Instance.Compare(m_Type, "M"))
        {
			ObscuredInt index = m_Index;

			if (index > 0)
				m_DetailAction(index);
		}
	}

    /// <summary>
    /// Only the header row or any "M" row updates the bar; other rows return early and keep
    /// whatever the bar last showed.
    /// </summary>
    void SetProgressBar(long current, long goal)
	{
        if (m_Index >= 1 && !CSingleton<StringManager>.Instance.Compare(m_Type, "M"))
            return;
			
        // Current over goal as a float, e.g. 30 of 120 gives 0.25, shown below as "25%".
        m_Progress.value = (float)(int)current / (float)(int)goal;
        m_ProgressLabel.text = CSingleton<StringManager>.Instance.Concat((m_Progress.value * 100f).ToString(), "%");

        // "M" rows replace the percentage with the raw amount in points, e.g. 1,500 becomes
        // "1,500Pt".
        if (CSingleton<StringManager>.Instance.Compare(m_Type, "M"))
            m_ProgressLabel.text = CSingleton<StringManager>.Instance.Concat(CSingleton<StringManager>.Instance.AddComma((int)current), "Pt");

    } //SetProgress
} //MissionItem
