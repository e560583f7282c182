/*
 * Grants an idle login reward: Onchild compares server time with the stored last-claim time and,
 * once at least Targettime has passed, opens the panel with gold scaled by elapsed intervals.
 * Click_LoginReward then pays that gold, stamps the claim time and starts the coin effect. Onchild
 * must run first, since TempGold is only computed there.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoginReward : MonoBehaviour {
	[SerializeField] GameObject[] child;
	[SerializeField] GameObject[] MovePoint;
	[SerializeField] GameObject[] Coin;
	[SerializeField] UILabel[] Label_gold;
	[SerializeField] GameObject m_Btn;
	ObscuredDouble TempGold;
	ObscuredInt Targettime = 300;
	private BossGoldValue BGV = new BossGoldValue();


	public void Onchild(){
		ObscuredInt CTime = CSingleton <ServerSource>.Instance.GetIntTime();
		ObscuredInt LRw = CSingleton<PlayerData>.Instance.LoginReward;
		ObscuredInt result = CTime - LRw;
		// Below one interval the panel stays closed and TempGold keeps its old value.
		if (result < Targettime) {
			return;
		}
		child[0].SetActive(true);	
		if(!m_Btn.gameObject.GetComponent<Collider>().enabled){
			m_Btn.gameObject.GetComponent<Collider>().enabled = true;
		}

		// A difference of 950 gives 950/300 = 3 intervals, so TempGold is three times LoginGold;
		// the count is capped at 144.
		result = result / Targettime;
		if(result > 144)
		{
			result = 144;
		}
		TempGold = BGV.LoginGold () * result;
		ABCPrint AC = new ABCPrint ();
		Label_gold[0].text = AC.Calcul (TempGold);
		Label_gold[1].text = Label_gold[0].text;
	}

	public void Click_LoginReward(){
		CSingleton <PlayerData>.Instance.SetGold(TempGold);
		// Resets the baseline, so the next Onchild measures from this claim.
		CSingleton <PlayerData>.Instance.LoginReward = CSingleton <ServerSource>.Instance.GetIntTime();
		GoMove();
		child[0].SetActive(false);
	}

	void GoMove(){
		Vector3 pos;
		pos = new Vector3();
		// Coin is indexed alongside MovePoint, so it needs at least as many entries.
		for(int i = 0;i<  MovePoint.Length;i++){
			MovePoint[i].SetActive(true);
			Coin[i].SetActive(true);
			pos.x = UnityEngine.Random.Range(-600,600);
			pos.y = UnityEngine.Random.Range(-600,600);
			MovePoint[i].transform.localPosition = pos;
		}
		Label_gold[1].gameObject.SetActive(true);
	}
}
