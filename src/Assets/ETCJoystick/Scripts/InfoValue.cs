/*
 * Plain data holder for stat values, stored as obscured types that keep each number encoded in
 * memory rather than raw.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class InfoValue
{
    public ObscuredDouble TotalAP;
    public ObscuredDouble TotalHP;
    public ObscuredDouble NormalAP;
    public ObscuredDouble Sword;
    public ObscuredDouble NormalHP;
    public ObscuredDouble Armor;
    public ObscuredDouble Passive;
    public ObscuredDouble Relic;
    public ObscuredDouble Acc;

    /// <summary>
    /// This class has no logic, so these floats are never kept in step with the matching doubles
    /// above.
    /// </summary>
    public ObscuredFloat _sword, _armor, _passive, _relic, _acc;
}
