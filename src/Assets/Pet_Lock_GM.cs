/*
 * Hides a lock overlay once the player owns a pet of the class set in the inspector. Start runs
 * Setting once, and it can be called again after a pet is obtained.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class PetLockGM : MonoBehaviour
{
    [SerializeField]
    private string Class = string.Empty;

	// Use this for initialization
	void Start ()
    {
        Setting();
	}
	
    public void Setting()
    {
        // Class must be one of "K", "S", "A", "W" or "D"; any other value leaves the overlay as it
        // is. The object is only ever hidden here, never shown again.
        if (Class == "K")
        {
            if (PlayerData.Instance.KPet > 0)
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (Class == "S")
        {
            if (PlayerData.Instance.SPet > 0)
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (Class == "A")
        {
            if (PlayerData.Instance.APet > 0)
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (Class == "W")
        {
            if (PlayerData.Instance.WPet > 0)
            {
                this.gameObject.SetActive(false);
            }
        }
        else if (Class == "D")
        {
            if (PlayerData.Instance.DPet > 0)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
