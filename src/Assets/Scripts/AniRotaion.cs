/*
 * Spins the object about its Z axis at Speed degrees per real-time second, with Direction_Right
 * choosing the sign.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class AniRotaion : MonoBehaviour
{
    [SerializeField]
    ObscuredBool Direction_Right = false;

    [SerializeField]
    ObscuredFloat Speed = 0;

    ObscuredFloat StartTime = 0;
    ObscuredFloat second = 0;
    void Start()
    {
        StartTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        // Real time since startup ignores Time.timeScale, so the spin continues when timeScale is
        // zero.
        second = Time.realtimeSinceStartup - StartTime;
        StartTime = Time.realtimeSinceStartup;

        if (Direction_Right)
        {
            gameObject.transform.Rotate(0, 0, Speed * second);
        }
        else
        {
            gameObject.transform.Rotate(0, 0, -Speed * second);
        }
    }
}
