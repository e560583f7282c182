/*
 * Each frame moves this object to follow TargetOBJ in one of four modes, chosen by serialized
 * flags checked in the order Talkbox, shield, AssPaticle, then a default.
 */
using UnityEngine;

public class Charfollow : MonoBehaviour
{
    [SerializeField]
    private bool AssPaticle;

    [SerializeField]
    private bool Talkbox;

    [SerializeField]
    private bool shield;
    [SerializeField]
    GameObject TargetOBJ;

    Vector3 vec3_pos;
    [SerializeField]
    private float value;

    [SerializeField]
    private float Posy;
    // Update is called once per frame
    void Update()
    {
        if (Talkbox)
        {
            // A talk box whose local y drops below zero is hidden, and because Update stops on
            // inactive objects it stops following.
            if(this.gameObject.transform.localPosition.y < 0)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                // Maps the target from its own layer's camera into the UI camera (world to
                // viewport, then viewport to world) and raises it 0.15 units.
                Camera HeroCam = NGUITools.FindCameraForLayer(TargetOBJ.layer);
                Camera UICam = NGUITools.FindCameraForLayer(this.gameObject.layer);

                Vector2 vec2_pos = UICam.ViewportToWorldPoint(HeroCam.WorldToViewportPoint(TargetOBJ.transform.position));
                this.gameObject.transform.position = new Vector2(vec2_pos.x, vec2_pos.y + 0.15f);
            }
        }
        else if (shield)
        {
            // Both axes are offset from the target, by value on x and Posy on y.
            vec3_pos = this.gameObject.transform.position;
            vec3_pos.x = TargetOBJ.transform.position.x + value;
            vec3_pos.y = TargetOBJ.transform.position.y + Posy;

            this.gameObject.transform.position = vec3_pos;
        }
        else if (AssPaticle)
        {
            // x follows with offset value, while y copies the target only when the target is below
            // zero and otherwise keeps its current value. The default branch applies the same
            // rule.
            vec3_pos = this.gameObject.transform.position;
            vec3_pos.x = TargetOBJ.transform.position.x + value;

            if(TargetOBJ.transform.position.y < 0)
                vec3_pos.y = TargetOBJ.transform.position.y;

            this.gameObject.transform.position = vec3_pos;
        }
        else
        {
            vec3_pos = this.gameObject.transform.position;
            vec3_pos.x = TargetOBJ.transform.position.x + value;

            if (TargetOBJ.transform.position.y < 0)
                vec3_pos.y = TargetOBJ.transform.position.y;

            this.gameObject.transform.position = vec3_pos;
        }
    }
}
