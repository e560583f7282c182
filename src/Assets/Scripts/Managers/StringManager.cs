using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The game's text table (Resources/Text/StringTable.txt) and its string helpers
public class StringManager : CSingleton<StringManager>
{
    private Dictionary<string, string> m_Table = null;

    // One line per key: "key<TAB>text"; a \n in the text is a newline
    private void LoadTable()
    {
        m_Table = new Dictionary<string, string>();
        TextAsset asset = Resources.Load("Text/StringTable", typeof(TextAsset)) as TextAsset;
        foreach (string line in asset.text.Split('\n'))
        {
            string[] parts = line.TrimEnd('\r').Split('\t');
            if (parts.Length >= 2)
            {
                m_Table[parts[0]] = parts[1].Replace("\\n", "\n");
            }
        }
    }

    // A missing key shows the key itself
    public string GetString(string key)
    {
        if (m_Table == null)
        {
            LoadTable();
        }
        string text;
        return key != null && m_Table.TryGetValue(key, out text) ? text : key;
    }

    public string Concat(params string[] values)
    {
        return string.Concat(values);
    }

    public bool Compare(string a, string b)
    {
        return string.Equals(a, b);
    }

    public int StringToInteger(object value)
    {
        return int.Parse(value.ToString(), CultureInfo.InvariantCulture);
    }

    public float StringToFloat(string value)
    {
        return float.Parse(value, CultureInfo.InvariantCulture);
    }

    // 1234567 -> "1,234,567" (a fraction keeps up to two decimals)
    public string AddComma(double value)
    {
        return value.ToString("#,##0.##", CultureInfo.InvariantCulture);
    }

    // Zero padding to length digits: SetZero(5, 2) -> "05", SetZero(7) -> "007"
    public string SetZero(int value, int length = 3)
    {
        return value.ToString().PadLeft(length, '0');
    }

    public string Format(string format, float value)
    {
        return string.Format(CultureInfo.InvariantCulture, format, value);
    }
}
