/*
 * About half a second after Start, resets the first child's local position to the origin, once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaticleInit : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(C_Init());
    }

    IEnumerator C_Init()
    {
        yield return new WaitForSeconds(0.49f);
        transform.gameObject.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, 0);
    }
}
