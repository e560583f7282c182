/*
 * Switches an item button between display states by turning the State1 to State4 objects on and
 * off and by setting the UILabel text on State2 or State3. Callers choose a state through one of
 * the BtnState_ methods. Each turns on what it needs and hides some of the rest. PetNoDia and
 * WeaponNoMoney control the two optional overlays, ActiveFalse and UpgradeLock.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class itemBtnState : MonoBehaviour {

    public GameObject State1;
    public GameObject State2;
    public GameObject State3;
    public GameObject State4;
    [SerializeField] private GameObject ActiveFalse = null;
    [SerializeField] private GameObject UpgradeLock = null;


    /// <summary>
    /// Shows only State1 among the first three states. State4 and the overlays keep their current
    /// visibility.
    /// </summary>
    public void BtnState_6()
    {
        State1.SetActive(true);
        State2.SetActive(false);
        State3.SetActive(false);

    }

    /// <summary>
    /// Only this method and BtnState_8 check ActiveFalse and State4 for null, so they also work on
    /// buttons where those are left unassigned.
    /// </summary>
    public void BtnState_7()
    {
        State1.SetActive(false);
        State2.SetActive(true);
        WeaponNoMoney(false);
        State3.SetActive(false);

        if (ActiveFalse != null)
        {
            ActiveFalse.SetActive(false);
        }

        if (State4 != null)
        {
            State4.SetActive(false);
        }
    }

    public void BtnState_8()
    {
        State1.SetActive(false);
        State2.SetActive(false);
        State3.SetActive(true);

        if (ActiveFalse != null)
        {
            ActiveFalse.SetActive(false);
        }

        if (State4 != null)
        {
            State4.SetActive(false);
        }
    }

    /// <summary>
    /// Sets one of two fixed label texts on State3, chosen by whether the item is currently
    /// selected.
    /// </summary>
    public void Selet(ObscuredBool _flag)
    {
        if (_flag)
        {
            State3.GetComponent<UILabel>().text = "장착중";
        }
        else
        {
            State3.GetComponent<UILabel>().text = "장착";
        }
    }

    /// <summary>
    /// Shows State2 with the diamond cost as its text and clears the upgrade lock.
    /// </summary>
    public void BtnState_1(ObscuredInt _dia)
    {
        State1.SetActive(false);
        State2.SetActive(true);
        WeaponNoMoney(false);
        State3.SetActive(false);
        State2.GetComponent<UILabel>().text = _dia.ToString();

    }

    public void BtnState_2()
    {
        State4.SetActive(true);
    }

    /// <summary>
    /// Shows State3 with the gold amount formatted by Weapon.abcprint.Calcul.
    /// </summary>
    public void BtnState_3(ObscuredDouble _gold)
    {
        State1.SetActive(false);
        State2.SetActive(false);
        State3.SetActive(true);
        State3.GetComponent<UILabel>().text = Weapon.abcprint.Calcul(_gold);
    }

    public void BtnState_4()
    {
        State1.SetActive(true);
        State2.SetActive(false);
    }

    /// <summary>
    /// At max level State4 replaces State2; otherwise State2 shows and the upgrade lock is cleared.
    /// In both cases State3 gets str.
    /// </summary>
    public void BtnState_5(ObscuredString str, ObscuredBool _max)
    {
        if (!_max)
        {
            State1.SetActive(false);
            State2.SetActive(true);
            WeaponNoMoney(false);
            State4.SetActive(false);
        }
        else 
        {
            State1.SetActive(false);
            State2.SetActive(false);
            State4.SetActive(true);
        }

        State3.GetComponent<UILabel>().text = str;
    }


    public void PetNoDia(ObscuredBool _flag)
    {
        if (_flag)
        {
            ActiveFalse.SetActive(true);
        }
        else
        {
            ActiveFalse.SetActive(false);
        }
    }

    public void WeaponNoMoney(ObscuredBool _flag)
    {
        // Buttons without an UpgradeLock skip this, so shared states can call it on any button.
        if (UpgradeLock == null) return;
        if (_flag)
        {
            UpgradeLock.SetActive(true);
        }
        else
        {
            UpgradeLock.SetActive(false);
        }
    }
}
