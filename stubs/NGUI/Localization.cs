// Stand-in for NGUI's Localization: looks keys up in the current language's table (tables are given with Set); an unknown key comes back as itself.
using System.Collections.Generic;

public static class Localization
{
	private static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();
	private static string mLanguage;

	// Switching to a language with no table makes every key come back as itself.
	public static string language
	{
		get { return mLanguage; }
		set { mLanguage = value; }
	}

	// Stores the table of a language and makes it the current one.
	public static void Set(string language, Dictionary<string, string> dictionary)
	{
		tables[language] = dictionary ?? new Dictionary<string, string>();
		mLanguage = language;
	}

	public static string Get(string key)
	{
		Dictionary<string, string> table;
		string value;
		if (key != null && mLanguage != null && tables.TryGetValue(mLanguage, out table) && table.TryGetValue(key, out value) && value != null)
			return value;
		return key ?? "";
	}
}
