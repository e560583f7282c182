/*
 * Runs the mission window. The first enable hooks the list view to reload the user's quests of the
 * current type, and later enables only rebuild the list. Receiving a reward passes it to
 * PlayerData by reward type, completes the mission, refreshes the new-mission flag and rebuilds
 * the list. Choosing a tab sets the type from the toggle's name and rebuilds.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

// 미션 창 (Prefab/Quest/Quest)
public class MissionManager : MonoBehaviour
{
	public CUIListView m_ListView = null;

	private ObscuredString m_Type = "D";
	private List<Quest> m_QuestList;
	private ObscuredBool m_ActiveObj = false;

	void OnEnable()
	{
		if (m_ActiveObj)
		{
			m_ListView.Reset();
		}
		else
		{
			m_ActiveObj = true;
			m_ListView.OnUpdateItem += OnUpdateItem;
			m_ListView.OnGetItemCount += delegate()
			{
				// Reloaded on each count request, before the cells are updated, so every cell
				// reads the same list the count came from.
				m_QuestList = GameDataManager.GetUserQuestByType(m_Type);
				return m_QuestList.Count;
			};
			m_ListView.Init();
		}
	}

	private void OnUpdateItem(int idx, GameObject obj)
	{
		MissionItem cell = obj.GetComponent<MissionItem>();
		cell.SetData(idx, m_Type, m_QuestList, OnReceive);
	}

	// 보상 지급 후 미션 완료
	private void OnReceive(ObscuredInt no, ObscuredString type)
	{
		Quest quest = GameDataManager.GetUserQuestByNo(type, no);

		// Any other reward type pays nothing, yet the mission is still completed below.
		switch (quest.R_TYPE.ToString())
		{
			case "D": //다이아
				CSingleton<PlayerData>.Instance.SetDia(quest.R_CNT);
				break;

			case "H": //명예
				CSingleton<PlayerData>.Instance.Honor += (int)quest.R_CNT;
				break;

			case "P": //자속
				CSingleton<PlayerData>.Instance.MagicPowder += (int)quest.R_CNT;
				IdleGameManager.Instance.ResetPowderCnt();
				break;

			case "LC": //촉매
				CSingleton<PlayerData>.Instance.PlusCatal(0, quest.R_CNT, true);
				break;

			case "MC":
				CSingleton<PlayerData>.Instance.PlusCatal(1, quest.R_CNT, true);
				break;

			case "HC":
				CSingleton<PlayerData>.Instance.PlusCatal(2, quest.R_CNT, true);
				break;
		}

		GameDataManager.CompleteMission(no, type);
		IdleGameManager.Instance.SetMissionNew(CSingleton<DataManager>.Instance.CheckMissionData());

		m_ListView.Reset();
	}

	// 탭 토글 (이름 : 미션 타입)
	public void OnClickTab()
	{
		if (!UIToggle.current.value)
			return;

		SoundGM.Instance.CallSound_1();

		m_Type = UIToggle.current.name;
		m_ListView.Reset();
	}

	public void OnClickCloseBtn()
	{
		IdleGameManager.Instance.CloseMission();
	}
}
