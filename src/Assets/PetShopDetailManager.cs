/*
 * Shows a preview panel with the five pet sprites for one shop skin number. Awake stores the
 * single instance for PetShopCellManager to reach and hides the panel. SetCostume shows the panel,
 * looks the skin up by number, and fills each slot from either the default Char1 sprites or the
 * skin's PetSkin sprites.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class PetShopDetailManager : MonoBehaviour
{
    private static PetShopDetailManager m_Instance = null;

    public static PetShopDetailManager Instance
    {
        get { return m_Instance; }
    }

    public UILabel m_TitleLabel;

    public UISprite m_KPetSprite;
    public UISprite m_SPetSprite;
    public UISprite m_APetSprite;
    public UISprite m_WPetSprite;
    public UISprite m_DPetSprite;

    void Awake()
    {
        // The static instance is only set in Awake, so Instance is null until this panel's object
        // has been awake once.
        m_Instance = this;

        // Hide also plays the click sound, so that sound plays once when the panel starts.
        this.Hide();
    }

    public void SetCostume(ObscuredInt no)
    {
        this.Show();

        Dictionary<string, string> dic = GameDataManager.GetPetShopListByNo(no);

        m_TitleLabel.text = dic["name"];

        UIAtlas atlas = Resources.Load("Atlas/Char1", typeof(UIAtlas)) as UIAtlas;
        Vector3 vec3 = new Vector3(0.7f, 0.7f, 1f);
        // Number 0 is the default set: Char1 atlas at scale 0.7; any other number uses the PetSkin
        // atlas at scale 1.2.
        if (no > 0)
        {
            atlas = Resources.Load("Atlas/PetSkin", typeof(UIAtlas)) as UIAtlas;
            vec3 = new Vector3(1.2f, 1.2f, 1f);
        }

        m_KPetSprite.atlas = atlas;
        // The default set uses fixed sprite names per slot; skins build names from "path" plus a
        // slot suffix _K_1, _S_1, _A_1, _W_1 or _D_1.
        m_KPetSprite.spriteName = ( no == 0 ) ? "dragon5" : StringManager.Instance.Concat(dic["path"], "_K_1");
        m_KPetSprite.MakePixelPerfect();
        // The scale is set after MakePixelPerfect, so every slot of a set ends with the same
        // scale.
        m_KPetSprite.transform.localScale = vec3;
        m_SPetSprite.atlas = atlas;
        m_SPetSprite.spriteName = (no == 0) ? "wolf5" : StringManager.Instance.Concat(dic["path"], "_S_1");
        m_SPetSprite.MakePixelPerfect();
        m_SPetSprite.transform.localScale = vec3;
        m_APetSprite.atlas = atlas;
        m_APetSprite.spriteName = (no == 0) ? "unicone5" : StringManager.Instance.Concat(dic["path"], "_A_1");
        m_APetSprite.MakePixelPerfect();
        m_APetSprite.transform.localScale = vec3;
        m_WPetSprite.atlas = atlas;
        m_WPetSprite.spriteName = (no == 0) ? "bird5" : StringManager.Instance.Concat(dic["path"], "_W_1");
        m_WPetSprite.MakePixelPerfect();
        m_WPetSprite.transform.localScale = vec3;
        m_DPetSprite.atlas = atlas;
        m_DPetSprite.spriteName = (no == 0) ? "deer5" : StringManager.Instance.Concat(dic["path"], "_D_1");
        m_DPetSprite.MakePixelPerfect();
        m_DPetSprite.transform.localScale = vec3;

    }

    public void Show()
    {
        SoundGM.Instance.CallSound_1();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        SoundGM.Instance.CallSound_1();
        this.gameObject.SetActive(false);
    }
}
