/*
 * Jitters the main camera on request: both public calls go through Shake, which cancels any
 * running shake and starts C_Shake, with m_Origin holding the rest position shared across
 * overlapping shakes.
 */
using System.Collections;
using UnityEngine;

// 타격 / 팀 스킬 때 카메라 흔들기
public class CameraShake : MonoBehaviour
{
    private static CameraShake instance = null;
    public static CameraShake Instance
    {
        get { return instance; }
    }

    private bool m_Shaking = false;
    private Vector3 m_Origin;

    void Awake()
    {
        instance = this;
    }

    public void StartC_Shake()
    {
        Shake(0.2f, 0.05f);
    }

    public void StartC_Shake2()
    {
        Shake(0.5f, 0.12f);
    }

    private void Shake(float time, float power)
    {
        StopAllCoroutines();
        if (!m_Shaking)
        {
            // Capture the rest position only when idle, so a shake that interrupts another does
            // not record an already displaced position.
            m_Origin = Camera.main.transform.localPosition;
        }
        StartCoroutine(C_Shake(time, power));
    }

    IEnumerator C_Shake(float time, float power)
    {
        Transform cam = Camera.main.transform;
        m_Shaking = true;
        while (time > 0f)
        {
            cam.localPosition = m_Origin + new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0f);
            time -= Time.deltaTime;
            yield return null;
        }
        // Restore the rest position and clear the flag so the next Shake captures a fresh origin.
        cam.localPosition = m_Origin;
        m_Shaking = false;
    }
}
