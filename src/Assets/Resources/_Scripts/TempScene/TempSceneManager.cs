/*
 * Runs the loading scene that sits between launch and the main game. It shows a title background
 * and a language logo, then fetches game data. It either reloads an existing user, loads a moved
 * account, or creates a new user from the server time. Each network or data step starts the next
 * one from its callback: tournament data, the operation event list, and finally an async load of
 * MainScene with its percentage shown. If the server time can't be fetched, a confirm popup
 * reloads this same scene so the whole chain restarts.
 */
#region using

using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;
using UnityEngine;

#endregion


public class TempSceneManager : MonoBehaviour
{
    [SerializeField] private UI2DSprite m_MainTitleImage = default;
    [SerializeField] private UI2DSprite m_LogoImage = default;


    [SerializeField] private UISlider m_LoadingSlider = default;
    [SerializeField] private UILabel m_LoadingLabel = default;
    /// <summary>
    /// These four atlases are only read in EnterGame, where they are handed to DataManager before
    /// MainScene loads.
    /// </summary>
    [SerializeField] private UIAtlas ATLAS_COSTUME_ARMOR = default;
    [SerializeField] private UIAtlas ATLAS_COSTUME_SWORD = default;
    [SerializeField] private UIAtlas ATLAS_NORMAL_ARMOR = default;
    [SerializeField] private UIAtlas ATLAS_NORMAL_SWORD = default;

    private CPopup m_PopupManager = null;

    /// <summary>
    /// Guards EnterGame so its body runs at most once per instance, even if it is started twice.
    /// </summary>
    private ObscuredBool IsLoadGame = false;


    /// <summary>
    /// Awake runs before Start, so the spinner is already under the main camera while the callbacks
    /// below wait on the network.
    /// </summary>
    private void Awake()
    {
        // 로딩 관련 처리 - 전역
        NGUITools.AddChild(Camera.main.gameObject, Resources.Load("Prefab/Common/loading_spin") as GameObject);
    }

