/*
 * Hides the first five IMg objects on Start and on each later Setting call, so IMg needs at least
 * five entries.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PassiveParent : MonoBehaviour {
	[SerializeField] GameObject[] IMg;
	[SerializeField] ObscuredString Class = string.Empty;
	void Start() {
		Setting ();
	}

	public void Setting()
	{
		IMg [0].SetActive(false);
		IMg [1].SetActive(false);
		IMg [2].SetActive(false);
		IMg [3].SetActive(false);
		IMg [4].SetActive(false);
	}
}
