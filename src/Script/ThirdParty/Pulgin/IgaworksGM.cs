/*
 * Plays a sound and opens the TnkAd offer list, routing events to TNKhandle.
 */
using UnityEngine;

public class IgaworksGM : MonoBehaviour {
	public void TNK()
	{
		SoundGM.Instance.CallSound_1();
		TnkAd.Plugin.Instance.popupAdList(CSingleton<StringManager>.Instance.GetString ("str_free_get_honor"), "TNKhandle");
	}
}
