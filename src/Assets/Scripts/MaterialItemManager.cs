/*
 * Shows one material or catalyst slot with its icon, owned count, selection ring and a lock
 * toggle. The lock state is saved in ObscuredPrefs under "material_lock_" plus the slot index.
 * SetData must run first, because it stores the index and the callbacks that the item and lock
 * buttons later report back to.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MaterialItemManager : MonoBehaviour 
{

	public UISprite m_RingImage;
	public UISprite m_IconImage;
	public UILabel m_CntLabel;
	public GameObject[] m_LockObj;

	private System.Action<ObscuredInt> m_ItemAction;
	private System.Action<ObscuredInt> m_LockAction;
	private ObscuredInt m_SelectedIdx = 0;

	public void SetData( List<Materials> list, ObscuredInt idx, System.Action< ObscuredInt > item_action, System.Action< ObscuredInt > lock_action, ObscuredInt ring_idx )
	{
		m_SelectedIdx = idx;

		// A null callback keeps the one stored by an earlier SetData call.
		if(item_action != null)
		{
			m_ItemAction = item_action;
		}

		if(lock_action != null)
		{
			m_LockAction = lock_action;
		}

		if(ring_idx == idx)
		{
			m_RingImage.gameObject.SetActive(true);
		}

		else
		{
			m_RingImage.gameObject.SetActive(false);
		}

		ObscuredString lock_key = CSingleton<StringManager>.Instance.Concat( "material_lock_", idx.ToString() );

		// m_LockObj needs two entries: entry 0 shows when the stored flag is true, entry 1 when it
		// is false.
		m_LockObj[0].SetActive( ObscuredPrefs.GetBool(lock_key) == true ? true : false );
		m_LockObj[1].SetActive( ObscuredPrefs.GetBool(lock_key) == true ? false : true );

		Materials temp_mat = list[(int)idx];

		m_IconImage.spriteName = temp_mat.IMAGE;
		m_IconImage.MakePixelPerfect();

		// Indices below 38 read m_Material through ExecReturnIdx; from 38 up they read m_Catal
		// directly, so idx 40 shows m_Catal[2].
		if(idx < 38)
		{
			ObscuredInt temp_cnt = CSingleton<PlayerData>.Instance.m_Material[(int)CSingleton<DataManager>.Instance.ExecReturnIdx(idx)];
			m_CntLabel.text = CSingleton<StringManager>.Instance.AddComma((int)temp_cnt);
		}

		else
		{
			m_CntLabel.text = CSingleton<StringManager>.Instance.AddComma( (int)CSingleton<PlayerData>.Instance.m_Catal[(int)(idx - 38)] );
		}
	}

	public void OnClickItemBtn()
	{
		if(m_ItemAction != null)
		{
			m_ItemAction( m_SelectedIdx );
		}
	}

	public void OnClickLockBtn()
	{
		ObscuredString lock_key = CSingleton<StringManager>.Instance.Concat( "material_lock_", m_SelectedIdx.ToString() );

		ObscuredBool temp_flag = ObscuredPrefs.GetBool(lock_key);

		// The visuals are flipped from the old flag before the inverted flag is saved, matching
		// what SetData would show for the new value; the lock callback then receives the slot
		// index.
		m_LockObj[0].SetActive( temp_flag == true ? false : true );
		m_LockObj[1].SetActive( temp_flag == true ? true : false );

		ObscuredPrefs.SetBool( lock_key, !temp_flag );

		if(m_LockAction != null)
		{
			m_LockAction( m_SelectedIdx );
		}
	}

}
