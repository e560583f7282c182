/*
 * Runs a two-item consent screen: m_GreenV[1] and m_GreenV[2] are the item marks, m_GreenV[0] the
 * all-agreed mark, and m_Lock shows until both items are on. Btn_Start calls the callback from
 * Set_CallBack only while all-agreed is active, then sets the promise flag and hides the screen.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Promise : MonoBehaviour {
	public GameObject[] m_GreenV;
	System.Action m_BtnCallback;

	public GameObject m_Lock;

	void Start() {
		m_Lock.SetActive (true);
		}
	public void Btn_Allagree() {
		// The all-agreed mark decides the direction: off turns every mark on and unlocks, on turns
		// every mark off and locks.
		bool allOn = m_GreenV [0].activeSelf;
		for (int i = 0; i < m_GreenV.Length; i++) {
			if (!allOn) {
				m_GreenV [i].SetActive (true);
				m_Lock.SetActive (false);
			} else {
				m_GreenV [i].SetActive (false);
				m_Lock.SetActive (true);
			}
		}
	}

	public void Btn_Agree1() {
		// Turning an item on completes consent only if the other is already on; turning it off
		// clears all-agreed and relocks.
		if (!m_GreenV [1].activeSelf) {
			m_GreenV [1].SetActive (true);
			if (m_GreenV [2].activeSelf) {
				m_Lock.SetActive (false);
				m_GreenV [0].SetActive (true);
			}
		} else {
			m_GreenV [1].SetActive (false);
			m_Lock.SetActive (true);
			m_GreenV [0].SetActive (false);
		}
	}
	public void Btn_Agree2() {
		if (!m_GreenV [2].activeSelf) {
			m_GreenV [2].SetActive (true);
			if (m_GreenV [1].activeSelf) {
				m_Lock.SetActive (false);
				m_GreenV [0].SetActive (true);
			}
		} else {
			m_GreenV [2].SetActive (false);
			m_Lock.SetActive (true);
			m_GreenV [0].SetActive (false);
		}
	}

	public void GameRule(){
		// ** KR : 게임 이용 약관 **
		Application.OpenURL("https://community.example/forum/565330");
	}

	public void PrivateData(){
		// ** KR : 개인정보 취급 방침 **
		Application.OpenURL("https://community.example/forum/565333");
	}

	public void Set_CallBack(System.Action callback)
	{
		m_BtnCallback = callback;
	}

	public void Btn_Start(){
		// With no registered callback the button does nothing, even with full consent.
		if (m_GreenV [0].activeSelf && m_BtnCallback != null) {
			CSingleton <PlayerData>.Instance.m_PromiseFlag =  (ObscuredInt)1;
			m_BtnCallback ();
			gameObject.SetActive (false);
		}
	}
}
