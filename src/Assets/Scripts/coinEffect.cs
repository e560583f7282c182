/*
 * Throws a coin or other object from its parent's origin with random forces on enable and
 * deactivates it on contact. A coin gets lift plus a random left or right push and vanishes on
 * touching the Ground layer. The other kind always drifts left and, on hitting anything outside
 * the Enemy and Arrow layers, freezes for 0.7 seconds before deactivating.
 */
using UnityEngine;
using System.Collections;

public class coinEffect : MonoBehaviour
{
    [SerializeField]
    private bool coin;
    Rigidbody m_Rigidbody;

    void Awake()
    {
        m_Rigidbody = gameObject.GetComponent<Rigidbody>();
    }

    void OnEnable()
    {
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);

        // ran2 is 0 or 1 and picks the sideways direction for coins.
        int ran2 = Random.Range(0, 2);
        int ran = Random.Range(50, 150);
        int Xran = Random.Range(0, 80);

        if(coin)
        {
            // Applying the lift at the camera position instead of the body's centre also adds
            // spin.
            m_Rigidbody.AddForceAtPosition(Vector2.up * ran, Camera.main.transform.position);

            if (ran2 == 0)
            {
                m_Rigidbody.AddForce(Vector2.right * Xran);
            }
            else
            {
                m_Rigidbody.AddForce(Vector2.right * -Xran);
            }
        }
        else
        {
            m_Rigidbody.AddForce(Vector2.up * ran);
            m_Rigidbody.AddForce(Vector2.right * -Xran);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (this.coin)
        {
            if (coll.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                m_Rigidbody.velocity = Vector3.zero;
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if ((coll.gameObject.layer != LayerMask.NameToLayer("Enemy")) &&
                (coll.gameObject.layer != LayerMask.NameToLayer("Arrow")))
            {
                StartCoroutine(C_timer());
            }
        }
    }


    IEnumerator C_timer()
    {
        m_Rigidbody.isKinematic = true;
        yield return new WaitForSeconds(0.7f);
        m_Rigidbody.isKinematic = false;
        // Clears leftover velocity so the object starts still when next enabled.
        m_Rigidbody.velocity = Vector3.zero;
        this.gameObject.SetActive(false);
    }
}
