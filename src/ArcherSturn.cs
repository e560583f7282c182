/*
 * Spins eight serialized objects about their own up axis every frame, the even-indexed ones at 550
 * and the odd-indexed ones at 750 degrees per second, all in the negative direction, scaled by
 * frame time.
 */
using UnityEngine;

public class ArcherSturn : MonoBehaviour {
    [SerializeField]
    private GameObject[] Child = new GameObject[8];
    void Update ()
    {
        Child[0].transform.Rotate(Vector3.up * -550 * Time.deltaTime);
        Child[1].transform.Rotate(Vector3.up * -750 * Time.deltaTime);
        Child[2].transform.Rotate(Vector3.up * -550 * Time.deltaTime);
        Child[3].transform.Rotate(Vector3.up * -750 * Time.deltaTime);
        Child[4].transform.Rotate(Vector3.up * -550 * Time.deltaTime);
        Child[5].transform.Rotate(Vector3.up * -750 * Time.deltaTime);
        Child[6].transform.Rotate(Vector3.up * -550 * Time.deltaTime);
        Child[7].transform.Rotate(Vector3.up * -750 * Time.deltaTime);
    }
}
