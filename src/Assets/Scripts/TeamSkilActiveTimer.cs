using System.Collections;
using UnityEngine;

public class TeamskillActiveTimer : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(C_Timer());
    }

    IEnumerator C_Timer()
    {
        yield return new WaitForSeconds(TeamSkillGM.Instance.Teamskill3Timer);
        this.gameObject.SetActive(false);
    }
}
