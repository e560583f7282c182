/*
 * Fills one accessory-book entry's NGUI widgets from the Accessary record at the given index:
 * icon, ownership tint, level, name, ability text and added relic rate. All strings go through the
 * shared StringManager.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class AccessoryBookItemManager : MonoBehaviour
{
    public UISprite m_IconImage;
    public UILabel m_LvLabel;
    public UILabel m_NameLabel;
    public UILabel m_CommentLabel;
    public UILabel m_AddedRateLabel;

    public void SetData(ObscuredString type, List<Accessary> list, ObscuredInt idx)
    {
        // The ObscuredInt index converts to int for the lookup. An index outside the list throws.
        Accessary acc = list[idx];

        // The sprite name joins the set number and the accessory number with an underscore, so set
        // 3, accessory 7 gives "3_7". MakePixelPerfect then resizes the widget to the new sprite.
        m_IconImage.spriteName = CSingleton<StringManager>.Instance.Concat(
            acc.SET_NO.ToString(),
            "_",
            acc.ACC_NO.ToString()
            );
        m_IconImage.MakePixelPerfect();

        // Owned accessories show in full colour, and unowned ones are tinted black.
        m_IconImage.color = GameDataManager.GetUserAccessoryFlag(acc.SET_NO, acc.ACC_NO) ? Color.white : Color.black;

        m_LvLabel.text = "LV.1";

        m_NameLabel.text = CSingleton<StringManager>.Instance.Concat(
            acc.NAME,
            " ",
            acc.PARTS
            );

        // Double underscores in the ability text become line breaks. The cast to object selects
        // the single-argument Format overload, so VALUES fills only {0}.
        m_CommentLabel.text = string.Format(
            acc.ABILITY.ToString().Replace("__", "\n"),
            (object)acc.VALUES);

        m_AddedRateLabel.text = CSingleton<StringManager>.Instance.Concat(
            CSingleton<StringManager>.Instance.Format(
                CSingleton<StringManager>.Instance.GetString("str_accessary_added_relic_rate"),
                2
                ));
    }
}
