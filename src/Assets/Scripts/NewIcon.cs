/*
 * Shows a marker on the first child object once, when the player's current stage equals the
 * configured unlock stage, and stores that fact in ObscuredPrefs under StoreName so later calls
 * return at once. NewiconOn also raises a weapon or pet notice through MemoryPool and sets a tip
 * number for certain stages. NewiconOff hides the marker again on every second call after a stage
 * match.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Newicon : MonoBehaviour
{
    [SerializeField]
    private ObscuredInt UnlockStage = 0;
    [SerializeField]
    private ObscuredString StoreName = string.Empty;
    [SerializeField]
    private ObscuredString WPS = string.Empty;
    /// <summary>
    /// Set on a stage match and never cleared, so NewiconOff keeps counting from then on.
    /// </summary>
    private ObscuredBool flag = false;
    private ObscuredInt cnt = 0;

    public void NewiconOn()
    {

        // Once the key is stored, this component never shows the marker again.
        if (ObscuredPrefs.GetBool(StoreName))
            return;

        if(UnlockStage == CSingleton<PlayerData>.Instance.Stage)
        {
            // Set before the pet checks, so an early return below still lets NewiconOff count.
            flag = true;

            // At this stage, a pet whose PlayerData field is 1 suppresses the marker and leaves
            // the key unset, so the check runs again on the next call.
            if(UnlockStage == 201)
            {
                if(StoreName == "KP1")
                {
                    if (CSingleton<PlayerData>.Instance.KPet == 1)
                        return;
                }
                if (StoreName == "SP1")
                {
                    if (CSingleton<PlayerData>.Instance.SPet == 1)
                        return;
                }
                if (StoreName == "AP1")
                {
                    if (CSingleton<PlayerData>.Instance.APet == 1)
                        return;
                }
                if (StoreName == "WP1")
                {
                    if (CSingleton<PlayerData>.Instance.WPet == 1)
                        return;
                }
                if (StoreName == "DP1")
                {
                    if (CSingleton<PlayerData>.Instance.DPet == 1)
                        return;
                }
            }

            this.transform.GetChild(0).gameObject.SetActive(true);

            if(WPS == "W")
            {
                MemoryPool.Instance.NewIconWeapon(true);
           
                // Maps the unlock stage to a tip number, e.g. 111 gives 2; any other stage leaves
                // TipWeaponNum unchanged.
                if(UnlockStage == 41)
                {
                    CSingleton<PlayerData>.Instance.TipWeaponNum = 1;
                }
                else  if (UnlockStage == 111)
                {
                    CSingleton<PlayerData>.Instance.TipWeaponNum = 2;
                }
                else if(UnlockStage == 191)
                {
                    CSingleton<PlayerData>.Instance.TipWeaponNum = 3;
                }
                else if (UnlockStage == 281)
                {
                    CSingleton<PlayerData>.Instance.TipWeaponNum = 4;
                }
                else if (UnlockStage == 381)
                {
                    CSingleton<PlayerData>.Instance.TipWeaponNum = 5;
                }
                else if (UnlockStage == 491)
                {
                    CSingleton<PlayerData>.Instance.TipWeaponNum = 6;
                }
                else if (UnlockStage == 611)
                {
                    CSingleton<PlayerData>.Instance.TipWeaponNum = 7;
                }

            }
            else if (WPS == "P")
            {
                MemoryPool.Instance.NewIconPet(true);
                if(UnlockStage == 431)
                {
                    CSingleton<PlayerData>.Instance.TipPetNum = 1;
                }
                else if (UnlockStage == 801)
                {
                    CSingleton<PlayerData>.Instance.TipPetNum = 2;
                }
            }


            // Written only after a stage match, which makes the marker one-shot.
            ObscuredPrefs.SetBool(StoreName, true);
        }      
    }

    public void NewiconOff()
    {
        if (flag)
        {
            cnt += 1;

            // The first call leaves the marker and the second hides it, then the counter restarts,
            // so calls 2, 4, 6 and so on hide it.
            if(cnt == 2)
            {
                this.transform.GetChild(0).gameObject.SetActive(false);
                cnt = 0;
                if (WPS == "W")
                {
                    MemoryPool.Instance.NewIconWeapon(false);
                }
                else if (WPS == "P")
                {
                    MemoryPool.Instance.NewIconPet(false);
                }
                else if (WPS == "R")
                {
                    MemoryPool.Instance.NewIconRliec(false);
                }
            }
        }
    }
}
