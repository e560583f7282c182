/*
 * Moves the object to a set local Z once, time seconds after Start.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;

public class ActivePos : MonoBehaviour
{
    [SerializeField]
    float time;
    [SerializeField]
    float PosZ;

    void Start()
    {
        StartCoroutine(C_timer());
    }

    IEnumerator C_timer()
    {
        // X and Y are read before the wait, so X or Y moves made meanwhile are overwritten.
        Vector3 vec3_pos = gameObject.transform.localPosition;


        yield return new WaitForSeconds(time);

        vec3_pos.z = PosZ;

        gameObject.transform.localPosition = vec3_pos;


    }
}
