/*
 * Keeps the particle system moving on unscaled time while time scale is near zero.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour
{
    void Update()
    {
        if (Time.timeScale < 0.01f)
        {
            this.GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
