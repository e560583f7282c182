/*
 * Shows the details of one relic picked for resale. Each time the object is enabled, it reads the
 * selected slot number from a `ResellRelic` component and maps it through a fixed table to a relic
 * id. It then loads that relic's info from the `RelicAbility` singleton and sets the star sprite
 * from it. Finally it shows only the item object for that slot and copies the level text from the
 * matching `ResellRelic` item.
 */
using UnityEngine;

public class DeleteRelic : MonoBehaviour {
    [SerializeField] GameObject[] Item;
    [SerializeField] ResellRelic resellrelic;
    [SerializeField] UILabel Lv;

    public UISprite m_StarImg;

    RelicInfo info;

    /// <summary>
    /// Setting runs on every enable, so the panel always reflects the current `SeletNum` instead of
    /// whatever was shown last time.
    /// </summary>
    void OnEnable() {
        Setting();
    }

    /// <summary>
    /// Maps slots 1–20 to relic ids through a fixed, non-sequential table (slot 2 → id 11, slot 9 →
    /// id 16). It then passes the slot number on. Any other value matches no branch, so `info`, the
    /// sprite, the items and the label all keep their previous state.
    /// </summary>
    public void Setting() {
        
        if (resellrelic.SeletNum == 1) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(3);
            Setting(1);
        } else if(resellrelic.SeletNum == 2) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(11);
            Setting(2);
        } else if (resellrelic.SeletNum == 3) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(7);
            Setting(3);
        } else if (resellrelic.SeletNum == 4) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(17);
            Setting(4);
        } else if (resellrelic.SeletNum == 5) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(18);
            Setting(5);
        } else if (resellrelic.SeletNum == 6) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(19);
            Setting(6);
        } else if (resellrelic.SeletNum == 7) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(20);
            Setting(7);
        } else if (resellrelic.SeletNum == 8) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(21);
            Setting(8);
        } else if (resellrelic.SeletNum == 9) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(16);
            Setting(9);
        } else if (resellrelic.SeletNum == 10) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(22);
            Setting(10);
        } else if (resellrelic.SeletNum == 11) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(23);
            Setting(11);
        } else if (resellrelic.SeletNum == 12) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(12);
            Setting(12);
        } else if (resellrelic.SeletNum == 13) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(9);
            Setting(13);
        } else if (resellrelic.SeletNum == 14) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(15);
            Setting(14);
        } else if (resellrelic.SeletNum == 15) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(10);
            Setting(15);
        } else if (resellrelic.SeletNum == 16) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(13);
            Setting(16);
        } else if (resellrelic.SeletNum == 17) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(14);
            Setting(17);
        } else if (resellrelic.SeletNum == 18) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(24);
            Setting(18);
        } else if (resellrelic.SeletNum == 19) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(25);
            Setting(19);
        } else if (resellrelic.SeletNum == 20) {
            info = CSingleton<RelicAbility>.Instance.Get_RelicInfo(26);
            Setting(20);
        } 
    }

    /// <summary>
    /// Turns the 1-based slot into a 0-based index: slot 3 becomes 2, so `Item[2]` is shown and
    /// every other item is hidden. The same index reads `resellrelic.Item`, so both arrays are
    /// matched by position.
    /// </summary>
    void Setting(int _num) {
        _num--;
        m_StarImg.spriteName = info.ImgName;
        // Resizes the sprite widget to the native size of the newly assigned sprite, since
        // different relic images may differ in size.
        m_StarImg.MakePixelPerfect();
        for (int i = 0; i < Item.Length; i++) {
            if (_num == i) {
                Item[i].SetActive(true);
                Lv.text = resellrelic.Item[i].GetComponent<ReSellItem>().ReSellLV.text;
            } else {
                Item[i].SetActive(false);
            }
        }
    }


}
