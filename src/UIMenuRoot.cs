using System;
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

	public ScreenFader fader;

	public bool isOpen
	{
		get { throw new NotImplementedException(); }
	}

	void Awake()
	{
		if (Global != null) return;

		Global = this;
	}

	public static bool isLoaded(UIMenuRootType type)
	{
		throw new NotImplementedException();
	}

	public void Open(MenuType type)
	{
		throw new NotImplementedException();
	}

	public void CloseActive(bool immediate)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Called by a menu once its hide tween has finished.
	/// </summary>
	public void Release(UIMenuController menu)
	{
		throw new NotImplementedException();
	}
}
