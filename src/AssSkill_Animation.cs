/*
 * Hides this object either after firing the "end" animator trigger and waiting 0.2 scaled seconds
 * (End) or at once (EndNow); both pass false to SoundGM's skill-hit sound.
 */
using UnityEngine;
using System.Collections;

public class AssSkill : MonoBehaviour {
    Animator ani;

    void Awake()
    {
        ani = GetComponent<Animator>();
    }

	public void End()
    {
        StartCoroutine(C_timer());
    }

    IEnumerator C_timer()
    {
        ani.SetTrigger("end");
        SoundGM.Instance.CallSkillHit_S(false);
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }

    public void EndNow()
    {
        gameObject.SetActive(false);
        SoundGM.Instance.CallSkillHit_S(false);
    }
}
