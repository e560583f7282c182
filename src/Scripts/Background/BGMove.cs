/*
 * Scrolls three background sprites left as a looping strip and picks their sprite from the
 * player's stage and game mode. Move starts a 1.5 second scroll coroutine and MoveStop cancels it.
 * BgReposition lays the tiles back at their starting x positions, and BGChange reassigns all three
 * sprites; Start calls BGChange before placing the object. Awake stores the instance in the static
 * Instance.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class BGMove : MonoBehaviour {
    static BGMove instance = null;
    public static BGMove Instance { get { return instance; } }
    Vector3 vec3_pos;
    [SerializeField]
    Sprite[] m_MakSa;
    [SerializeField]
    GameObject[] BG;
    [SerializeField]
    Sprite[] IMG;
    [SerializeField]
    Sprite[] TIMG;
    [SerializeField]
    ObscuredInt TimgNumber = 0;
    ObscuredInt MaxBGCnt = 3;
    [SerializeField]
    Sprite m_BangchiBG;
    Coroutine m_Coroutine;
    void Awake () {
        instance = this;
    }
	
	void Start () {
        BGChange();
        gameObject.transform.localPosition = new Vector3 (0, -1.185f, 1);
        gameObject.transform.localScale = new Vector3 (1, 1, 1);
    }

    public void Move ()
    {
        m_Coroutine = StartCoroutine(C_Move());
    }

    public void MoveStop ()
    {
        if (m_Coroutine != null)
        {
            StopCoroutine(m_Coroutine);
            m_Coroutine = null;
        }
    }

    /// <summary>
    /// Each frame moves all three tiles left at 3.5 units per second until 1.5 seconds have passed,
    /// so one call scrolls about 5.25 units.
    /// </summary>
    IEnumerator C_Move () {
        float time = 0.0f;
        float TargetTime = 1.5f;
        float MoveSpeed = 3.5f;
        while (true) {
            time += Time.deltaTime;
            if (time >= TargetTime)
                break;
            BG [0].transform.Translate (Vector3.left * MoveSpeed * Time.deltaTime);
            BG [1].transform.Translate (Vector3.left * MoveSpeed * Time.deltaTime);
            BG [2].transform.Translate (Vector3.left * MoveSpeed * Time.deltaTime);

            // A tile past x -5.8 jumps to 4.92 right of the tile before it in the loop (0 after 2,
            // 1 after 0, 2 after 1), the spacing BgReposition uses; the else-if chain wraps at
            // most one tile per frame.
            if (BG [0].transform.position.x < -5.8f) {
                vec3_pos = BG [2].transform.position;
                vec3_pos.x += 4.92f;
                BG [0].transform.position = vec3_pos;
            } else if (BG [1].transform.position.x < -5.8f) {
                vec3_pos = BG [0].transform.position;
                vec3_pos.x += 4.92f;
                BG [1].transform.position = vec3_pos;
            } else if (BG [2].transform.position.x < -5.8f) {
                vec3_pos = BG [1].transform.position;
                vec3_pos.x += 4.92f;
                BG [2].transform.position = vec3_pos;
            }
            yield return null;
        }
    }

    /// <summary>
    /// All three tiles keep BG[0]'s y and z and are spaced 4.92 apart starting at x -0.8.
    /// </summary>
    public void BgReposition () {
        vec3_pos = BG[0].transform.position;
        vec3_pos.x = -0.8f;
        BG[0].transform.position = vec3_pos;

        vec3_pos.x = 4.12f;
        BG[1].transform.position = vec3_pos;

        vec3_pos.x = 9.04f;
        BG[2].transform.position = vec3_pos;
    }
    
    public void BGChange () {
        // Stages above 5000 drop by 4950; each 500-stage block owns three sprites and the 50-stage
        // band inside it cycles through them. For stage 1234: Value 234, Tim 2, Value2 4 % 3 = 1,
        // ad 3 * 2 + 1 = 7, capped at 29.
        ObscuredInt StageNum = CSingleton<PlayerData>.Instance.Stage;

        if (StageNum > 5000)
            StageNum -= 4950;

        ObscuredInt Value = StageNum % 500;
        ObscuredInt Tim = StageNum / 500;
        ObscuredInt Value2 = (Value / 50) % 3;
        ObscuredInt ad = MaxBGCnt * Tim + Value2;
        if (ad > 29)
            ad = 29;

        ObscuredInt BgNum = CSingleton<PlayerData>.Instance.BgNum;
        for (int i = 0; i < 3; ++i) {
            // Order of choice: the m_BangchiKingOpen sprite, then tournament sprites by the raw
            // stage's 50-stage band modulo 3, then m_MakSa by BgNum below stage 51, else IMG[ad].
            if (CSingleton<DataManager>.Instance.m_BangchiKingOpen)
            {
                BG[i].GetComponent<SpriteRenderer>().sprite = m_BangchiBG;
            }
            else
            {
                ObscuredBool PlayingTournament = CSingleton<DataManager>.Instance.m_PlayingTournament;

                if (PlayingTournament)
                {
                    ObscuredInt TournamentBG = (CSingleton<PlayerData>.Instance.Stage - 1) / 50 % 3;
                    BG[i].GetComponent<SpriteRenderer>().sprite = TIMG[TournamentBG];
                }
                else
                {
                    BG[i].GetComponent<SpriteRenderer>().sprite = StageNum < 51 ? m_MakSa[BgNum] : IMG[ad];
                }
            }
        }
    }
}
