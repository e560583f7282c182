/*
 * On each enable, returns to the local position captured in Awake and slides right, starting at
 * speed 2 and slowing by temp per second down to a floor of 0.05.
 */
using UnityEngine;

public class DirectioinGM : MonoBehaviour {
    float time;
    Vector3 vec3_pos = new Vector3(0, 0, 0);
    [SerializeField]
    float speed = 1f;
    [SerializeField]
    float temp = 8f;

    private void Awake ()
    {
        vec3_pos = gameObject.transform.localPosition;
    }

    private void OnEnable () {
        time = 0f;
        speed = 2f;
        gameObject.transform.localPosition = vec3_pos;
    }

    private void Update ()
    {
        speed -= Time.deltaTime * temp;

        if (speed < 0.05f) {
            speed = 0.05f;
        }

        gameObject.transform.Translate ( Vector3.right * Time.deltaTime * speed);
    }
}
