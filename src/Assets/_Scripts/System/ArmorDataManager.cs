/*
 * Loads armor rows from the "Armor" XML into a cached list and answers per-level questions about
 * them: stat values, sprite and localization keys, free-unlock values, acquisition text and a
 * price pair. GetArmorList fills the list on first use, so each lookup goes through it rather than
 * the field. The level passed in is used directly as a list index, so the order of nodes in the
 * XML defines which row is which level. Where a row's free field holds several comma-separated
 * values, the job letters K, S, A, W and D pick entries 0 to 4 of it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using CodeStage.AntiCheat.ObscuredTypes;

public class ArmorDataManager : CSingleton<ArmorDataManager>
{
    /// <summary>
    /// Cached rows in XML node order; the position in this list is the level number used by every
    /// lookup below.
    /// </summary>
    List<ArmorData> m_ArmorList = new List<ArmorData>();

    public ArmorDataManager() 
    {

    }

    /// <summary>
    /// Appends one ArmorData per root/armor node without clearing the list first, so calling it on
    /// an already filled list duplicates every row. Each node needs lv, power, set and free
    /// children; a missing one makes the indexer return null and InnerText throw.
    /// </summary>
    public void SetArmorData()
    {
        XmlDocument xd = XMLParseManager.Instance.Parse("Armor");
        XmlNodeList xnArmorList = xd.SelectNodes("root/armor");

        for (int i = 0; i < (int)xnArmorList.Count; i++)
        {
            XmlNode xn = xnArmorList[i];
            ArmorData ArmorItems = new ArmorData();
            {
                ArmorItems.Lv = StringManager.Instance.StringToFloat(xn["lv"].InnerText);
                ArmorItems.Power = StringManager.Instance.StringToFloat(xn["power"].InnerText);
                ArmorItems.Set = StringManager.Instance.StringToFloat(xn["set"].InnerText);
                // Kept as raw text; Get_Free and GetComment split it on commas when they need it.
                ArmorItems.Free = xn["free"].InnerText;
            }

            m_ArmorList.Add(ArmorItems);
        }
    }

    public List<ArmorData> GetArmorList ()
    {
        // An empty list is the only "not loaded yet" signal, so an XML with no armor nodes gets
        // parsed again on every call.
        if (m_ArmorList.Count == 0)
        {
            SetArmorData();
        }

        return m_ArmorList;
    }

    /// <summary>
    /// The type string picks the field, and an unrecognised type returns 0. For index 0 the power
    /// and set branches return 0 without touching the list, while "lv" still reads row 0. Any other
    /// index past the end of the list throws.
    /// </summary>
    public ObscuredFloat ArmorIndex (ObscuredInt idx , string type)
    {
        List<ArmorData> ArmorList = GetArmorList();

        if(StringManager.Instance.Compare(type, "lv")) return ArmorList[idx].Lv;
        if (StringManager.Instance.Compare(type, "power")) return ((int)idx==0)?(ObscuredFloat)0f:ArmorList[idx].Power;
        if (StringManager.Instance.Compare(type, "set")) return ((int)idx==0)?(ObscuredFloat)0f:ArmorList[(idx)].Set;
        return 0f;
    }

    /// <summary>
    /// Builds a sprite name from a job prefix and the level, e.g. job "S" with lv 3 gives "Slv3".
    /// An unrecognised job leaves the prefix empty, so the result is the bare level such as "3".
    /// </summary>
    public ObscuredString Get_SpriteName (ObscuredString job, ObscuredInt lv)
    {
        string nextSet_Del = string.Empty;

        if (StringManager.Instance.Compare(job, "K")) nextSet_Del = "Klv";
        else if (StringManager.Instance.Compare(job, "S")) nextSet_Del = "Slv";
        else if (StringManager.Instance.Compare(job, "A")) nextSet_Del = "Alv";
        else if (StringManager.Instance.Compare(job, "W")) nextSet_Del = "Wlv";
        else if (StringManager.Instance.Compare(job, "D")) nextSet_Del = "Dlv";

        nextSet_Del = StringManager.Instance.Concat(new String[] { nextSet_Del, lv.ToString() });

        return nextSet_Del;
    }

    /// <summary>
    /// Returns a two-element pair. A free field with one value fills element 1 and leaves element 0
    /// at 0, for any job; with several values, element 0 gets the entry for the job and element 1
    /// stays 0. Example: "7" gives {0, 7}; "3,5,10,2,4" with job "A" gives {10, 0}. A multi-value
    /// field needs at least as many entries as the job's position, and an unrecognised job returns
    /// {0, 0}.
    /// </summary>
    public ObscuredInt[] Get_Free (ObscuredString job, ObscuredInt lv)
    {
        ObscuredInt[] FreeDel = new ObscuredInt[2] { 0, 0 };

        List<ArmorData> ArmorList = GetArmorList();

        string[] FreeStr = ArmorList[lv].Free.ToString().Split(',');
        int[] FreeInt = new int[FreeStr.Length];

        for (int i = 0; i < FreeInt.Length; i++)
        {
            // Each comma-separated piece is converted on its own, so spaces or empty pieces depend
            // on how StringToInteger treats them.
            FreeInt[i] = StringManager.Instance.StringToInteger(FreeStr[i]);
        }

        // The entry count, not the job, decides this branch, so a single value applies to every
        // job.
        if (FreeInt.Length == 1)
        {
            FreeDel[1] = FreeInt[0];
        }
        else if (StringManager.Instance.Compare(job, "K"))
        {
            FreeDel[0] = FreeInt[0];
        }
        else if (StringManager.Instance.Compare(job, "S"))
        {
            FreeDel[0] = FreeInt[1];
        }
        else if (StringManager.Instance.Compare(job, "A"))
        {
            FreeDel[0] = FreeInt[2];
        }
        else if (StringManager.Instance.Compare(job, "W"))
        {
            FreeDel[0] = FreeInt[3];
        }
        else if (StringManager.Instance.Compare(job, "D"))
        {
            FreeDel[0] = FreeInt[4];
        }

        return FreeDel;
    }

    /// <summary>
    /// Builds a localization key without touching the list; the suffix is lv + 1, so job "K" at lv
    /// 0 gives "str_k_armor_name_1". The job is lowercased before it goes into the key.
    /// </summary>
    public ObscuredString GetArmorName(ObscuredString job, ObscuredInt lv)
    {
        string nextSet_Del = "str_" + job.ToString().ToLower() + "_armor_name_" + ((int)lv + 1).ToString();

        return nextSet_Del;
    }

    /// <summary>
    /// Builds the acquisition text shown for a level from its free field and localized strings,
    /// picking the free-field entry that belongs to the job.
    /// </summary>
    public ObscuredString GetComment(ObscuredString job, ObscuredInt lv)
    {
        List<ArmorData> ArmorList = GetArmorList();

        // A level equal to the row count, one past the last row, yields an empty string; larger
        // values still index past the end and throw.
        if ((int)lv == GetArmorList().Count)
        {
            return string.Empty;
        }

        string[] FreeStr = ArmorList[lv].Free.ToString().Split(',');

        string Free = string.Empty;

        // A first entry of "0" means the armor is bought with gold, and this check runs before any
        // job check.
        if (StringManager.Instance.Compare(FreeStr[0], "0"))
        {
            Free = StringManager.Instance.GetString("str_buy_gold");
        }
        else if (StringManager.Instance.Compare(job, "K"))
        {
            // A single value: job name, a space, the value, then the automatic-get text. The S, A,
            // W and D branches repeat this pattern with their own job string.
            if (FreeStr.Length == 1)
            {
                Free = StringManager.Instance.Concat(
                    new string[] { StringManager.Instance.GetString("str_job_k"), ' '.ToString(), FreeStr[0], StringManager.Instance.GetString("str_sword_get_auto") });
            }
            else
            {
                // Knight rows with several values put entry 0 in front of the stage-clear text.
                Free = StringManager.Instance.Concat(
                    new string[] { FreeStr[0],
                        StringManager.Instance.GetString("str_stage_clear_get") });
            }
        }
        else if (StringManager.Instance.Compare(job, "S"))
        {
            if (FreeStr.Length == 1)
            {
                Free = StringManager.Instance.Concat(
                    new string[] { StringManager.Instance.GetString("str_job_s"), ' '.ToString(), FreeStr[0], StringManager.Instance.GetString("str_sword_get_auto") });
            }
            else
            {
                // Entry 1 sits between the hero-level text and the arrival text.
                Free = StringManager.Instance.Concat(
                    new string[] { StringManager.Instance.GetString("str_hero_lv"),
                        FreeStr[1],
                        StringManager.Instance.GetString("str_arrival_get") });
            }
        }
        else if (StringManager.Instance.Compare(job, "A"))
        {
            if (FreeStr.Length == 1)
            {
                Free = StringManager.Instance.Concat(
                    new string[] { StringManager.Instance.GetString("str_job_a"), ' '.ToString(), FreeStr[0], StringManager.Instance.GetString("str_sword_get_auto") });
            }
            else
            {
                // Each playtime text is a format string filled with one argument. Levels 2 and 6
                // use the fixed values "1" and "6" for the hour text instead of entry 2; level 1
                // fills the minute text from entry 2, and every other level fills the day text
                // from entry 2.
                if ((int)lv == 1)
                    Free = string.Format(StringManager.Instance.GetString("str_playtime_minute"),
                        FreeStr[2]);
                else if ((int)lv == 2)
                    Free = string.Format(StringManager.Instance.GetString("str_playtime_hour"), "1");
                else if ((int)lv == 6)
                    Free = string.Format(StringManager.Instance.GetString("str_playtime_hour"), "6");
                else
                    Free = string.Format(StringManager.Instance.GetString("str_playtime_day"),
                        FreeStr[2]);
            }
        }
        else if (StringManager.Instance.Compare(job, "W"))
        {
            if (FreeStr.Length == 1)
            {
                Free = StringManager.Instance.Concat(
                    new string[] { StringManager.Instance.GetString("str_job_w"), ' '.ToString(), FreeStr[0], StringManager.Instance.GetString("str_sword_get_auto") });
            }
            else
            {
                // Entry 3 comes first, followed by the return-get text.
                Free = StringManager.Instance.Concat(
                    new string[] { FreeStr[3], StringManager.Instance.GetString("str_return_auto_get") });
            }
        }
        else if (StringManager.Instance.Compare(job, "D"))
        {
            if (FreeStr.Length == 1)
            {
                Free = StringManager.Instance.Concat(
                    new string[] { StringManager.Instance.GetString("str_job_d"), ' '.ToString(), FreeStr[0], StringManager.Instance.GetString("str_sword_get_auto") });
            }
            else
            {
                // Armor shop text, a space, entry 4, then the count-beyond text.
                Free = StringManager.Instance.Concat(
                    new string[] { StringManager.Instance.GetString("str_shop_msg_armor"),
                        ' '.ToString(),
                        FreeStr[4],
                        StringManager.Instance.GetString("str_cnt_beyond_get") });
            }
        }

        // An unrecognised job with a non-"0" first entry leaves this empty.
        return Free;
    }

    /// <summary>
    /// A fixed table for levels 1 to 49 that never reads the XML. Element 0 is 2 at levels 3, 4 and
    /// every third level from 7 through 49, and 1 at the other levels; element 1 is the amount,
    /// e.g. lv 10 gives {2, 1200}.
    /// </summary>
    public ObscuredInt[] GetPrice (ObscuredInt lv)
    {
        ObscuredInt[] Price = new ObscuredInt[2] { 0, 0 };

        // The obscured level is cast to int once per comparison so it can be checked against plain
        // integer literals.
        if ((int)lv == 1)
        {
            Price[0] = 1;
            Price[1] = 30;
        }
        else if ((int)lv == 2)
        {
            Price[0] = 1;
            Price[1] = 60;
        }
        else if ((int)lv == 3)
        {
            Price[0] = 2;
            Price[1] = 250;
        }
        else if ((int)lv == 4)
        {
            Price[0] = 2;
            Price[1] = 400;
        }
        else if ((int)lv == 5)
        {
            Price[0] = 1;
            Price[1] = 200;
        }
        else if ((int)lv == 6)
        {
            Price[0] = 1;
            Price[1] = 300;
        }
        else if ((int)lv == 7)
        {
            Price[0] = 2;
            Price[1] = 700;
        }
        else if ((int)lv == 8)
        {
            Price[0] = 1;
            Price[1] = 400;
        }
        else if ((int)lv == 9)
        {
            Price[0] = 1;
            Price[1] = 500;
        }
        else if ((int)lv == 10)
        {
            Price[0] = 2;
            Price[1] = 1200;
        }
        else if ((int)lv == 11)
        {
            Price[0] = 1;
            Price[1] = 700;
        }
        else if ((int)lv == 12)
        {
            Price[0] = 1;
            Price[1] = 1000;
        }
        else if ((int)lv == 13)
        {
            Price[0] = 2;
            Price[1] = 1800;
        }
        else if ((int)lv == 14)
        {
            Price[0] = 1;
            Price[1] = 1500;
        }
        else if ((int)lv == 15)
        {
            Price[0] = 1;
            Price[1] = 2000;
        }
        else if ((int)lv == 16)
        {
            Price[0] = 2;
            Price[1] = 2400;
        }
        else if ((int)lv == 17)
        {
            Price[0] = 1;
            Price[1] = 2500;
        }
        else if ((int)lv == 18)
        {
            Price[0] = 1;
            Price[1] = 3000;
        }
        else if ((int)lv == 19)
        {
            Price[0] = 2;
            Price[1] = 3400;
        }
        else if ((int)lv == 20)
        {
            Price[0] = 1;
            Price[1] = 3500;
        }
        else if ((int)lv == 21)
        {
            Price[0] = 1;
            Price[1] = 4000;
        }
        else if ((int)lv == 22)
        {
            Price[0] = 2;
            Price[1] = 4500;
        }
        else if ((int)lv == 23)
        {
            Price[0] = 1;
            Price[1] = 4500;
        }
        else if ((int)lv == 24)
        {
            Price[0] = 1;
            Price[1] = 5000;
        }
        else if ((int)lv == 25)
        {
            Price[0] = 2;
            Price[1] = 5900;
        }
        else if ((int)lv == 26)
        {
            Price[0] = 1;
            Price[1] = 5500;
        }
        else if ((int)lv == 27)
        {
            Price[0] = 1;
            Price[1] = 6000;
        }
        else if ((int)lv == 28)
        {
            Price[0] = 2;
            Price[1] = 7300;
        }
        else if ((int)lv == 29)
        {
            Price[0] = 1;
            Price[1] = 6500;
        }
        else if ((int)lv == 30)
        {
            Price[0] = 1;
            Price[1] = 7000;
        }
        else if ((int)lv == 31)
        {
            Price[0] = 2;
            Price[1] = 8900;
        }
        else if ((int)lv == 32)
        {
            Price[0] = 1;
            Price[1] = 7500;
        }
        else if ((int)lv == 33)
        {
            Price[0] = 1;
            Price[1] = 8000;
        }
        else if ((int)lv == 34)
        {
            Price[0] = 2;
            Price[1] = 10600;
        }
        else if ((int)lv == 35)
        {
            Price[0] = 1;
            Price[1] = 8500;
        }
        else if ((int)lv == 36)
        {
            Price[0] = 1;
            Price[1] = 9000;
        }
        else if ((int)lv == 37)
        {
            Price[0] = 2;
            Price[1] = 12300;
        }
        else if ((int)lv == 38)
        {
            Price[0] = 1;
            Price[1] = 9500;
        }
        else if ((int)lv == 39)
        {
            Price[0] = 1;
            Price[1] = 10000;
        }
        else if ((int)lv == 40)
        {
            Price[0] = 2;
            Price[1] = 14100;
        }
        else if ((int)lv == 41)
        {
            Price[0] = 1;
            Price[1] = 10500;
        }
        else if ((int)lv == 42)
        {
            Price[0] = 1;
            Price[1] = 11000;
        }
        else if ((int)lv == 43)
        {
            Price[0] = 2;
            Price[1] = 16100;
        }
        else if ((int)lv == 44)
        {
            Price[0] = 1;
            Price[1] = 11500;
        }
        else if ((int)lv == 45)
        {
            Price[0] = 1;
            Price[1] = 12000;
        }
        else if ((int)lv == 46)
        {
            Price[0] = 2;
            Price[1] = 18100;
        }
        else if ((int)lv == 47)
        {
            Price[0] = 1;
            Price[1] = 12500;
        }
        else if ((int)lv == 48)
        {
            Price[0] = 1;
            Price[1] = 13000;
        }
        else if ((int)lv == 49)
        {
            Price[0] = 2;
            Price[1] = 20000;
        }

        // Level 0, negative levels and levels above 49 match no branch and return {0, 0}.
        return Price;
    }
}
