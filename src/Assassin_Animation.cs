/*
 * Shows two hit-effect children with a random look: Start caches the first two children, and each
 * _StartEffect call gives each one its own uniform scale in 0.5–1.5 and local x/y offset within
 * ±0.3, then activates it.
 */
using UnityEngine;

public class AttackS : MonoBehaviour
{
    GameObject[] attack_assasin = new GameObject[2];
    Vector2 vec2_size = new Vector2(0, 0);
    private Vector2 vec2_pos = new Vector2(0, 0);
    
    void Start ()
    {
        // GetChild needs at least two children, and _StartEffect reads these entries, so it must
        // not run before Start.
        attack_assasin[0] = transform.GetChild(0).gameObject;
        attack_assasin[1] = transform.GetChild(1).gameObject;
    }

    public void _StartEffect()
    {

        float size = Random.Range(0.5f, 1.5f);
        float ran_1 = Random.Range(-0.3f, 0.3f);
        float ran_2 = Random.Range(-0.3f, 0.3f);
        vec2_size.x = size;
        vec2_size.y = size;
        attack_assasin[0].transform.localScale = vec2_size;
        vec2_pos.x = ran_1;
        vec2_pos.y = ran_2;             
        attack_assasin[0].transform.localPosition = vec2_pos;
        attack_assasin[0].SetActive(true);

        size = Random.Range(0.5f, 1.5f);
        ran_1 = Random.Range(-0.3f, 0.3f);
        ran_2 = Random.Range(-0.3f, 0.3f);
        vec2_size.x = size;
        vec2_size.y = size;
        attack_assasin[1].transform.localScale = vec2_size;
        vec2_pos.x = ran_1;
        vec2_pos.y = ran_2;
        attack_assasin[1].transform.localPosition = vec2_pos;
        attack_assasin[1].SetActive(true);
    }
}
