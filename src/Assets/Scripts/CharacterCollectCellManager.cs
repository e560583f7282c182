using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 문서 : 캐릭터 도감 셀 (펫 P, 펫 스킨 PS, 유물 R, 고대 유물 AR, 전설 유물 LR, 악세사리 A).
/// </summary>
public class CharacterCollectCellManager : MonoBehaviour
{
	[SerializeField] UISprite m_Icon;
	[SerializeField] UILabel m_LvLabel;
	[SerializeField] GameObject m_Lock;		/// 미획득 표시.

	public void SetData(List<Dictionary<string, string>> list, int index)
	{
		Dictionary<string, string> data = list[index];
		ObscuredString type = data["type"];
		ObscuredInt step = CSingleton<StringManager>.Instance.StringToInteger(data["step"]);
		ObscuredInt lv = 0;
		ObscuredInt maxLv = 0;
		ObscuredBool have = false;

		switch ((string)type)
		{
		case "P":		// 펫 : 해당 직업 펫 레벨이 단계 이상
			have = PetLv(data["worker"]) >= step;
			break;
		case "PS":		// 펫 스킨 : 구매 여부
			have = step < CSingleton<DataManager>.Instance.m_PetShopList.Count && CSingleton<DataManager>.Instance.m_PetShopList[step] > 0;
			break;
		case "R":		// 유물 : step 은 유물 번호
			lv = RelicLv(step);
			maxLv = CSingleton<StringManager>.Instance.StringToInteger(data["maxLv"]);
			have = lv > 0;
			break;
		case "AR":
			lv = CSingleton<DataManager>.Instance.m_AncientLvList[step - 1];
			have = lv > 0;
			break;
		case "LR":
			lv = CSingleton<DataManager>.Instance.m_LegendLvList[step - 1];
			have = lv > 0;
			break;
		case "A":		// 악세사리 : step 은 보유 레벨
			lv = step;
			have = lv > 0;
			break;
		}

		m_Icon.spriteName = data["path"];
		m_Icon.MakePixelPerfect();
		m_Lock.SetActive(!have);

		if (!have || lv == 0)
			m_LvLabel.text = string.Empty;
		else if (maxLv > 0 && lv >= maxLv)
			m_LvLabel.text = "MAX";
		else
			m_LvLabel.text = CSingleton<StringManager>.Instance.Concat("Lv.", lv.ToString());
	}

	ObscuredInt PetLv(string worker)
	{
		PlayerData p = CSingleton<PlayerData>.Instance;
		switch (worker)
		{
		case "K": return p.KPet;
		case "S": return p.SPet;
		case "A": return p.APet;
		case "W": return p.WPet;
		default: return p.DPet;
		}
	}

	ObscuredInt RelicLv(ObscuredInt no)
	{
		if (no == 1) return CSingleton<PlayerData>.Instance.Relic1;
		if (no == 4) return CSingleton<PlayerData>.Instance.Relic4;
		if (no == 5) return CSingleton<PlayerData>.Instance.Relic5;

		RelicInfo info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(no);
		return info.PrintLv + info.Number;
	}
}
