/*
 * Launches an arrow from a fixed local offset with random upward and rightward forces, spinning it
 * each frame until it enters a trigger. OnEnable resets its rotation and parks it below, then the
 * coroutine launches it; SkillArrow selects a steeper angle, more lift, less sideways push and
 * faster spin. On contact a normal arrow calls its attack effect, while a skill arrow deals a
 * fifth of the archer's skill damage, stuns the enemy and spawns effects; either way it
 * deactivates.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Throwarrow : MonoBehaviour
{
    [SerializeField]
    private bool SkillArrow;
    private Rigidbody m_Rigidbody;
    private readonly Vector3 vec3_pos = new Vector3(0.6f, 0.1f, -0.5f);


    void Awake()
    {
        m_Rigidbody = gameObject.GetComponent<Rigidbody>();
    }

    void OnEnable()
    {
        if (!SkillArrow)
        {
            gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 20);
        }
        else
        {
            gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 60);
        }

        gameObject.transform.localPosition = new Vector3(0, -100, 0);
        m_Rigidbody.isKinematic = true;
        StartCoroutine(C_Shout());
    }

    IEnumerator C_Shout()
    {
        m_Rigidbody.isKinematic = false;
        gameObject.transform.localPosition = vec3_pos;
        int UpRan = 0;
        int RightRan = 0;

        if (!SkillArrow)
        {
            // Integer Random.Range excludes its maximum, so lift here is 110 to 119.
            UpRan = UnityEngine.Random.Range(110, 120);
            RightRan = UnityEngine.Random.Range(150, 160);
        }
        else
        {
            UpRan = UnityEngine.Random.Range(150, 160);
            RightRan = UnityEngine.Random.Range(65, 75);
        }

        m_Rigidbody.AddForce(Vector3.up * UpRan);
        m_Rigidbody.AddForce(Vector3.right * RightRan);

        // Ends only when the object deactivates, which stops its coroutines.
        while (true)
        {
            if (!SkillArrow)
            {
                gameObject.transform.Rotate(Vector3.forward * -50 * Time.deltaTime);
            }
            else
            {
                gameObject.transform.Rotate(Vector3.forward * -110 * Time.deltaTime);
            }

            yield return null;
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (!SkillArrow)
        {
            MemoryPool.Instance.CallAttackA(this.transform);
        }
        else
        {
            SoundGM.Instance.CallSkillHit_Ab();
            MemoryPool.Instance.CallSkillAHit(transform);
            ObscuredDouble _dam = Enemy.Instance.archer.InitSkill();
            _dam *= 0.2f;
            Enemy.Instance.EnemyHit(_dam, false, false, true);
            MemoryPool.Instance.CallCoinEffect("A");
            Enemy.Instance.Stun();
        }

        gameObject.SetActive(false);
    }
}
