/*
 * Serves localized text by key from a tab-separated table in Resources, loading it lazily and
 * reloading whenever Localization.language changes, and wraps a few invariant-culture string and
 * number conversions.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// 게임 텍스트 표 (Resources/Text/StringTable_언어.txt, 없으면 영어 StringTable.txt) 와 문자열 도우미
public class StringManager : CSingleton<StringManager>
{
    private Dictionary<string, string> m_Table = null;
    private string m_Language = null;

    // 한 줄에 키 하나: "키<TAB>텍스트", 텍스트 안의 \n 은 줄바꿈
    private void LoadTable()
    {
        m_Table = new Dictionary<string, string>();
        m_Language = Localization.language;
        TextAsset asset = Resources.Load("Text/StringTable_" + m_Language, typeof(TextAsset)) as TextAsset;
        if (asset == null)
        {
            asset = Resources.Load("Text/StringTable", typeof(TextAsset)) as TextAsset;
        }
        // Trimming '\r' lets CRLF files work; lines without a tab are skipped, text after a second
        // tab is dropped, and a repeated key keeps its last value.
        foreach (string line in asset.text.Split('\n'))
        {
            string[] parts = line.TrimEnd('\r').Split('\t');
            if (parts.Length >= 2)
            {
                m_Table[parts[0]] = parts[1].Replace("\\n", "\n");
            }
        }
    }

    // 없는 키는 키 그대로 보여준다 (언어가 바뀌면 표를 다시 읽는다)
    public string GetString(string key)
    {
        // A language switch is noticed here on the next lookup, not when it happens.
        if (m_Table == null || m_Language != Localization.language)
        {
            LoadTable();
        }
        string text;
        // A null key or a missing key returns the key itself, which StorySpriteManager relies on
        // to test whether a page exists.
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

    // 1234567 -> "1,234,567" (소수는 둘째 자리까지)
    public string AddComma(double value)
    {
        // Example: 1234.567 gives "1,234.57" and 1234.0 gives "1,234"; invariant culture keeps ','
        // and '.' whatever the device locale.
        return value.ToString("#,##0.##", CultureInfo.InvariantCulture);
    }

    // length 자리까지 앞에 0 을 채운다: SetZero(5, 2) -> "05", SetZero(7) -> "007"
    public string SetZero(int value, int length = 3)
    {
        return value.ToString().PadLeft(length, '0');
    }

    public string Format(string format, float value)
    {
        return string.Format(CultureInfo.InvariantCulture, format, value);
    }
}