    // Use this for initialization
    void Start()
    {
        GameDataManager.SetLanguage(null);

        // Main Title Image
        m_MainTitleImage.sprite2D = Resources.Load("Image/Title/bg" + CSingleton<DataManager>.Instance.m_RandomlyMainImageIdx, typeof(Sprite)) as Sprite;
        // The size is fixed at 720x1440 whatever the size of the loaded sprite.
        m_MainTitleImage.width = 720;
        m_MainTitleImage.height = 1440;

        // Logo Image
        ObscuredString language = Localization.language;
        // Languages without their own title image fall back to the English logo. For example,
        // "Thai" ends up loading "Image/title_English".
        if (language == "French" ||
            language == "German" ||
            language == "Indonesian" ||
            language == "Italian" ||
            language == "Portuguese" ||
            language == "Russian" ||
            language == "Spanish" ||
            language == "Thai" ||
            language == "Turkish" ||
            language == "Vietnamese") //위 목록의 언어일 시 영어 로고로 보여준다.
        {
            language = "English";
        }
        Sprite spriteImage = Resources.Load("Image/" + "title_" + language, typeof(Sprite)) as Sprite;

        m_LogoImage.sprite2D = spriteImage;
        m_LogoImage.MakePixelPerfect();

        // This is set after MakePixelPerfect, so the logo shows at 1.2 times the sprite's native
        // pixel size.
        m_LogoImage.transform.localScale = new Vector3(1.2f, 1.2f, 0f);

        // 팝업 관련 생성
        GameObject popupObj = NGUITools.AddChild(Camera.main.gameObject, Resources.Load("Prefab/Common/Popup") as GameObject);
        m_PopupManager = popupObj.GetComponent<CPopup>();
        // The popup is created hidden here and used only for the network error message further
        // down.
        m_PopupManager.SetWidget(572, 379);


        // 씬 로딩시작 -> GetData 먼저 해줘야해(유저유무에 따른 처리)
        GameDataManager.GetData(() =>
        {
            // A SYSTEM_FLAG above zero is taken to mean a user already exists.
            ObscuredInt systemFlag = CSingleton<PlayerData>.Instance.SYSTEM_FLAG;
            if (systemFlag > 0)
            {
                // 유저가 있을 때

                // 임시씬에서 dataManager의 설정이 한번 더 불리면 로그인, 최초접속 때 연속으로 2번 설정하는 상황이 발생. 이것을 방지하기 위한 기존유저 판별 bool AfterLoad
                if (CSingleton<DataManager>.Instance.m_AfterLoad)
                {
                    // When m_AfterLoad is set, user data is already loaded, so loading is skipped
                    // to avoid setting it up twice.
                    StartCoroutine(StartLoad());
                }
                else
                {
                    // 계정이동 유저 로그인
                    // 플레이어 데이타 불러오기
                    CSingleton<DBManager>.Instance.LoadUserData(() =>
                    {
                        StartCoroutine(StartLoad());
                    });
                }
            }
            else
            {
                // 유저가 없을 때
                CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/time/get_server_time.php", null, (WWW www) =>
                {
                    // A null response or one with an error falls through to the retry popup below.
                    if (null != www)
                    {
                        if (www.error == null)
                        {
                            JSONNode res = JSON.Parse(www.text);
                            // The order matters: the new user is inserted from the server-time
                            // response, then loaded, and only then does StartLoad begin.
                            CSingleton<DBManager>.Instance.InsertUserData(res, () =>
                            {
                                CSingleton<DBManager>.Instance.LoadUserData(() =>
                                {
                                    StartCoroutine(StartLoad());
                                });
                            }); // join, login 다음 유저 정보 불러온 다음 메인으로
                            // Returning here keeps a successful request from also showing the
                            // error popup.
                            return;
                        }
                    }
                    // 서버 시간을 못 받으면 확인 후 다시 시도
                    m_PopupManager.SetBtnLabel(string.Empty, string.Empty, CSingleton<StringManager>.Instance.GetString("Popup_CONFIRM"));
                    m_PopupManager.Init(CPopup.TYPE.CONFIRM, CSingleton<StringManager>.Instance.GetString("popup_title_alert"), CSingleton<StringManager>.Instance.GetString("popup_msg_network_error"), null, null, () =>
                    {
                        // Confirming reloads this scene, which runs Start and the whole data
                        // sequence again.
                        UnityEngine.SceneManagement.SceneManager.LoadScene("TempScene");
                    });
                }, null, true, true);
            }
        });
    }

    private IEnumerator StartLoad()
    {
        // Waits for one fixed update before the tournament and event requests start.
        yield return new WaitForFixedUpdate();
        GetTournamentData();
    }

    //토너먼트 정보를 가져옴
    private void GetTournamentData()
    {
        // Players with a tutorial step below 13 skip the tournament request and go straight to the
        // event list.
        if (CSingleton<PlayerData>.Instance.NewTuto >= 13)
        {
            CSingleton<DataManager>.Instance.SetTournamentData(() =>
            {
                GetOperationEventList();
            });
        }
        else
        {
            GetOperationEventList();
        }
    }

    private void GetOperationEventList()
    {
        CSingleton<CNetworkManager>.Instance.POST("http://game-server.example/OperationEvent/get_event_list.php", null, (WWW www) =>
        {
            if (null != www)
            {
                if (www.error == null)
                {
                    JSONNode res = JSON.Parse(www.text);

                    // Clearing first keeps entries from piling up when this scene runs again, such
                    // as after a retry.
                    if (CSingleton<DataManager>.Instance.m_OperationEventLists.Count > 0)
                        CSingleton<DataManager>.Instance.m_OperationEventLists.Clear();

                    // Each event becomes a dictionary of three integer fields: event_idx,
                    // start_time and end_time.
                    for (ObscuredInt i = 0; i < res["list"].Count; i++)
                    {
                        Dictionary<string, int> data = new Dictionary<string, int>();
                        data.Add("event_idx", res["list"][i]["event_idx"].AsInt);
                        data.Add("start_time", res["list"][i]["start_time"].AsInt);
                        data.Add("end_time", res["list"][i]["end_time"].AsInt);
                        CSingleton<DataManager>.Instance.m_OperationEventLists.Add(data);
                    }
                }
            }
            // Runs even when the request fails. In that case the event list is left as it was and
            // the game is still entered.
            StartCoroutine(EnterGame());
        }, null, true, true);
    }

    IEnumerator EnterGame()
    {
        if (!IsLoadGame)
        {
            // The flag is set before the first yield, so a second EnterGame started during the
            // wait or the load does nothing.
            IsLoadGame = true;

            GameDataManager.SetCurrentCharacters();     //현재 아바타에 대한 정보를 로컬에 설정

            CSingleton<DataManager>.Instance.m_NormalArmorAtlas = ATLAS_NORMAL_ARMOR;
            CSingleton<DataManager>.Instance.m_NormalSwordAtlas = ATLAS_NORMAL_SWORD;
            CSingleton<DataManager>.Instance.m_ShopArmorAtlas = ATLAS_COSTUME_ARMOR;
            CSingleton<DataManager>.Instance.m_ShopSwordAtlas = ATLAS_COSTUME_SWORD;

            yield return new WaitForSeconds(0.5f);

            AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MainScene");

            while (!async.isDone)
            {
                // Progress runs from 0 to 1 and is scaled to a percentage. For example, 0.456
                // becomes 45.6, which rounds to 46 and shows "46%".
                ObscuredFloat p = async.progress * 100f;
                ObscuredInt pRounded = Mathf.RoundToInt(p);

                m_LoadingLabel.text = pRounded.ToString() + '%';
                m_LoadingSlider.value = async.progress;

                // Yields for one frame before the label and slider are updated again.
                yield return true;
            }
        }
    }
}
