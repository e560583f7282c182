/*
 * Runs tutorial popups as a queue: AddCallBack appends a popup object and StartCallback shows
 * whichever sits at the head, while EndTuto hides and drops the head and shows the next. Once the
 * queue is empty, game time is restored from Enemy's RunTimeScale. Several CallTake methods also
 * set timeScale to 0 after queuing, so play stays frozen until every queued popup is closed
 * through EndTuto.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class TipGm : MonoBehaviour
{
    static TipGm instance = null;
    public static TipGm Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    [SerializeField]
    private GameObject Team;

    [SerializeField]
    private GameObject Take1_1;
    [SerializeField]
    private GameObject Take1_5;
    [SerializeField]
    private GameObject Take1_8;
    [SerializeField]
    private GameObject Take2;
    [SerializeField]
    private GameObject Take3;
    [SerializeField]
    private GameObject Take4;
    [SerializeField]
    private GameObject Take5;
    public GameObject _TakeArmor;
    public GameObject _TakeSword;
    public GameObject Take12;
    public GameObject Take81;
    public GameObject Take101;

    [SerializeField]
    private GameObject TakeSpecial;


    [SerializeField]
    private GameObject m_TakeFail;
    [SerializeField]
    private GameObject m_TakeAcc;

    public GameObject TakeIngredient;

    public UILabel m_TakeDj_text;

    private List<GameObject> m_TutoCallback = new List<GameObject>();


    void Start ()
    {
        // The enemy is started here only when NewTuto is positive.
        if (PlayerData.Instance.NewTuto > 0)
        {
            Enemy.Instance.EnemyStart();
        }
    }



    public IEnumerator C_firstAppear()
    {
        Vector3 vec3_temp = Team.transform.position;
        // WaitForSeconds counts scaled time, so this delay does not pass while timeScale is
        // already 0.
        yield return new WaitForSeconds(1f);
        AddCallBack(Take1_1);
        Time.timeScale = 0;
    }

    public void EndTuto()
    {
        
        // On an empty queue nothing is removed and StartCallback just restores the time scale.
        if (m_TutoCallback.Count > 0)
        {
            m_TutoCallback[0].SetActive(false);
            m_TutoCallback.RemoveAt(0);
        }
        StartCallback();
    }
    
    public void StartCallback()
    {
        if (m_TutoCallback.Count > 0)
        {
            m_TutoCallback[0].SetActive(true);
        }
        else
        {
            // A non-positive RunTimeScale falls back to 1: for example 2 gives 2, while 0 gives 1.
            Time.timeScale = Enemy.Instance.RunTimeScale > 0 ? Enemy.Instance.RunTimeScale : 1;
        }
    }

    private void AddCallBack(GameObject obj)
    {
        // Duplicates are not filtered; a popup queued twice is shown again right after the first
        // EndTuto hides it.
        m_TutoCallback.Add(obj);
        StartCallback();
    }

    /// <summary>
    /// 강화 버튼
    /// </summary>
    public void CallTake1_5()
    {
        // Queuing first and pausing after works because StartCallback only touches timeScale when
        // the queue is empty, which it cannot be right after an add, so the pause stands until
        // EndTuto empties the queue.
        AddCallBack(Take1_5);
        Time.timeScale = 0;
    }
    public void CallTake1_8()
    {
        AddCallBack(Take1_8);
        Time.timeScale = 0;
    }
    /// <summary>
    /// 레벨업
    /// </summary>
    public void CallTake2()
    {
        AddCallBack(Take2);
        Time.timeScale = 0;
    }
    /// <summary>
    /// 속성 강화
    /// </summary>
    public void CallTake3()
    {
        AddCallBack(Take3);
        Time.timeScale = 0;
    }
    /// <summary>
    /// 보스
    /// </summary>
    public void CallTake4()
    {
        AddCallBack(Take4);
        Time.timeScale = 0;
    }
    /// <summary>
    /// 팀스킬
    /// </summary>
    public void CallTake5()
    {
        AddCallBack(Take5);
        Time.timeScale = 0;
    }
    /// <summary>
    /// 특수
    /// </summary>
    public void CallTake12()
    {
        // This call, like the ingredient, 81, 101, armor and sword ones, queues without pausing
        // time.
        AddCallBack(Take12);
    }

    public void CallTakeIngredient()
    {
        AddCallBack(TakeIngredient);
    }

    /// <summary>
    /// 아이템 상점
    /// </summary>
    public void CallTake81()
    {
        AddCallBack(Take81);
    }
    /// <summary>
    /// 광고
    /// </summary>
    public void CallTake101()
    {
        AddCallBack(Take101);
    }
    /// <summary>
    /// AmorCount
    /// </summary>
    public ObscuredInt ArmorCount()
    {
        // Sums the five weapon levels as ints; the int converts to ObscuredInt on return.
        int count = 0;
        count += (int)PlayerData.Instance.KWeaponLV;
        count += (int)PlayerData.Instance.SWeaponLV;
        count += (int)PlayerData.Instance.AWeaponLV;
        count += (int)PlayerData.Instance.WWeaponLV;
        count += (int)PlayerData.Instance.DWeaponLV;
        return count;
    }

    public void CallTakeArmor()
    {
        
        // Only a total of 0 or 1 queues the popup, e.g. one weapon at level 1 and the rest at 0;
        // any further level stops it.
        if(ArmorCount() <= 1)
        {
            AddCallBack(_TakeArmor);
        }
    }

    /// <summary>
    /// SwordCount
    /// </summary>
    public ObscuredInt SwordCount()
    {
        int count = 0;
        count += (int)PlayerData.Instance.KSwordLV;
        count += (int)PlayerData.Instance.SSwordLV;
        count += (int)PlayerData.Instance.ASwordLV;
        count += (int)PlayerData.Instance.WSwordLV;
        count += (int)PlayerData.Instance.DSwordLV;
        return count;
    }

    public void CallTakeSword()
    {
        if(SwordCount() <= 1)
        {
            AddCallBack(_TakeSword);
        }
    }

    public void CallTakeSpecial()
    {
        StartCoroutine(C_SpecialTimer());
    }
    IEnumerator C_SpecialTimer()
    {
        // After a 1.2 s scaled wait, the upgrade menu is opened before the popup is queued.
        yield return new WaitForSeconds(1.2f);
        Tutorial.Instance.Go_Menu_upgrade();
        AddCallBack(TakeSpecial);
    }

    public void CallTakeFail()
    {
        // FindWithTag returns only an active object, so at most one object tagged "SMW" is hidden
        // per call.
        GameObject _object = GameObject.FindWithTag("SMW");
        if(_object != null)
        {
            _object.SetActive(false);
        }
        // This popup is not put in the queue, so EndTuto does not hide it.
        m_TakeFail.SetActive(true);
    }

    public void CallTakeAcc()
    {
        // Bit 16 of SpecialState records that this popup was shown; it is set before queuing, so
        // later calls do nothing.
        ObscuredInt count = PlayerData.Instance.SpecialState & 16;
        if (count == 0)
        {
            PlayerData.Instance.SpecialState |= 16;
            AddCallBack(m_TakeAcc);
            Relic.Instance.ReSellRelic.SetActive(false);
        }
    }

}
