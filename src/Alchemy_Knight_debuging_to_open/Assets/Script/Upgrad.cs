/*
 * Switches between five upgrade panels so that only one is visible at a time. Each public Tap_
 * method turns its own panel on and the other four off. All five are set on every call, so the
 * result never depends on which panel was showing before.
 */
using UnityEngine;

public class Upgrad : MonoBehaviour
{
    /// <summary>
    /// All five references must be assigned in the Inspector, because every Tap_ method calls
    /// SetActive on each of them.
    /// </summary>
    [SerializeField] private GameObject Upgrade_knight;
    [SerializeField] private GameObject Upgrade_archer;
    [SerializeField] private GameObject Upgrade_wizard;
    [SerializeField] private GameObject Upgrade_assassin;
    [SerializeField] private GameObject Upgrade_doctor;

    /// <summary>
    /// Shows only the knight panel. The other Tap_ methods follow the same pattern for their own
    /// panel.
    /// </summary>
    public void Tap_Knight()
    {
        Upgrade_knight.SetActive(true);
        Upgrade_archer.SetActive(false);
        Upgrade_wizard.SetActive(false);
        Upgrade_assassin.SetActive(false);
        Upgrade_doctor.SetActive(false);
    }

    public void Tap_Archer()
    {
        Upgrade_knight.SetActive(false);
        Upgrade_archer.SetActive(true);
        Upgrade_wizard.SetActive(false);
        Upgrade_assassin.SetActive(false);
        Upgrade_doctor.SetActive(false);
    }

    public void Tap_Wizard()
    {
        Upgrade_knight.SetActive(false);
        Upgrade_archer.SetActive(false);
        Upgrade_wizard.SetActive(true);
        Upgrade_assassin.SetActive(false);
        Upgrade_doctor.SetActive(false);
    }

    public void Tap_Assassin()
    {
        Upgrade_knight.SetActive(false);
        Upgrade_archer.SetActive(false);
        Upgrade_wizard.SetActive(false);
        Upgrade_assassin.SetActive(true);
        Upgrade_doctor.SetActive(false);
    }
    public void Tap_Doctor()
    {
        Upgrade_knight.SetActive(false);
        Upgrade_archer.SetActive(false);
        Upgrade_wizard.SetActive(false);
        Upgrade_assassin.SetActive(false);
        Upgrade_doctor.SetActive(true);
    }
}
