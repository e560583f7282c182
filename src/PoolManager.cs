/*
 * Pools pickup effects by type: ReuseObject reactivates an inactive object from that type's list,
 * or adds a new child made from the type's prefab, then names, places and shows it, and C_Release
 * hides it again after one second so it can be reused. Instance is set only in Awake, so it is
 * null for callers that run before that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum MakeObejct { Ingredients, GoldEffect, DiaEffect, HonorEffetct, KeyEffect }

// 획득 연출 오브젝트 풀: 꺼진 오브젝트를 다시 켜서 쓴다
public class PoolManager : MonoBehaviour
{
    private static PoolManager instance = null;
    public static PoolManager Instance
    {
        get { return instance; }
    }

    [SerializeField] private GameObject m_Ingredients = null;
    [SerializeField] private GameObject m_GoldEffect = null;
    [SerializeField] private GameObject m_DiaEffect = null;
    [SerializeField] private GameObject m_HonorEffect = null;
    [SerializeField] private GameObject m_KeyEffect = null;
    private Dictionary<MakeObejct, List<GameObject>> m_Pool = new Dictionary<MakeObejct, List<GameObject>>();

    void Awake()
    {
        instance = this;
    }

    // idx: 재료 / 촉매 번호 (Ingredients)
    public void ReuseObject(MakeObejct type, Vector3 pos, int idx)
    {
        List<GameObject> list;
        if (!m_Pool.TryGetValue(type, out list))
        {
            list = new List<GameObject>();
            m_Pool[type] = list;
        }

        // Only inactive objects are free; one still inside its one-second timer stays active and
        // is skipped, so a burst of calls grows the list.
        GameObject obj = list.Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = NGUITools.AddChild(gameObject, Prefab(type));
            list.Add(obj);
        }

        // The enum member name plus idx, so Ingredients with idx 3 is named "Ingredients3".
        obj.name = type.ToString() + idx;
        obj.transform.position = pos;
        obj.SetActive(true);
        StartCoroutine(C_Release(obj));
    }

    private GameObject Prefab(MakeObejct type)
    {
        switch (type)
        {
            case MakeObejct.GoldEffect: return m_GoldEffect;
            case MakeObejct.DiaEffect: return m_DiaEffect;
            case MakeObejct.HonorEffetct: return m_HonorEffect;
            case MakeObejct.KeyEffect: return m_KeyEffect;
            // Ingredients, and any value not listed above, fall back to the ingredients prefab.
            default: return m_Ingredients;
        }
    }

    IEnumerator C_Release(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        obj.SetActive(false);
    }
}
