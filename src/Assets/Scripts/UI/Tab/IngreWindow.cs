/*
 * Switches between two tabs, each handler playing a click sound and showing the marker and panel
 * at one index while hiding the other pair.
 */
using UnityEngine;

public class IngreWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject[] Tap = null;

    [SerializeField]
    private GameObject[] Child = null;

    //Buttaon
    public void Tap1()
    {
        SoundGM.Instance.CallSound_1();

        Tap[0].SetActive(true);
        Tap[1].SetActive(false);
        Child[0].SetActive(true);
        Child[1].SetActive(false);
    }

    public void Tap2()
    {
        SoundGM.Instance.CallSound_1();

        Tap[0].SetActive(false);
        Tap[1].SetActive(true);
        Child[0].SetActive(false);
        Child[1].SetActive(true);
    }
}
