/*
 * Deactivates this object after TeamSkillGM's Teamskill3Timer seconds, restarting the wait each
 * time it is enabled.
 */
using System.Collections;
using UnityEngine;

public class TeamskillActiveTimer : MonoBehaviour
{
    void OnEnable()
    {
        StartCoroutine(C_Timer());
    }

    IEnumerator C_Timer()
    {
        yield return new WaitForSeconds(TeamSkillGM.Instance.Teamskill3Timer);
        this.gameObject.SetActive(false);
    }
}
