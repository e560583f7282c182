/*
 * Handles app lifecycle events for the game. On Start it caches the Item and TeamSkillGM
 * components and starts two endless coroutines: one hides the Android navigation bar again every
 * two seconds, the other checks the Escape key each frame to open or close the exit panel. When
 * the app is paused it saves item, team-skill and per-class pet timer data. On resume it hides the
 * system UI, calls Item.DataSave(false) and starts the Facebook SDK if it is not running yet. Only
 * C_timer flips _flag, so the flag stays in step with the exit panel as Escape and GameExitCancle
 * alternate.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Diagnostics;

public class AppState : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private GameObject ItemGM = null;
    [UnityEngine.SerializeField]
    private GameObject TeamSkillGM = null;
    [SerializeField] private GameObject EXIT = null;

    private Item m_Item = null;
    private TeamSkillGM m_TeamSkill = null;

    /// <summary>
    /// True while the exit panel is open; the Escape handler reads it to choose between opening the
    /// panel and cancelling.
    /// </summary>
    private ObscuredBool _flag = false;

    // Use this for initialization
    void Start()
    {
        // Every save path uses these cached components, so Start has to run before any pause or
        // save call reaches them.
        m_Item = ItemGM.GetComponent<Item>();
        m_TeamSkill = this.TeamSkillGM.GetComponent<TeamSkillGM>();
        StartCoroutine(C_While());
        StartCoroutine(C_While2());
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            m_Item.DataSave(true);
            m_TeamSkill.DataSave(true);
            pettimesave(true);
        }
        else
        {
            DisableSystemUI.DisableNavUI();
            // On resume only Item is saved, and with false; team skill and pet timers are not
            // saved here.
            m_Item.DataSave(false);
            
            if (!Facebook.Unity.FB.IsInitialized)
            {
                // Initialize the Facebook SDK
                Facebook.Unity.FB.Init(SetInit, OnHideUnity);
            }
        }
    }
    void SetInit()
    {
        Facebook.Unity.FB.ActivateApp();
    }
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Stops game time while the Facebook UI covers the game, and puts it back to normal
            // speed when the game shows again.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    IEnumerator C_While()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            if (Application.platform == RuntimePlatform.Android)
            {
                DisableSystemUI.DisableNavUI();
            }
        }
    }

    IEnumerator C_While2()
    {
        while (true)
        {
            // Yielding null runs this check once per frame, so GetKeyDown sees each press in the
            // one frame it is true.
            yield return null;
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!_flag)
                {
                    C_timer();
                    EXIT.SetActive(true);
                    SoundGM.Instance.CallSound_1();
                }
                else
                {
                    GameExitCancle();
                }
            }
        }
    }

    void C_timer()
    {
        _flag = !_flag;
    }

    public void ItemDataSvae()
    {
        m_Item.DataSave(true);
        m_TeamSkill.DataSave(true);
        pettimesave(true);
    }


    public void DataSvae()
    {
        m_Item.DataSave(true);
        m_TeamSkill.DataSave(true);
        pettimesave(true);
    }

    public void GameExit()
    {
        m_Item.DataSave(true);
        m_TeamSkill.DataSave(true);
        pettimesave(true);
        StopAllCoroutines();
        CLogManager.Log("!! GameExit !!");
        // Prefs are flushed after the three saves and before Kill, because killing the process
        // ends the app without Unity's normal shutdown.
        ObscuredPrefs.Save();
        Process.GetCurrentProcess().Kill();
    }

    public void GameExitCancle()
    {
        C_timer();
        SoundGM.Instance.CallSound_2(); 
        EXIT.SetActive(false);
    }

    /// <summary>
    /// Passes the same save flag to the pet timer of each of the five classes held by
    /// Enemy.Instance.
    /// </summary>
    void pettimesave(ObscuredBool _flag)
    {
        Enemy.Instance.knight.PetTimeSave(_flag);
        Enemy.Instance.assassin.PetTimeSave(_flag);
        Enemy.Instance.archer.PetTimeSave(_flag);
        Enemy.Instance.wizard.PetTimeSave(_flag);
        Enemy.Instance.doctor.PetTimeSave(_flag);
    }

}
