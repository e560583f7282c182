/*
 * Turns its object's own active flag off whenever it is disabled.
 */
using UnityEngine;

public class New_icon : MonoBehaviour {

	void OnDisable()
	{
		
		gameObject.SetActive(false);
	}
	

}
