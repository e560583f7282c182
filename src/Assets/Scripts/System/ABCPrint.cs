using System;
using System.Globalization;

// 큰 수 단위 표시: 1234 -> 1.23A, 1234567 -> 1.23B ... Z 다음은 AA, AB ...
public class ABCPrint
{
    public string Calcul(double value)
    {
        if (value < 0)
        {
            return "-" + Calcul(-value);
        }

        if (value < 1000 || double.IsInfinity(value))
        {
            return Math.Floor(value).ToString(CultureInfo.InvariantCulture);
        }

        // 1000 의 몇 제곱인지 (반올림 오차로 1000 이 되면 한 단위 올림)
        int unit = (int)(Math.Log10(value) / 3);
        // Truncates to two decimals; the 1e-9 lifts values like 122.9999999 back to 123 before
        // flooring.
        double number = Math.Floor(value / Math.Pow(1000, unit) * 100 + 1e-9) / 100;
        if (number >= 1000)
        {
            number /= 1000;
            unit++;
        }
        return number.ToString("0.00", CultureInfo.InvariantCulture) + UnitName(unit);
    }

    // 1 -> A, 26 -> Z, 27 -> AA
    private string UnitName(int unit)
    {
        string name = string.Empty;
        while (unit > 0)
        {
            // Decrementing first makes the digits 1-based with no zero, so 26 gives Z and 27 gives
            // AA.
            unit--;
            name = (char)('A' + unit % 26) + name;
            unit /= 26;
        }
        return name;
    }
}
