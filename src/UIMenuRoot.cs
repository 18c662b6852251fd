using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the menus of one UI root and owns its screen fader.
/// </summary>
public class UIMenuRoot : MonoBehaviour
{
	public enum UIMenuRootType
	{
		Title,
	}

	public static UIMenuRoot Global { get; private set; }

	private static List<UIMenuRoot> loaded = new List<UIMenuRoot>();

	public UIMenuRootType type;
	public ScreenFader fader;
	public UIMenuController[] menus;

	/// <summary>
	/// Open menus, the active one last.
	/// </summary>
	private List<UIMenuController> openMenus = new List<UIMenuController>();

	public bool isOpen
	{
		get { return openMenus.Count > 0; }
	}

	void Awake()
	{
		loaded.Add(this);

		if (Global != null) return;

		Global = this;
	}

	void OnDestroy()
	{
		loaded.Remove(this);
	}

	public static bool isLoaded(UIMenuRootType type)
	{
		foreach (UIMenuRoot root in loaded)
		{
			if (root.type == type)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Opens the menu of that type on top of any open ones; an open one moves to the top.
	/// </summary>
	public void Open(MenuType type)
	{
		foreach (UIMenuController menu in menus)
		{
			if (menu.type == type)
			{
				openMenus.Remove(menu);
				openMenus.Add(menu);
				menu.Open();
				return;
			}
		}

		Debug.LogError("No menu of type " + type);
	}

	public void CloseActive(bool immediate)
	{
		if (openMenus.Count == 0) return;

		UIMenuController menu = openMenus[openMenus.Count - 1];
		openMenus.RemoveAt(openMenus.Count - 1);
		menu.Close(immediate);
	}

	/// <summary>
	/// Called by a menu once its hide tween has finished. A menu opened again meanwhile stays.
	/// </summary>
	public void Release(UIMenuController menu)
	{
		if (openMenus.Contains(menu)) return;

		menu.gameObject.SetActive(false);
	}
}
