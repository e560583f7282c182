/*
 * Fills one material-combine cell's icon, scale, count label and position, all chosen by idx.
 * Indexes 0 to 22 use a material image from the list, 23 the jewel, 24 the trophy, and 25 or
 * higher the coin.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// 문서 : 재료 합성기 셀 매니저.
/// </summary>
public class MaterialCombineCellManager : MonoBehaviour {

	#region 필드 (Field)

	public UISprite									m_ImageIcon;		/// 재료 이미지 아이콘.

	public UILabel									m_CntLabel;			/// 재료 갯수 라벨.

	#endregion 필드 끝

	public void SetData(List<Materials> list, ObscuredInt idx, ObscuredInt cnt, ObscuredDouble gold) {
		// Index 23 skips MakePixelPerfect; its scale is set to 1 further down.
		if(idx == 23) {
			m_ImageIcon.spriteName = "material_jewel";
		} else {
			if(idx < 24) {
				Materials material = list[idx];
				m_ImageIcon.spriteName = material.IMAGE;
			} else if(idx < 25) {
				m_ImageIcon.spriteName = "DB_trophy";
			} else {
				m_ImageIcon.spriteName = "coin_icon";
			}

			m_ImageIcon.MakePixelPerfect();
		}

		if(idx == 25) {

			m_ImageIcon.transform.localScale = new Vector2(2,2);

		} else if(idx == 24) {
			m_ImageIcon.transform.localScale = new Vector2(1.2f,1.2f);

		} else if(idx == 23) {
			m_ImageIcon.transform.localScale = new Vector2(1,1);
		}

		// A count of zero or less darkens the icon and blanks the label. Otherwise index 23 shows
		// the count ×100 and index 24 shows it ×10, so cnt 3 at 24 shows "30".
		if(cnt <= 0) {
			m_ImageIcon.color = Color.black;
			m_CntLabel.text = string.Empty;
		} else {
			m_ImageIcon.color = Color.white;
			m_CntLabel.text = cnt.ToString();

			if(idx == 23){
				m_CntLabel.text = (cnt * 100).ToString();
			}
			else if(idx == 24) {
				m_CntLabel.text = (cnt * 10).ToString();
			}
		}

		if(idx == 25) {
			// For index 25 the gold text replaces the label even when cnt is zero or less.
			m_CntLabel.text = IdleGameManager.Instance.abcprint.Calcul(gold);
		}

		if(idx == 24) {
			// Only the trophy icon is offset; every other icon is recentred.
			m_ImageIcon.transform.localPosition = new Vector3(-4.5f,5,0);
		} else {
			m_ImageIcon.transform.localPosition = Vector3.zero;
		}

	}
}
