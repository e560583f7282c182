/*
 * Swaps the armor or weapon worn by one character class, saves the choice, and redraws a UI
 * portrait and a figure built from eight body-part sprites. Change and ReplaceSword map a class
 * letter to a slot, store the index and flag in PlayerData, and save every slot with
 * ObscuredPrefs. They then reset that slot's Character through GameDataManager and copy its PARTS
 * sprites onto the renderers. Awake must run first, because it caches the renderers and sets
 * Instance. P_Hitface gives hit feedback through coroutines that swap the face and tint every
 * part.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;

public class CharChange : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently woken CharChange, and null before that, so callers that
    /// read Instance earlier get null.
    /// </summary>
    private static CharChange instance = null;
    public static CharChange Instance { get { return instance; } }

    [SerializeField]
    GameObject _Head;
    /// <summary>
    /// Face shown while hit, filled from the "face1" part in Change, so it stays null until Change
    /// has run once.
    /// </summary>
    UnityEngine.Sprite m_HitFace;

    [SerializeField]
    GameObject _Face;
    /// <summary>
    /// Resting face restored after a hit, taken from the "face2" part in Change.
    /// </summary>
    UnityEngine.Sprite m_NormalFace;

    [SerializeField]
    GameObject _Neck;
    [SerializeField]
    GameObject _Body;
    [SerializeField]
    GameObject _Arm1;
    [SerializeField]
    GameObject _Arm2;
    [SerializeField]
    GameObject _Leg1;
    [SerializeField]
    GameObject _Leg2;

    /// <summary>
    /// ReplaceSword writes index 0 for every class and index 1 only for class "S", so that class
    /// needs two entries here.
    /// </summary>
    [SerializeField]
    GameObject[] _Weapon;
    [SerializeField]
    GameObject[] _Throw;

    /// <summary>
    /// Hit tint: red stays at full while green and blue drop to 0.45, and white below means no
    /// tint.
    /// </summary>
    UnityEngine.Color RedColor = new UnityEngine.Color(1, 0.45f, 0.45f, 1); 
    UnityEngine.Color OriginColor = new UnityEngine.Color(1, 1, 1, 1);

    /// <summary>
    /// Cached once in Awake, so each part object must carry a SpriteRenderer for the later sprite
    /// and color writes.
    /// </summary>
    SpriteRenderer m_Head;
    SpriteRenderer m_Face;
    SpriteRenderer m_Neck;
    SpriteRenderer m_Body;
    SpriteRenderer m_Arm1;
    SpriteRenderer m_Arm2;
    SpriteRenderer m_Leg1;
    SpriteRenderer m_Leg2;

    public UISprite m_Character;
    public GameObject m_BaseParent;

    public GameObject m_DiaLock;

	/// <summary>
	/// Caching the renderers here spares a GetComponent call on every hit flash.
	/// </summary>
	void Awake ()
    {
        instance = this;

        m_Head = _Head.GetComponent<SpriteRenderer>();
        m_Face = _Face.GetComponent<SpriteRenderer>();
        m_Neck = _Neck.GetComponent<SpriteRenderer>();
        m_Body = _Body.GetComponent<SpriteRenderer>();
        m_Arm1 = _Arm1.GetComponent<SpriteRenderer>();
        m_Arm2 = _Arm2.GetComponent<SpriteRenderer>();
        m_Leg1 = _Leg1.GetComponent<SpriteRenderer>();
        m_Leg2 = _Leg2.GetComponent<SpriteRenderer>();

	}
    /// <summary>
    /// flag true picks a costume from the shop list, and false picks a normal armor from
    /// ArmorDataManager. The new index is stored before slot j is reset and read back, so the
    /// copied PARTS match the new choice.
    /// </summary>
    public void Change(ObscuredString job, ObscuredInt idx, ObscuredBool flag)
    {
        // Slot mapping is K=0, S=1, A=2, W=3, D=4, and any other string leaves j at 0, so an
        // unknown job writes slot 0.
        ObscuredInt j = 0;

        MemoryPool.Instance.CallWeaponEffect(job);

        if (CSingleton<StringManager>.Instance.Compare(job, "K")) { j = 0; }
        else if (CSingleton<StringManager>.Instance.Compare(job, "S")) { j = 1; }
        else if (CSingleton<StringManager>.Instance.Compare(job, "A")) { j = 2; }
        else if (CSingleton<StringManager>.Instance.Compare(job, "W")) { j = 3; }
        else if (CSingleton<StringManager>.Instance.Compare(job, "D")) { j = 4; }

        CSingleton<PlayerData>.Instance.NowArmorIdx[j] = idx;
        CSingleton<PlayerData>.Instance.NowArmorFlag[j] = flag;

        // Saves every slot, not only j, under keys built by appending the slot number, for example
        // "NowArmorIdx2" and "NowArmorFlag2".
        for (ObscuredInt i = 0; i < CSingleton<PlayerData>.Instance.NowArmorIdx.Length; i++)
        {
            string s = "NowArmorIdx";
            s = CSingleton<StringManager>.Instance.Concat(new string[] { s, i.ToString() });

            ObscuredPrefs.SetInt(s, CSingleton<PlayerData>.Instance.NowArmorIdx[i]);

            s = "NowArmorFlag";
            s = CSingleton<StringManager>.Instance.Concat(new string[] { s, i.ToString() });

            ObscuredPrefs.SetBool(s, CSingleton<PlayerData>.Instance.NowArmorFlag[i]);
        }

        GameDataManager.ResetCurrentCharacters(j);

        Character ch = GameDataManager.GetCurrentCharacters()[j];
        m_Character.atlas = ((bool)flag) ? CSingleton<DataManager>.Instance.m_ShopArmorAtlas : CSingleton<DataManager>.Instance.m_NormalArmorAtlas;

        if (flag)
        {
            // PATH holds slash-separated names, one per class slot. For job "A" (j=2) the third
            // segment becomes the portrait, and idx must be a valid index into the costume list.
            var te = GameDataManager.GetCostumeArmorListForCloset()[idx].PATH.ToString().Split('/');
            m_Character.spriteName = te[j];
        }
        else
        {
            m_Character.spriteName = CSingleton<ArmorDataManager>.Instance.Get_SpriteName(job, idx).ToString();
        }

        // Scale is set after MakePixelPerfect, so the 0.9 factor is what stays on the transform.
        m_Character.MakePixelPerfect();
        m_Character.transform.localScale = new UnityEngine.Vector3(0.9f, 0.9f, 0f);

        m_Head.sprite = ch.PARTS["head"];
        m_Face.sprite = ch.PARTS["face2"];
        m_Body.sprite = ch.PARTS["body"];
        m_Neck.sprite = ch.PARTS["neck"];
        m_Arm1.sprite = ch.PARTS["arm1"];
        m_Arm2.sprite = ch.PARTS["arm2"];
        m_Leg1.sprite = ch.PARTS["leg1"];
        m_Leg2.sprite = ch.PARTS["leg2"];

        // Both faces are cached so the hit coroutine can swap them without reading PARTS again.
        m_NormalFace = ch.PARTS["face2"];
        m_HitFace = ch.PARTS["face1"];
    }

    /// <summary>
    /// StopCoroutine by name halts only coroutines that were started with that same name string.
    /// </summary>
    public void LockSkillimg()
    {
        m_DiaLock.SetActive(true);
        StopCoroutine("C_Img_Hit_Red");
    }

    public void UnlockSkillimg()
    {
        m_DiaLock.SetActive(false);
    }

    public void Img_Hit_Red(ObscuredBool _red)
    {
        UnityEngine.Color color = (bool)_red ? RedColor : OriginColor; 

        m_Head.color = color;
        m_Face.color = color;
        m_Neck.color = color;
        m_Body.color = color;
        m_Arm1.color = color;
        m_Arm2.color = color;
        m_Leg1.color = color;
        m_Leg2.color = color;
    }

    /// <summary>
    /// Each run restores white when it ends. A second hit 0.3 s after the first is therefore
    /// cleared at 0.4 s by the first run.
    /// </summary>
    IEnumerator C_RedTimer()
    {
        Img_Hit_Red(true);
        yield return new WaitForSeconds(0.4f);
        Img_Hit_Red(false);
    }

    /// <summary>
    /// Tints the object's UISprite a lighter red (0.55) for one second, so the object needs a
    /// UISprite.
    /// </summary>
    IEnumerator C_Img_Hit_Red(GameObject _obj)
    {
        _obj.GetComponent<UISprite>().color = new UnityEngine.Color(1, 0.55f, 0.55f, 1);
        yield return new WaitForSeconds(1f);
        _obj.GetComponent<UISprite>().color = new UnityEngine.Color(1, 1, 1, 1);
    }

    /// <summary>
    /// The two coroutines run independently: the face stays swapped for 0.6 or 1.1 s and the tint
    /// lasts 0.4 s.
    /// </summary>
    public void P_Hitface(ObscuredBool die)
    {
        StartCoroutine(C_Hitface(die));
        StartCoroutine(C_RedTimer());
    }

    IEnumerator C_Hitface(ObscuredBool die)
    {
        m_Face.sprite = m_HitFace;
        yield return new WaitForSeconds((bool)die ? 1.1f : 0.6f);
        m_Face.sprite = m_NormalFace;
    }

    /// <summary>
    /// Same save, reset and redraw sequence as Change, but on the sword arrays. No "K" test is
    /// needed because j already starts at 0.
    /// </summary>
    public void ReplaceSword(ObscuredString job, ObscuredInt idx, ObscuredBool flag)
    {
        ObscuredInt j = 0;

        if (CSingleton<StringManager>.Instance.Compare(job, "S")) { j = 1; }
        else if (CSingleton<StringManager>.Instance.Compare(job, "A")) { j = 2; }
        else if (CSingleton<StringManager>.Instance.Compare(job, "W")) { j = 3; }
        else if (CSingleton<StringManager>.Instance.Compare(job, "D")) { j = 4; }

        CSingleton<PlayerData>.Instance.NowSwordIdx[j] = idx;
        CSingleton<PlayerData>.Instance.NowSwordFlag[j] = flag;

        // The loop length comes from NowArmorIdx, so the sword arrays need at least that many
        // entries.
        for (ObscuredInt i = 0; i < CSingleton<PlayerData>.Instance.NowArmorIdx.Length; i++)
        {
            string s = "NowSwordIdx";
            s = CSingleton<StringManager>.Instance.Concat(new string[] { s, i.ToString() });

            ObscuredPrefs.SetInt(s, CSingleton<PlayerData>.Instance.NowSwordIdx[i]);

            s = "NowSwordFlag";
            s = CSingleton<StringManager>.Instance.Concat(new string[] { s, i.ToString() });

            ObscuredPrefs.SetBool(s, CSingleton<PlayerData>.Instance.NowSwordFlag[i]);
        }

        GameDataManager.ResetCurrentCharacters(j);
        Character ch = GameDataManager.GetCurrentCharacters()[j];

        _Weapon[0].GetComponent<SpriteRenderer>().sprite = ch.PARTS["weapon1"];

        if (CSingleton<StringManager>.Instance.Compare(job, "S"))
        {
            // Class "S" shows "weapon2" in the second hand at SSwordLV 0 and a second copy of
            // "weapon1" at any other level.
            if (CSingleton<PlayerData>.Instance.SSwordLV == 0)
                _Weapon[1].GetComponent<SpriteRenderer>().sprite = ch.PARTS["weapon2"];
            else
                _Weapon[1].GetComponent<SpriteRenderer>().sprite = ch.PARTS["weapon1"];
        }
        else if (CSingleton<StringManager>.Instance.Compare(job, "A"))
        {
            // Every throw object gets the same "weapon2" sprite.
            for (int i = 0; i < _Throw.Length; i++)
                _Throw[i].GetComponent<SpriteRenderer>().sprite = ch.PARTS["weapon2"];
        }
    }
}
