/*
 * Plays a pet's walk and skill animations through its Animator. PetSkill also moves the pet back
 * on the local z axis for two seconds and then returns it, unless the inspector flag blocks that
 * move.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Petcontroll : MonoBehaviour
{
    private Animator ani;

    /// <summary>
    /// When true, ZposInOut returns at once, so skills on this pet play without the move back and
    /// forth.
    /// </summary>
    [SerializeField]
    private ObscuredBool _Flag = false;

    private Vector3 vec3_pos = new Vector3(0f, 0f, 0f);

    // Use this for initialization
    void Start ()
    {
        ani = GetComponent<Animator>();
	}
	
	/// <summary>
	/// Fetches the Animator on first use, so PetWalk and PetSkill work even if called before Start.
	/// </summary>
	Animator returnAni () {

        if (ani == null)
        {
            ani = GetComponent<Animator>();
        }

        return ani;
	}

    public void PetWalk(ObscuredBool flag)
    {
        if (flag == true)
        {
            returnAni().SetBool("walk", true);
        }
        else
        {
            returnAni().SetBool("walk", false);
        }
    }
    

    public void PetSkill()
    {
        returnAni().SetTrigger("skill");
        StartCoroutine(C_timer());
    }

    IEnumerator C_timer()
    {
        // Moves the pet to z -2.9, waits two seconds, then sets z to 0.1; x and y keep their
        // values.
        ZposInOut(true);
        yield return new WaitForSeconds(2f);
        ZposInOut(false);
    }

    //뒤로 뺐다가 다시 앞으로 옴.
    void ZposInOut(bool flag)
    {
        if (_Flag == true)
        {
            return;
        }

        vec3_pos = this.gameObject.transform.localPosition;

        if (flag == true)
        {
            vec3_pos.z = -2.9f;
            this.gameObject.transform.localPosition = vec3_pos;
        }
        else
        {
            vec3_pos.z = 0.1f;
            this.gameObject.transform.localPosition = vec3_pos;
        }

    }

    /// <summary>
    /// Fires the same skill trigger as PetSkill but without the z move, reading the field that
    /// Start or returnAni sets.
    /// </summary>
    public void PetSkill2()
    {
        ani.SetTrigger("skill");
    }
}
