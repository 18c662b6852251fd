using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton that holds the game settings and gives static access to shared services.
/// </summary>
public class ServiceManager : MonoBehaviour
{
	public GameSettings settings;

	public static ServiceManager Instance { get; private set; }

	/// <summary>
	/// The settings of the live instance, so a ServiceManager must exist when this is read.
	/// </summary>
	public static GameSettings Settings
	{
		get { return Instance.settings; }
	}

	void Awake()
	{
		if (Instance != null) return;

		Instance = this;
	}

	/// <summary>
	/// The stored language, or the default one, is current from the first frame, and so is the
	/// saved league, or the default one, before the title's maps wake.
	/// </summary>
	void Start()
	{
		RefreshLanguage();
		League league = ProfileManager.GetCurrentLeague() ?? Settings.leagues.Find(l => l.isDefault);
		if (league != null)
		{
			PlayState.current.SetActiveLeague(league);
		}
	}

	/// <summary>
	/// Looks the key up in the current language. Plain names with no entry come back unchanged.
	/// </summary>
	public static string Localise(string key)
	{
		return Localise(key, null);
	}

	/// <summary>
	/// Null args give the plain lookup; otherwise the text is a format string filled with args.
	/// </summary>
	public static string Localise(string key, object[] args)
	{
		if (args != null)
		{
			return string.Format(Localization.Get(key), args);
		}
		return Localization.Get(key);
	}

	/// <summary>
	/// Makes the player's chosen language the one Localise and Localization.Get answer in. Each
	/// language is one table of the StringTableManager, whose XML holds the game's texts; a language
	/// with no table answers with the keys.
	/// </summary>
	public static void RefreshLanguage()
	{
		string language = OptionsManager.GetLanguage();
		if (!StringTableManager.loaded)
		{
			FindObjectOfType<StringTableManager>().Init();
		}
		Dictionary<string, string> table;
		StringTableManager.tables.TryGetValue(language, out table);
		Localization.Set(language, table);
	}
}
