using System;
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
	/// Same as ShopService.Apply(reward).
	/// </summary>
	public static void Apply(Reward reward)
	{
		ShopService.Apply(reward);
	}

	/// <summary>
	/// Same as ShopService.Apply(product).
	/// </summary>
	public static void Apply(StoreProduct product)
	{
		ShopService.Apply(product);
	}

	/// <summary>
	/// Looks the key up in the current language. Plain names with no entry come back unchanged.
	/// </summary>
	public static string Localise(string key)
	{
		return Localise(key, null);
	}

	/// <summary>
	/// Every caller passes null as args, which gives the plain lookup.
	/// </summary>
	public static string Localise(string key, object[] args)
	{
		if (args != null)
		{
			throw new NotImplementedException();
		}
		return Localization.Get(key);
	}

	public static void RefreshLanguage()
	{
		throw new NotImplementedException();
	}
}
