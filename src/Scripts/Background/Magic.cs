/*
 * Hides its parent once Enemy reports no living enemy, or on touching a collider tagged "monster"
 * after asking MemoryPool to CallMagic at its transform.
 */
using UnityEngine;

public class Magic : MonoBehaviour {

    void Update () {

        if (!Enemy.Instance.EnemyLive)
        {
            gameObject.transform.parent.gameObject.SetActive(false);
        }
    }
    
    void OnTriggerEnter (Collider coll) {
        if (CSingleton<StringManager>.Instance.Compare( coll.gameObject.tag ,"monster" )) {
            MemoryPool.Instance.CallMagic (this.transform);
            gameObject.transform.parent.gameObject.SetActive(false);
        }
    }
}
