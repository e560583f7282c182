/*
 * Turns an amount into a price string in the currency chosen from the device's system language.
 * The Korean branch shows the amount itself after a won sign. GetGlobalCash picks one converter
 * per language group. Every other converter looks the amount up in its own fixed table of thirteen
 * price points and formats the matching local price. An amount missing from a table yields a zero
 * price, and a language with no branch yields an empty string. The class keeps no state and is
 * reached through its CSingleton Instance.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ConvertCashManager : CSingleton<ConvertCashManager> {
	
	public ObscuredString GetGlobalCash(ObscuredInt args)
	{
		ObscuredString result = string.Empty;
		// Application.systemLanguage is the device's OS language, not its region, so a
		// Spanish-language device gets dollar prices wherever it is.
		SystemLanguage lang = Application.systemLanguage;
		
		if (lang == SystemLanguage.Korean)
		{
			result = ConvertToKorean(args);
		}
		else if (lang == SystemLanguage.English || 
		         lang == SystemLanguage.Spanish ||
		         lang == SystemLanguage.French ||
		         lang == SystemLanguage.German ||
		         lang == SystemLanguage.Portuguese ||
		         lang == SystemLanguage.Italian ||
		         lang == SystemLanguage.Russian) //dollar
		{
			result = ConvertToDolla(args);
		}
		else if (lang == SystemLanguage.Chinese ||
		         lang == SystemLanguage.ChineseSimplified ||
		         lang == SystemLanguage.ChineseTraditional) //yen
		{
			result = ConvertToYenForChina(args);
		}
		else if (lang == SystemLanguage.Japanese) //yen
		{
			result = ConvertToYenForJapan(args);
		}
		else if (lang == SystemLanguage.Turkish) //TRY
		{
			result = ConvertToTurki(args);
		}
		else if (lang == SystemLanguage.Vietnamese) //vnd
		{
			result = ConverToVietnam(args);
		}
		else if (lang == SystemLanguage.Indonesian) //IDR
		{
			result = ConverToIndonesia(args);
		}
		else if (lang == SystemLanguage.Thai) //thb
		{
			result = ConvertToThai(args);
		}
		// Languages with no branch here, such as Arabic, fall through every test and get the
		// initial empty string.
		return result;
	}
	
	private ObscuredString ConvertToKorean(ObscuredInt args)
	{
		// This converter has no table, so any amount, including one no other converter lists, is
		// shown after the won sign with AddComma's grouping.
		ObscuredString result = StringManager.Instance.Concat(new string[] {"￦", StringManager.Instance.AddComma((int)args)});
		return result;
	}
	
	private ObscuredString ConvertToDolla(ObscuredInt args)
	{
		// Stays 0 when args matches no case, so an unlisted amount is shown as "$0".
		ObscuredFloat price = 0f;
		switch ((int)args)
		{
		case 1000: price = 0.99f; break;
		// Traced example: GetGlobalCash(3300) on an English device lands here, and the result is
		// "$2.99".
		case 3300: price = 2.99f; break;
		case 5500: price = 4.99f; break;
		case 6600: price = 5.99f; break;
		case 9900: price = 8.99f; break;
		case 11000: price = 9.99f; break;
		case 22000: price = 19.99f; break;
		case 29000: price = 25.99f; break;
		case 33000: price = 29.99f; break;
		case 49000: price = 43.99f; break;
		case 66000: price = 58.99f; break;
		case 99000: price = 87.99f; break;
		case 121000: price = 107.99f; break;
		}

		// float.ToString follows the current culture, so the decimal separator depends on the
		// device settings.
		ObscuredString result = StringManager.Instance.Concat(new string[] {"$", price.ToString()});
		return result;
	}
	
	private ObscuredString ConvertToYenForChina(ObscuredInt args)
	{
		// ¥ == ¥ or 元
		ObscuredInt pirce = 0;
		switch ((int)args)
		{
		case 1000: pirce = 6; break;
		case 3300: pirce = 20; break;
		case 5500: pirce = 33; break;
		case 6600: pirce = 40; break;
		case 9900: pirce = 60; break;
		case 11000: pirce = 66; break;
		case 22000: pirce = 132; break;
		case 29000: pirce = 173; break;
		case 33000: pirce = 197; break;
		case 49000: pirce = 293; break;
		case 66000: pirce = 394; break;
		case 99000: pirce = 592; break;
		case 121000: pirce = 724; break;
		}
		// China's prices are whole numbers, so they go through AddComma, and the yuan sign follows
		// the number. For example, 121000 maps to 724 and is shown as "724元".
		ObscuredString result = StringManager.Instance.Concat(new string[] {StringManager.Instance.AddComma(pirce), "元"});
		return result;
	}
	
	private ObscuredString ConvertToYenForJapan(ObscuredInt args)
	{
		// ¥ == ¥ or 元
		ObscuredInt pirce = 0;
		switch ((int)args)
		{
		case 1000: pirce = 100; break;
		case 3300: pirce = 330; break;
		case 5500: pirce = 540; break;
		case 6600: pirce = 650; break;
		case 9900: pirce = 980; break;
		case 11000: pirce = 1080; break;
		case 22000: pirce = 2200; break;
		case 29000: pirce = 2900; break;
		case 33000: pirce = 3300; break;
		case 49000: pirce = 4900; break;
		case 66000: pirce = 6500; break;
		case 99000: pirce = 9800; break;
		case 121000: pirce = 11900; break;
		}
		// The yen sign goes before the grouped number. For example, 121000 maps to 11900.
		ObscuredString result = StringManager.Instance.Concat(new string[] {"￥", StringManager.Instance.AddComma(pirce)});
		return result;
	}
	
	private ObscuredString ConvertToTurki(ObscuredInt args)
	{
		ObscuredFloat pirce = 0f;
		switch ((int)args)
		{
		case 1000: pirce = 3f; break;
		case 3300: pirce = 10f; break;
		case 5500: pirce = 17f; break;
		case 6600: pirce = 20f; break;
		case 9900: pirce = 30f; break;
		case 11000: pirce = 34f; break;
		case 22000: pirce = 68f; break;
		case 29000: pirce = 89f; break;
		case 33000: pirce = 101f; break;
		case 49000: pirce = 150f; break;
		case 66000: pirce = 203f; break;
		case 99000: pirce = 304f; break;
		case 121000: pirce = 372f; break;
		}
		// The prefix is joined with no space. A float with no fraction prints without decimals, so
		// 3300 gives "TRY10".
		ObscuredString result = StringManager.Instance.Concat(new string[] {"TRY", pirce.ToString()});
		return result;
	}
	
	private ObscuredString ConvertToThai(ObscuredInt args)
	{
		ObscuredFloat pirce = 0f;
		switch ((int)args)
		{
		case 1000: pirce = 30f; break;
		case 3300: pirce = 95f; break;
		case 5500: pirce = 160f; break;
		case 6600: pirce = 195f; break;
		case 9900: pirce = 290f; break;
		case 11000: pirce = 330f; break;
		case 22000: pirce = 650f; break;
		case 29000: pirce = 850f; break;
		case 33000: pirce = 970f; break;
		case 49000: pirce = 1430f; break;
		case 66000: pirce = 1930f; break;
		case 99000: pirce = 2900f; break;
		case 121000: pirce = 3550f; break;
		}
		// Same pattern as Turkish, with no AddComma grouping: 49000 gives "THB1430".
		ObscuredString result = StringManager.Instance.Concat(new string[] {"THB", pirce.ToString()});
		return result;
	}
	
	private ObscuredString ConverToIndonesia(ObscuredInt args)
	{
		ObscuredInt pirce = 0;
		switch ((int)args)
		{
		case 1000: pirce = 12000; break;
		case 3300: pirce = 39000; break;
		case 5500: pirce = 65000; break;
		case 6600: pirce = 78000; break;
		case 9900: pirce = 117000; break;
		case 11000: pirce = 130000; break;
		case 22000: pirce = 259000; break;
		case 29000: pirce = 341000; break;
		case 33000: pirce = 388000; break;
		case 49000: pirce = 575000; break;
		case 66000: pirce = 774000; break;
		case 99000: pirce = 1161000; break;
		case 121000: pirce = 1420000; break;
		}
		// Indonesian prices pass a million (99000 maps to 1161000), so they are grouped with
		// AddComma after the Rp prefix.
		ObscuredString result = StringManager.Instance.Concat(new string[] {"Rp", StringManager.Instance.AddComma(pirce)});
		return result;
	}
	
	private ObscuredString ConverToVietnam(ObscuredInt args)
	{
		ObscuredInt pirce = 0;
		switch ((int)args)
		{
		case 1000: pirce = 20000; break;
		case 3300: pirce = 66000; break;
		case 5500: pirce = 110000; break;
		case 6600: pirce = 133000; break;
		case 9900: pirce = 199000; break;
		case 11000: pirce = 222000; break;
		case 22000: pirce = 443000; break;
		case 29000: pirce = 584000; break;
		case 33000: pirce = 665000; break;
		case 49000: pirce = 987000; break;
		case 66000: pirce = 1330000; break;
		case 99000: pirce = 1992000; break;
		case 121000: pirce = 2435000; break;
		}
		// The dong sign goes before the grouped amount. For example, 121000 maps to 2435000.
		ObscuredString result = StringManager.Instance.Concat(new string[] {"₫", StringManager.Instance.AddComma(pirce)});
		return result;
	}
}
