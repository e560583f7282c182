using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 문서 : 캐릭터 장착 리스트 셀. 방어구(A) / 무기(S), 일반(COMMON-직업lv단계) 또는 코스튬(COSTUME-, 비트).
/// </summary>
public class CharacterEquipCellManager : MonoBehaviour
{
	[SerializeField] UISprite m_Icon;
	[SerializeField] GameObject m_Lock;		/// 미획득 표시.

	public void SetData(ObscuredString job, ObscuredInt lv, ObscuredString parts, int index)
	{
		string path = job;
		ObscuredBool armor = CSingleton<StringManager>.Instance.Compare(parts, "A");
		ObscuredBool have = false;
		PlayerData p = CSingleton<PlayerData>.Instance;

		if (path.StartsWith("COMMON-"))
		{
			// 일반 장비 : 스프라이트 이름 "Klv0" 의 직업, lv 는 단계 + 1
			ObscuredInt cur = 0;
			switch (path.Substring(7, 1))
			{
			case "K": cur = armor ? p.KWeaponLV : p.KSwordLV; break;
			case "S": cur = armor ? p.SWeaponLV : p.SSwordLV; break;
			case "A": cur = armor ? p.AWeaponLV : p.ASwordLV; break;
			case "W": cur = armor ? p.WWeaponLV : p.WSwordLV; break;
			case "D": cur = armor ? p.DWeaponLV : p.DSwordLV; break;
			}
			have = cur >= lv - 1;
		}
		else
		{
			// 코스튬 : 어느 직업이든 비트 보유
			ObscuredInt[] bits = armor
				? new ObscuredInt[] { p.CostumeK, p.CostumeS, p.CostumeA, p.CostumeW, p.CostumeD }
				: new ObscuredInt[] { p.CSwordK, p.CSwordS, p.CSwordA, p.CSwordW, p.CSwordD };
			for (int i = 0; i < bits.Length; i++)
			{
				if ((bits[i] & lv) == lv) have = true;
			}
		}

		m_Icon.spriteName = path.Substring(path.IndexOf('-') + 1);
		m_Icon.MakePixelPerfect();
		m_Lock.SetActive(!have);
	}
}
