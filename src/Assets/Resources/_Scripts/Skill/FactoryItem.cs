/*
 * Shows the localized sword name for one factory entry on its label, chosen by the serialized
 * grade letter and a one-based number. The lookup runs once in Start and goes through
 * SwordDataManager and then StringManager.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class FactoryItem : MonoBehaviour
{
    [SerializeField] UILabel Label_Name;

    [SerializeField] ObscuredString Class = string.Empty;
    [SerializeField] ObscuredInt Num      = 0;

    void Start()
    {
        // Only K, S, A, W and D set the label, and any other Class leaves it unchanged. Num is
        // one-based, so Num 3 asks for sword index 2 of that grade.
        if(Class == "K")
        {
            Label_Name.text = CSingleton<StringManager>.Instance.GetString(CSingleton<SwordDataManager>.Instance.GetSwordName("K", Num - 1));
        }
        else if(Class == "S")
        {
            Label_Name.text = CSingleton<StringManager>.Instance.GetString(CSingleton<SwordDataManager>.Instance.GetSwordName("S", Num - 1));
        }
        else if(Class == "A")
        {
            Label_Name.text = CSingleton<StringManager>.Instance.GetString(CSingleton<SwordDataManager>.Instance.GetSwordName("A", Num - 1));
        }
        else if(Class == "W")
        {
            Label_Name.text = CSingleton<StringManager>.Instance.GetString(CSingleton<SwordDataManager>.Instance.GetSwordName("W", Num - 1));
        }
        else if(Class == "D")
        {
            Label_Name.text = CSingleton<StringManager>.Instance.GetString(CSingleton<SwordDataManager>.Instance.GetSwordName("D", Num - 1));
        }
    }
}
